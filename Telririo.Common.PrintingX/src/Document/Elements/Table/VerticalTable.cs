/*
 * Renders a TableDefinition turned on its side. Each defined column becomes one Word row that
 * starts with the column's header data and then holds that column's value from each data row.
 * While the first column is walked, any fixed-width values build a grid with one column each; if
 * there are any, the table switches to fixed layout and that grid replaces the empty one from
 * TableBase. The rows are collected and appended at the end.
 */
using System.Collections.Generic;
using System.Globalization;
using DocumentFormat.OpenXml.Wordprocessing;
using Telririo.Common.PrintingX.Document.CellWriter;
using Telririo.Common.PrintingX.Document.DocumentStyle;
using Telririo.Common.PrintingX.Document.Elements.Table.Column;

namespace Telririo.Common.PrintingX.Document.Elements.Table
{
    public class VerticalTable : TableBase
    {
        private readonly TableDefinition _tableDefinition;

        private TableWidthUnitValues TableAutoWidth
        {
            get
            {
                // Content gives the table an automatic width; any other setting gives a percentage
                // width, which SetupAppearance sets to 5000, meaning 100 percent in fiftieths of a
                // percent.
                if (_tableDefinition.AutoAdapt == TableAutoAdapt.Content)
                {
                    return TableWidthUnitValues.Auto;
                }

                return TableWidthUnitValues.Pct;
            }
        }

        public VerticalTable(TableDefinition tableDefinition)
        {
            _tableDefinition = tableDefinition;
            // SetupAppearance must run first, because BuildRows reads the table properties it
            // creates when a fixed layout is needed.
            SetupAppearance();
            BuildRows();
        }

        private void BuildRows()
        {
            bool useColumnHeader = false;
            int column = 0;
            var tableGrid = new TableGrid();
            var rows = new List<Row>();
            bool hasFixWidthCells = false;
            foreach (TableColumn tableDefinitionColumn in _tableDefinition.Columns)
            {
                Row row = CreateRow();
                row.AddNewCell(CreateHeaderCellValue(tableDefinitionColumn), tableDefinitionColumn.Options);
                int cellPos = 0;
                int rowIndex = 0;
                foreach (IList<object> rowData in _tableDefinition.TableData)
                {
                    // Only the first column's values are checked for fixed widths.
                    if (!useColumnHeader && rowData[column] is IFixWidthCell cell)
                    {
                        var gridCol = new GridColumn();
                        // One centimetre is 1440 / 2.54 dxa, about 566.93, so a 2.5 cm cell gives
                        // 1417 after truncation.
                        gridCol.Width = ((int) (cell.Width * 566.9291338582677)) //cm to dxa
                            .ToString(CultureInfo.InvariantCulture);

                        tableGrid.Append(gridCol);
                        hasFixWidthCells = true;
                    }

                    
                    // cellPos counts the grid columns already filled in this row. For a column
                    // with its own writer, a value is skipped while its position is still covered
                    // by an earlier cell's span. For example, if the first value's cell spans 3,
                    // values 1 and 2 are skipped and value 3 is added.
                    if (!CellHasColumnCellWriter(column) || IsNotColumnIndexAlreadyOccupied(rowIndex, cellPos))
                    {
                        Cell tableCell = row.AddNewCell(rowData[column], tableDefinitionColumn.Options);
                        cellPos += GetGridSpan(tableCell.TableCellProperties);
                    }

                    rowIndex++;
                }

                useColumnHeader = true;
                rows.Add(row);
                column++;
            }

            if (hasFixWidthCells)
            {
                var tblPr = GetFirstChild<TableProperties>();
                tblPr.TableLayout = new TableLayout {Type = TableLayoutValues.Fixed};
                ReplaceChild(tableGrid, GetFirstChild<TableGrid>());
            }
            
            Append(rows);
        }

        private bool CellHasColumnCellWriter(int columnIndex)
        {
            return _tableDefinition.Columns[columnIndex].Options.ColumnCellWriter != null;
        }

        private static bool IsNotColumnIndexAlreadyOccupied(int columnIndex, int alreadyOccupiedCells)
        {
            return columnIndex >= alreadyOccupiedCells;
        }

        private int GetGridSpan(TableCellProperties tableCellProperties)
        {
            // A cell without properties or without a span counts as one grid column.
            return (int)(tableCellProperties?.GridSpan?.Val ?? 1);
        }

        private object CreateHeaderCellValue(TableColumn tableDefinitionColumn)
        {
            return tableDefinitionColumn.Header.CellData;
        }

        private void SetupAppearance()
        {
            var style = DocumentElement.CreateNodeHierarchy<TableProperties, TableStyle>(this);
            style.Val = TelririoPrintingStyle.VERTICAL_TABLE_STYLE_NAME;
            DocumentElement.CreateNodeHierarchy<TableProperties, TableLook>(this);
            var width = DocumentElement.CreateNodeHierarchy<TableProperties, TableWidth>(this);
            width.Width = "5000";
            width.Type = TableAutoWidth;
            Width = width;
        }
    }
}
