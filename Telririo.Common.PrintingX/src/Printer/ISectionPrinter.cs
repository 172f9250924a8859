using Telririo.Common.PrintingX.Document;

namespace Telririo.Common.PrintingX.Printer
{
    /// <summary>
    /// Interface for printing document sections.
    /// </summary>
    public interface ISectionPrinter
    {
        /// <summary>
        /// Appends the section <paramref name="section"/> to a document <paramref name="targetDocument"/>.
        /// </summary>
        /// <param name="targetDocument">The target document. Not <c>null</c>.</param>
        /// <param name="section">The section to print. Not <c>null</c>.</param>
        void Print(IPrintingDocument targetDocument, IDocumentSection section);
    }
}
