/*
 * Writes nullable ints as right-aligned text by default, using the format string given at
 * construction. Null gives empty text.
 */
using DocumentFormat.OpenXml.Wordprocessing;
using Telririo.Common.PrintingX.Document.Elements;
using Paragraph = DocumentFormat.OpenXml.Wordprocessing.Paragraph;
using Telririo.Common.PrintingX.Document.Elements.Table.Column;

namespace Telririo.Common.PrintingX.Document.CellWriter
{
    public class TableCellWriterNumber : TableCellWriter<int?>
    {
        private readonly string _format;

        /// <summary>
        /// The empty default format prints the general form, so 42 prints as 42; a format such as
        /// N0 would add group separators.
        /// </summary>
        public TableCellWriterNumber(string printingFormat = "")
        {
            _format = printingFormat;
        }

        public override Cell CreateCell(int? cellValue, TableColumnOptions options)
        {
            // An explicit alignment on the options is kept; only a missing one becomes Right.
            if (!options.ContentAlignment.HasValue)
            {
                options.ContentAlignment = ContentAlignment.Right;
            }

            var cell = new Cell();
            cell.AppendChild(
                new Paragraph(
                    new Run(
                        new Text { Text = GetCellData(cellValue) })));
            return cell;
        }

        private string GetCellData(int? cellValue)
        {
            return cellValue.HasValue ? cellValue.Value.ToString(_format) : string.Empty;
        }
    }
}
