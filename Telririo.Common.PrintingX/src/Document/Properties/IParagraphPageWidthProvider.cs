using DocumentFormat.OpenXml.Wordprocessing;

namespace Telririo.Common.PrintingX.Document.Properties
{
    /// <summary>
    /// Interface for extracting width attribute from a paragraph.
    /// </summary>
    public interface IParagraphPageWidthProvider
    {
        /// <summary>
        /// Retrieves the width length of the page.
        /// </summary>
        /// <param name="paragraph"></param>
        Inches GetPageWidth(Paragraph paragraph);
    }
}
