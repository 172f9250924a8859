/*
 * Base for a table's column list. A subclass supplies the columns through SetupTableColumns, which
 * runs on the first use of Count, the indexer or enumeration, and the result is kept for all later
 * calls. Subclasses build each entry with CreateColumn, which supplies default options and this
 * class's vertical-header setting.
 */
using System.Collections;
using System.Collections.Generic;

namespace Telririo.Common.PrintingX.Document.Elements.Table.Column
{
    public abstract class TableColumns : IEnumerable<TableColumn>
    {
        private List<TableColumn> _columns;
        /// <summary>
        /// CreateColumn reads this when it is called, so a subclass must set it before its columns
        /// are created.
        /// </summary>
        protected bool _useVerticalHeader = true;

        protected abstract IEnumerable<TableColumn> SetupTableColumns();

        private List<TableColumn> Columns
        {
            get
            {
                if (_columns == null)
                {
                    _columns = CreateTableColumns();
                }
                return _columns;
            }
        }

        public int Count => Columns.Count;

        public TableColumn this[int index] => Columns[index];

        private List<TableColumn> CreateTableColumns()
        {
            var setupedColums = SetupTableColumns();
            var tableColumns = new List<TableColumn>();
            foreach (var tableColumn in setupedColums)
            {
                tableColumns.Add(tableColumn);
            }

            return tableColumns;
        }

        /// <summary>
        /// With no options, a fresh default set is used; when options are passed in, a null
        /// UseVerticalHeader is written into that same object.
        /// </summary>
        public TableColumn CreateColumn(object headerData, TableColumnOptions options = null)
        {
            if (options == null)
            {
                options = TableColumnOptions.Default;
            }

            if (options.UseVerticalHeader == null)
            {
                options.UseVerticalHeader = _useVerticalHeader;
            }

            return new TableColumn(headerData, options);
        }

        public IEnumerator<TableColumn> GetEnumerator()
        {
            return Columns.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
