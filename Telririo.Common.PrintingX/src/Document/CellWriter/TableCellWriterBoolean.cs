/*
 * Writes a bool as a cell showing a × mark for true and nothing for false, with automatic width
 * type and zero width.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Wordprocessing;
using Telririo.Common.PrintingX.Document.Elements.Table.Column;

namespace Telririo.Common.PrintingX.Document.CellWriter
{
    public class TableCellWriterBoolean : TableCellWriter<bool>
    {
        public override Cell CreateCell(bool cellValue, TableColumnOptions options)
        {
            var cell = new Cell();
            cell.AppendChild(
                new TableCellProperties(
                    new TableCellWidth
                    {
                        Width = "0",
                        Type = TableWidthUnitValues.Auto
                    }));

            // A WordprocessingML table cell needs at least one paragraph, so an empty paragraph is
            // still appended for false.
            var paragraph = new Paragraph();
            if (cellValue)
            {
                paragraph.AppendChild(
                    new Run(
                        new Text { Text = "×" }));
            }

            cell.AppendChild(paragraph);

            return cell;
        }
    }
}
