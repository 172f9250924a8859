/*
 * Writes a single picture into a cell with automatic width type, with an InlinePicture inside a
 * Run in one Paragraph.
 */
using DocumentFormat.OpenXml.Wordprocessing;
using Telririo.Common.PrintingX.Document.Elements.Picture;
using Telririo.Common.PrintingX.Document.Elements.Table.Column;

namespace Telririo.Common.PrintingX.Document.CellWriter
{
    /// <summary>
    /// TableCellWriter for PictureTableCellDefinition. Sets the cell for an InlinePicture
    /// </summary>
    public class PictureTableCellWriter : TableCellWriter<PictureDefinition>
    {
        /// <summary>
        /// <see cref="TableCellWriter{TCellValue}.CreateCell(TCellValue,TableColumnOptions)"/>
        /// </summary>
        public override Cell CreateCell(PictureDefinition pictureDefinition, TableColumnOptions options)
        {
            // The cell properties are appended before the paragraph because WordprocessingML
            // expects tcPr as the first child of a cell.
            var cell = new Cell();
            // Only the Auto width type is set here, with no Width value.
            cell.AppendChild(
                new TableCellProperties(
                    new TableCellWidth
                    {
                        Type = TableWidthUnitValues.Auto
                    }));

            var inlinePicture = new InlinePicture(pictureDefinition);
            cell.AppendChild(
                new Paragraph(
                    new Run(inlinePicture)));

            return cell;
        }
    }
}
