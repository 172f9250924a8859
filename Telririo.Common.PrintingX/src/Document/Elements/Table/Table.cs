/*
 * Builds a Word table from a TableDefinition: the constructor sets style, look and width, then
 * adds a header row from the column headers followed by one row per data row. Header cells are
 * centred vertically, and columns with vertical header text get rotated text, a bottom margin and
 * a row height estimated from the longest text header. When data cells carry a fixed width, the
 * table switches to fixed layout and its grid is replaced by columns sized from those widths. Each
 * data cell takes the options of the column at its position.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DocumentFormat.OpenXml.Wordprocessing;
using Telririo.Common.PrintingX.Document.CellWriter;
using Telririo.Common.PrintingX.Document.DocumentStyle;
using Telririo.Common.PrintingX.Document.Elements.Table.Column;

namespace Telririo.Common.PrintingX.Document.Elements.Table
{
    public class Table : TableBase
    {
        private readonly TableDefinition _tableDefinition;

        /// <summary>
        /// Content adaptation gives Auto width; any other setting gives Pct, where the 5000 written
        /// in SetupAppearance is in fiftieths of a percent, so the table spans the full available
        /// width.
        /// </summary>
        private TableWidthUnitValues TableAutoWidth =>
            _tableDefinition.AutoAdapt == TableAutoAdapt.Content
                ? TableWidthUnitValues.Auto
                : TableWidthUnitValues.Pct;

        /// <summary>
        /// Written in AdjustHeader as a Dxa margin, so 30 means 30 twentieths of a point below
        /// rotated header text.
        /// </summary>
        private int VERTICAL_HEADER_BOTTOM_MARGIN = 30;

        public Table(TableDefinition tableDefinition)
        {
            _tableDefinition = tableDefinition;
            SetupAppearance();
            BuildRows();
        }

        private void SetupAppearance()
        {
            var style = DocumentElement.CreateNodeHierarchy<TableProperties, TableStyle>(this);
            // When either the definition or its TableStyle is null, the shared printing style name
            // is used.
            style.Val = _tableDefinition?.TableStyle ?? TelririoPrintingStyle.TABLE_STYLE_NAME;

            DocumentElement.CreateNodeHierarchy<TableProperties, TableLook>(this);

            var width = DocumentElement.CreateNodeHierarchy<TableProperties, TableWidth>(this);
            width.Width = "5000";
            width.Type = TableAutoWidth;
            Width = width;
        }

        private void BuildRows()
        {
            // Becomes true after the first row that holds a fixed-width cell; from then on later
            // rows add no grid columns, so only that row's widths shape the grid.
            var hasAutoFitValuesInCells = false;
            var gridEntries = new TableGrid();
            var trs = new List<Row>();

            var trHeader = CreateHeaderRow();
            foreach (var tableColumn in _tableDefinition.Columns)
            {
                // The column's options and custom writer apply to the header only if that writer
                // can write the header value's type; otherwise the header cell uses default
                // options.
                if (CustomWriterSupportsHeaderType(tableColumn))
                {
                    trHeader.AddNewCell(tableColumn.Header.CellData, tableColumn.Options);
                }
                else
                {
                    trHeader.AddNewCell(tableColumn.Header.CellData);
                }
            }

            // AdjustHeader pairs header cells with Columns by position, so it needs exactly one
            // header cell per column, in column order.
            AdjustHeader(trHeader);
            trs.Add(trHeader);

            var containsFixWidthCell = false;
            foreach (IList<object> dataRow in _tableDefinition.TableData)
            {
                var tr = CreateRow();

                var columnIndex = 0;
                foreach (var cellData in dataRow)
                {
                    if (!hasAutoFitValuesInCells && cellData is IFixWidthCell fixCell)
                    {
                        // The width is converted to twips at 566.929... per unit (1440 / 2.54,
                        // i.e. centimetres); for example 2.5 gives 1417.32, truncated to "1417".
                        var width = fixCell.Width;
                        var gridColumn = new GridColumn()
                        {
                            Width = ((int) (width * 566.9291338582677)).ToString(CultureInfo.InvariantCulture)
                        };
                        gridEntries.Append(gridColumn);
                        containsFixWidthCell = true;
                    }

                    // The running index selects the column options, so cell order in a data row
                    // must match column order.
                    WriteCellData(columnIndex++, cellData, tr);
                }

                if (containsFixWidthCell)
                {
                    hasAutoFitValuesInCells = true;
                }

                trs.Add(tr);
            }

            // A fixed layout makes Word honour the grid widths instead of resizing columns to
            // content; the collected grid replaces the table's existing TableGrid child.
            if (containsFixWidthCell)
            {
                var tableProperties = GetFirstChild<TableProperties>();
                tableProperties.TableLayout = new TableLayout() {Type = TableLayoutValues.Fixed};
                ReplaceChild(gridEntries, GetFirstChild<TableGrid>());
            }

            // The header row goes first, then the data rows in the order of TableData.
            Append(trs);
        }

        /// <summary>
        /// GetType is called on the header value, so a column with a custom writer needs non-null
        /// header CellData.
        /// </summary>
        private static bool CustomWriterSupportsHeaderType(TableColumn column) =>
            column.Options?.ColumnCellWriter != null &&
            column.Options.ColumnCellWriter.CanWrite(column.Header.CellData.GetType());

        private void AdjustHeader(TableRow headerRow)
        {
            var cellHeaders = headerRow.Elements<Cell>().ToArray();
            for (int i = 0; i < cellHeaders.Length; i++)
            {
                var col = _tableDefinition.Columns[i];
                var cell = cellHeaders[i];
                if (col.Header.UseVerticalHeaderText)
                {
                    var textDirection = new TextDirection {Val = TextDirectionValues.BottomToTopLeftToRight};
                    var tableCellVerticalAlignment = new TableCellVerticalAlignment {Val = TableVerticalAlignmentValues.Center};
                    var tableCellMargin = new TableCellMargin {BottomMargin = new BottomMargin {Width = this.VERTICAL_HEADER_BOTTOM_MARGIN.ToString(), Type = TableWidthUnitValues.Dxa}};

                    var cellProperties = new TableCellProperties(
                        textDirection,
                        tableCellVerticalAlignment,
                        tableCellMargin);

                    // Cells made by a cell writer or the factory may already carry properties;
                    // those keep their elements but lose their attributes, and the three settings
                    // are replaced.
                    if (cell.TableCellProperties == null)
                    {
                        cell.Append(cellProperties);
                    }                                   
                    else
                    {
                        cell.TableCellProperties.ClearAllAttributes();
                        var cellProp = cell.TableCellProperties;
                        // Clones are needed because the originals already belong to
                        // cellProperties, and the Open XML SDK refuses to attach an element that
                        // has a parent.
                        cellProp.TextDirection = textDirection.CloneNode(true) as TextDirection;
                        cellProp.TableCellVerticalAlignment = tableCellVerticalAlignment.CloneNode(true) as TableCellVerticalAlignment;
                        cellProp.TableCellMargin = tableCellMargin.CloneNode(true) as TableCellMargin;
                    }
                }
                else
                {
                    var tableCellVerticalAlignment = new TableCellVerticalAlignment {Val = TableVerticalAlignmentValues.Center};
                    var cellProperties = new TableCellProperties(tableCellVerticalAlignment);

                    if (cell.TableCellProperties == null)
                        cell.Append(cellProperties);
                    else
                    {
                        cell.TableCellProperties.TableCellVerticalAlignment = tableCellVerticalAlignment.CloneNode(true) as TableCellVerticalAlignment;
                    }
                }
            }

            // A single vertical header is enough to fix the whole header row's height.
            if (_tableDefinition.Columns.Any(c => c.Header.UseVerticalHeaderText))
            {
                var height = PredictHeaderHeight();
                headerRow.TableRowProperties.AppendChild(new TableRowHeight() {Val = height});
            }
        }

        private uint PredictHeaderHeight()
        {
            // With no string, int or char header the longest text counts as 0.
            var longestText = _tableDefinition.Columns.Where(c => c.Header.CellData is string || c.Header.CellData is int || c.Header.CellData is char).Select(h => h.Header.CellData.ToString().Length).DefaultIfEmpty().Max();
            // The result is longest text length times 110 twentieths of a point; for example an
            // 8-character header gives a row height of 880.
            var columnHeight = 1000u;
            uint.TryParse((longestText * 110).ToString(), out columnHeight);
            return columnHeight;
        }

        private void WriteCellData(int index, object cellData, Row tr)
        {
            // Options come from the definition by column index, so each data cell uses the same
            // options as its column.
            tr.AddNewCell(cellData, _tableDefinition.GetColumnOptions(index));
        }
    }
}
