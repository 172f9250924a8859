/*
 * A table cell type that the cell writers return. Reading its TableCellProperties attaches an
 * empty properties element when none exists, so callers never get null. SetAlignment writes a
 * paragraph justification into the cell.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Wordprocessing;
using Telririo.Common.PrintingX.Document.Elements;
using Paragraph = DocumentFormat.OpenXml.Wordprocessing.Paragraph;

namespace Telririo.Common.PrintingX.Document.CellWriter
{
    public class Cell : TableCell
    {
#pragma warning disable MA0023 // provide overloads with the base class' parameters.
#pragma warning disable SA1625 // Element documentation should not be copied and pasted
        /// <summary>
        /// Hides the base property with a getter-only version. A read can change the element tree,
        /// because it may add the properties element.
        /// </summary>
        public new TableCellProperties TableCellProperties
#pragma warning restore SA1625 // Element documentation should not be copied and pasted
#pragma warning restore MA0023 // provide overloads with the base class' parameters.
        {
            get
            {
                if (base.TableCellProperties == null)
                {
                    base.TableCellProperties = new TableCellProperties();
                }

                return base.TableCellProperties;
            }
        }

        public Cell(params OpenXmlElement[] childElements)
            : base(childElements)
        {

        }

        /// <summary>
        /// Takes the Justification node that DocumentElement.CreateNodeHierarchy returns for this
        /// cell's Paragraph, ParagraphProperties and Justification types, and sets its value from
        /// the mapped alignment.
        /// </summary>
        public void SetAlignment(ContentAlignment alignment)
        {
            var justification = DocumentElement.CreateNodeHierarchy<Paragraph, ParagraphProperties, Justification>(this);

            justification.Val = new EnumValue<JustificationValues>(GetAlignment(alignment));
        }

        /// <summary>
        /// Values other than the three listed map to Left. TableCellWriter's own mapping falls back
        /// to Center instead.
        /// </summary>
        private JustificationValues GetAlignment(ContentAlignment alignment)
        {
            switch (alignment)
            {
                case ContentAlignment.Centered:
                    return JustificationValues.Center;
                case ContentAlignment.Left:
                    return JustificationValues.Left;
                case ContentAlignment.Right:
                    return JustificationValues.Right;
                default:
                    return JustificationValues.Left;
            }
        }
    }
}
