/*
 * Base class for printers that write an object's data into a document. PrintDataToDocument stores
 * the document in _printingDocument before calling Print, so subclasses read it from there.
 * Subclasses also report through HasDataToPrint whether there is anything to write.
 */
using System.Collections.Generic;
using System.Linq;
using Telririo.Common.Logging;
using Telririo.Common.PrintingX.Document;
using Telririo.Common.PrintingX.Model;

namespace Telririo.Common.PrintingX.Printer
{
    public abstract class AbstractObjectPrinter
    {
        protected readonly LogService _log;
        protected IPrintingDocument _printingDocument;

        protected AbstractObjectPrinter()
        {
            _log = new LogService(GetType());
        }

        public abstract bool HasDataToPrint();

        public void PrintDataToDocument(IPrintingDocument document, PrintOptions printOptions)
        {
            _printingDocument = document;
            Print(printOptions);
        }

        protected bool IsNotEmpty(object obj) => obj != null;

        /// <summary>
        /// False for null and for a sequence with no elements.
        /// </summary>
        protected bool IsNotEmpty<T>(IEnumerable<T> objects) => objects != null && objects.Any();

        protected abstract void Print(PrintOptions printOptions);
    }
}
