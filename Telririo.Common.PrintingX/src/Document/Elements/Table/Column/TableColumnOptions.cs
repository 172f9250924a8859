/*
 * Per-column settings, where null means not set; TableColumns.CreateColumn fills a null
 * UseVerticalHeader from its own default.
 */
using Telririo.Common.PrintingX.Document.CellWriter;

namespace Telririo.Common.PrintingX.Document.Elements.Table.Column
{
    public class TableColumnOptions
    {
        /// <summary>
        /// Builds a new instance on every read, so a caller may change it without affecting other
        /// columns.
        /// </summary>
        public static TableColumnOptions Default => new TableColumnOptions();
        public ContentAlignment? ContentAlignment { get; set; }
        public ICellWriter ColumnCellWriter { get; set; }
        public bool? UseVerticalHeader { get; set; }
        public bool? AutoWidth { get; set; }

        public TableColumnOptions()
        {
            UseVerticalHeader = null;
        }
    }
}
