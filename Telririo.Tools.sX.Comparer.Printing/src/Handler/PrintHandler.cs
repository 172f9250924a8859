/*
 * Writes the comparison report as a Word document at a given path. PerformPrintout rejects a null
 * model, then CreateDocumentAtFilePath deletes any existing file, copies the embedded template
 * bytes there and opens the file for editing. It also sets A4 size, equal margins and centred page
 * numbers. The main page printer runs first and the changes detail printer second, both on the
 * same document, which the using block disposes afterwards.
 */
using System;
using System.IO;
using Telririo.Common.Logging;
using Telririo.Common.PrintingX.Document;
using Telririo.Tools.sX.Comparer.Localization.Resources;
using Telririo.Tools.sX.Comparer.Printing.Model;
using Telririo.Tools.sX.Comparer.Printing.Printers;
using DocumentFormat.OpenXml.Packaging;

namespace Telririo.Tools.sX.Comparer.Printing.Handler
{
    public class PrintHandler : IPrintHandler
    {
        /// <summary>
        /// The same value is passed for all four page margins.
        /// </summary>
        private const int PageMargin = 720;

        private readonly ILogService _logger;
        private readonly IMainPagePrinter _mainPagePrinter;
        private readonly IChangesDetailPrinter _changesDetailPrinter;

        public PrintHandler(IMainPagePrinter mainPagePrinter, IChangesDetailPrinter changesDetailPrinter, ILogService logger)
        {
            _mainPagePrinter = mainPagePrinter;
            _changesDetailPrinter = changesDetailPrinter;
            _logger = logger;
        }

        public void PerformPrintout(string targetFilePath, PrintModel printModel)
        {
            if (printModel == null)
            {
                _logger.Error("PerformPrintout called with uninitialized print model.");
                throw new ArgumentNullException(nameof(printModel));
            }

            // The document is disposed even if a printer throws, but the file was already created,
            // so a partly written document can remain at the target path.
            using (var printingDocument = CreateDocumentAtFilePath(targetFilePath))
            {
                _logger.Info("Printing content...");
                _mainPagePrinter.Print(printingDocument, printModel);
                _changesDetailPrinter.Print(printingDocument, printModel.ReportElements);
            }
        }

        internal ProcessingDocument CreateDocumentAtFilePath(string targetFilePath)
        {
            // Deleting first matters because File.OpenWrite does not truncate an existing file, so
            // bytes from an older, longer file would otherwise survive past the end of the
            // template.
            EnsureTargetFileDoesNotExist(targetFilePath);
            CopyDataFromTemplate(targetFilePath);

            var wordprocessingDoc = WordprocessingDocument.Open(targetFilePath, true);
            var printingDocument = new ProcessingDocument(wordprocessingDoc, true);

            printingDocument.SetPageSize(PageSize.A4);
            printingDocument.SetPageMargins(PageMargin, PageMargin, PageMargin, PageMargin);
            printingDocument.CreatePageNumbers(Resources.Print_page, DocumentFormat.OpenXml.Wordprocessing.JustificationValues.Center);

            _logger.InfoFormat("Created new blank document at: '{0}'", targetFilePath);

            return printingDocument;
        }

        private void EnsureTargetFileDoesNotExist(string targetFilePath)
        {
            if (!File.Exists(targetFilePath))
            {
                return;
            }

            try
            {
                _logger.InfoFormat("'{0}' already exists => removing", targetFilePath);
                File.Delete(targetFilePath);
                _logger.InfoFormat("'{0}' => successfully removed", targetFilePath);
            }
            catch (Exception ex)
            {
                _logger.ErrorFormat(ex, "Error when deleting file '{0}'", targetFilePath);
                // Rethrows after logging, so a file that cannot be deleted stops the printout
                // before the template is written.
                throw;
            }
        }

        private static void CopyDataFromTemplate(string targetFilePath)
        {
            using (MemoryStream ms = new MemoryStream(Properties.Resources.PrintTemplate))
            using (Stream fs = File.OpenWrite(targetFilePath))
            {
                // Writes the full embedded template; the stream wraps a byte array, so its length
                // always fits the int cast.
                fs.Write(ms.ToArray(), 0, (int)ms.Length);
            }
        }
    }
}
