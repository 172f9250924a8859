/*
 * Builds a table row cell by cell: each new cell comes from the column options' own cell writer
 * when one is set, otherwise from the shared cell factory, and is appended to the row.
 */
using Telririo.Common.PrintingX.Document.CellWriter;
using Telririo.Common.PrintingX.Document.Elements.Table.Column;
using DocumentFormat.OpenXml.Wordprocessing;

namespace Telririo.Common.PrintingX.Document.Elements.Table
{
    public class Row : TableRow
    {
        public Cell AddNewCell(object value, TableColumnOptions options)
        {
            // A null options argument becomes TableColumnOptions.Default, so CreateTableCell can
            // read ColumnCellWriter without a null check.
            var cell = CreateTableCell(value, options ?? TableColumnOptions.Default);
            AppendChild(cell);
            return cell;
        }

        public Cell AddNewCell(object value) => AddNewCell(value, null);

        private Cell CreateTableCell(object value, TableColumnOptions options)
        {
            if (options.ColumnCellWriter != null)
            {
                return options.ColumnCellWriter.CreateCell(value, options);
            }

            return TableCellFactory.CreateTableCell(value, options);
        }
    }
}
