/*
 * Describes a table before it is rendered: its columns, style name, width adaptation and data
 * rows, which are stored as the arrays passed to AddNewRow. AddNewRow accepts a row only if it has
 * one value per column and every column with its own cell writer can write its value.
 */
using System;
using System.Collections.Generic;
using Telririo.Common.ExceptionHandling;
using Telririo.Common.PrintingX.Document.DocumentStyle;
using Telririo.Common.PrintingX.Document.Elements.Table.Column;

namespace Telririo.Common.PrintingX.Document.Elements.Table
{
    public class TableDefinition
    {
        public string TableStyle { get; set; } = TelririoPrintingStyle.TABLE_STYLE_NAME;
        public TableAutoAdapt AutoAdapt { get; set; }
        public TableColumns Columns { get; }
        public IList<IList<object>> TableData { get; }

        public TableDefinition(TableColumns columnHeaders)
        {
            Columns = columnHeaders;
            TableData = new List<IList<object>>();
            // Page is the default; VerticalTable gives the table a percentage width for this
            // setting and an automatic width only for Content.
            AutoAdapt = TableAutoAdapt.Page;
        }

        public void AddNewRow(params object[] rowData)
        {
            if (Columns.Count != rowData.Length)
            {
                throw new ArgumentException("There must be cell for each column");
            }

            // A column with its own cell writer only accepts values whose runtime type that writer
            // can write; the writer is asked with no type for a null value.
            if (!CanAddData(rowData))
            {
                throw new TelririoException($"Row data entry does not match to custom column cell printer");
            }

            TableData.Add(rowData);
        }

        private bool CanAddData(object[] rowData)
        {
            for (int i = 0; i < Columns.Count; i++)
            {
                TableColumn column = Columns[i];
                if (column.HasWriter() && !column.Options.ColumnCellWriter.CanWrite(rowData[i]?.GetType()))
                {
                    return false;
                }
            }

            return true;
        }

        public TableColumnOptions GetColumnOptions(int columnIndex)
        {
            // An index outside 0 to Count - 1 throws, since it goes straight to the column list.
            return Columns[columnIndex].Options;
        }
    }
}
