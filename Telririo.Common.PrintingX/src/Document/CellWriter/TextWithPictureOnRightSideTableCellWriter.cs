/*
 * Writes a text with a picture. One paragraph holds a run with an anchored picture, given Right
 * horizontal and Center vertical alignment, followed by a run with the text.
 */
using DocumentFormat.OpenXml.Wordprocessing;
using Telririo.Common.PrintingX.Document.Elements.Picture;
using Telririo.Common.PrintingX.Document.Elements.Table.Column;
using HorizontalAlignmentValues = DocumentFormat.OpenXml.Drawing.Wordprocessing.HorizontalAlignmentValues;
using VerticalAlignmentValues = DocumentFormat.OpenXml.Drawing.Wordprocessing.VerticalAlignmentValues;

namespace Telririo.Common.PrintingX.Document.CellWriter
{
    public class TextWithPictureOnRightSideTableCellWriter : TableCellWriter<TextWithPictureDefinition>
    {
        public override Cell CreateCell(TextWithPictureDefinition definition, TableColumnOptions options)
        {
            // Unlike the other picture writers, this sets no cell width; the base class still
            // applies the column's justification afterwards.
            return new Cell(
                new Paragraph(
                    new Run(
                        new AnchorPicture(definition.Picture, HorizontalAlignmentValues.Right, VerticalAlignmentValues.Center)),
                    new Run(
                        new Text(definition.Text))));
        }
    }
}
