using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Wordprocessing;

namespace Telririo.Common.PrintingX.Document.Properties
{
    public class ParagraphPageWidthProvider : IParagraphPageWidthProvider
    {
        /// <summary>
        /// Usable width is page width minus left and right margins, e.g. 11906 - 1417 - 1417 = 9072
        /// dxa, or 6.3 inches at 1440 dxa per inch.
        /// </summary>
        public Inches GetPageWidth(Paragraph paragraph)
        {
            // First() throws if no PageSize or PageMargin is found in or after the paragraph.
            var sectionProperties = GetPageSizeSectionProperties(paragraph);
            var pageSize = sectionProperties.Elements<DocumentFormat.OpenXml.Wordprocessing.PageSize>().First();
            var pageMargin = sectionProperties.Elements<PageMargin>().First();
            var paragraphWidthInDxa = pageSize.Width.Value - pageMargin.Left.Value - pageMargin.Right.Value;
            return Inches.FromDxa(paragraphWidthInDxa);
        }

        /// <summary>
        /// Takes the first PageSize found in the element itself, which holds the section properties
        /// of a section's last paragraph, or else in the siblings after it, and returns its parent.
        /// The cast fails if that parent is not a SectionProperties.
        /// </summary>
        private static SectionProperties GetPageSizeSectionProperties(OpenXmlElement element)
        {
            var lastSectionPropertiesElement = new[] { element }.Concat(element.ElementsAfter()).SelectMany(e => e.Descendants<DocumentFormat.OpenXml.Wordprocessing.PageSize>()).First().Parent;
            return (SectionProperties)lastSectionPropertiesElement;
        }
    }
}
