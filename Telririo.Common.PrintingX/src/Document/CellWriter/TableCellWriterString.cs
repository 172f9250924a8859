/*
 * Writes any value as text, left-aligned by default. Each string that GetLines returns for the
 * value's text becomes its own paragraph. The cell gets an automatic width unless the options set
 * AutoWidth to false.
 */
using DocumentFormat.OpenXml.Wordprocessing;
using Telririo.Common.PrintingX.Document.Elements;
using Paragraph = DocumentFormat.OpenXml.Wordprocessing.Paragraph;
using Telririo.Common.PrintingX.Document.Elements.Table.Column;

namespace Telririo.Common.PrintingX.Document.CellWriter
{
    public class TableCellWriterString<TCellValue> : TableCellWriter<TCellValue>
    {
        #region Public members: ICellWriter

        public override Cell CreateCell(TCellValue cellValue, TableColumnOptions options)
        {
            options.ContentAlignment ??= ContentAlignment.Left;

            var cell = new Cell();
            // A null AutoWidth counts as true, so the width is automatic unless false is set
            // explicitly.
            if (options.AutoWidth ?? true)
            {
                cell.AppendChild(
                    new TableCellProperties(
                        new TableCellWidth
                        {
                            Width = "0",
                            Type = TableWidthUnitValues.Auto
                        }));
            }

            // The Run and Text for each paragraph are built from one string returned by GetLines,
            // in the order returned.
            var cellValues = GetCellData(cellValue).GetLines();
            foreach (var value in cellValues)
            {
                cell.AppendChild(
                    new Paragraph(
                        new Run(
                            new Text { Text = value })));
            }

            return cell;
        }

        private string GetCellData(TCellValue cellValue)
        {
            // A null value gives empty text, so ToString is never called on null.
            if (cellValue == null) return string.Empty;
            return cellValue.ToString();
        }

        #endregion Public members: ICellWriter
    }
}
