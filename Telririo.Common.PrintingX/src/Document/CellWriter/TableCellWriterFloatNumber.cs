/*
 * Writes nullable doubles as right-aligned text by default, using the format string given at
 * construction (0.00 unless another is passed). Null gives empty text.
 */
using DocumentFormat.OpenXml.Wordprocessing;
using Telririo.Common.PrintingX.Document.Elements;
using Paragraph = DocumentFormat.OpenXml.Wordprocessing.Paragraph;
using Telririo.Common.PrintingX.Document.Elements.Table.Column;

namespace Telririo.Common.PrintingX.Document.CellWriter
{
    public class TableCellWriterFloatNumber : TableCellWriter<double?>
    {
        private readonly string _format;

        public TableCellWriterFloatNumber(string printFormat = "0.00")
        {
            _format = printFormat;
        }

        public override Cell CreateCell(double? cellValue, TableColumnOptions options)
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

        private string GetCellData(double? cellValue)
        {
            // Example: with the default format, 2.5 prints as 2.50 and 1234.567 prints as 1234.57,
            // using the current culture's decimal separator.
            return cellValue?.ToString(_format) ?? string.Empty;
        }
    }
}
