/*
 * Pairs a column's options with its header; HasWriter reports whether the options carry a cell
 * writer.
 */
using Telririo.Common.PrintingX.Document.CellWriter;

namespace Telririo.Common.PrintingX.Document.Elements.Table.Column
{
    public class TableColumn
    {
        private const ICellWriter EMPTY_CELL_WRITER = null;

        public TableColumnHeader Header { get; set; }
        public TableColumnOptions Options { get; private set; }

        public TableColumn(object headerData, TableColumnOptions options)
        {
            Options = options;
            // Value throws if UseVerticalHeader is still null; TableColumns.CreateColumn fills it
            // in before calling this.
            Header = new TableColumnHeader(headerData, options.UseVerticalHeader.Value);
        }

        public bool HasWriter()
        {
            return Options.ColumnCellWriter != null;
        }
    }
}
