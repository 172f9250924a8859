/*
 * Collects the table as arrays, one per printed row, starting with the row headers, then
 * transposes them into a TableDefinition. Element 0 of every array becomes column header data, and
 * each later index becomes a data row. For example, headers [Name, Age] plus [Ann, 30] give the
 * headers [Name, Ann] and one row [Age, 30]; VerticalTable turns these back, so the arrays print
 * in the order they were added.
 */
using System.Collections.Generic;
using System.Linq;

namespace Telririo.Common.PrintingX.Document.Elements.Table
{
    public class VerticalTableDefinitionBuilder
    {
        public bool UseVerticalHeaderText { get; set; }

        private readonly ICollection<object[]> _columns = new List<object[]>();

        public VerticalTableDefinitionBuilder(IEnumerable<object> rowHeaders) : this()
        {
            _columns.Add(rowHeaders.ToArray());
        }

        private VerticalTableDefinitionBuilder()
        {
            UseVerticalHeaderText = true;
        }
        
        public void AddColumn(params object[] data)
        {
            // Every array must match the length of the row headers, which RowCount reads from the
            // first array; the constructor always adds that array, so the list is never empty.
            if (data.Length != RowCount)
            {
                throw new System.ArgumentException("You need to define data for each row");
            }
            _columns.Add(data);
        }

        public TableDefinition Build()
        {
            return CreateTableDefinition(CreateColumnsDefinition());
        }

        private DefaultTableColumnsDefinition CreateColumnsDefinition()
        {
            var columnsDefinition = new DefaultTableColumnsDefinition(GetRowData(0))
            {
                UseVerticalHeaderText = UseVerticalHeaderText
            };
            return columnsDefinition;
        }

        private TableDefinition CreateTableDefinition(DefaultTableColumnsDefinition columnsDefinition)
        {
            var tableDefinition = new TableDefinition(columnsDefinition);
            AddRows(tableDefinition);
            return tableDefinition;
        }

        private void AddRows(TableDefinition tableDefinition)
        {
            // This starts at 1 because index 0 already went into the column headers; with a single
            // row header, no data rows are added.
            for (int i = 1; i < RowCount; i++)
            {
                tableDefinition.AddNewRow(GetRowData(i));
            }
        }

        private object[] GetRowData(int rowIndex)
        {
            return _columns
                .Select(column => column[rowIndex])
                .ToArray();
        }

        private int RowCount => _columns.First().Length;
    }
}
