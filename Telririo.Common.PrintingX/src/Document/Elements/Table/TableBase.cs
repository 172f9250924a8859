/*
 * Common base for the Word tables here. It starts each table with an empty grid, offers row
 * factories, and provides operations on the rows already appended: merging cells by index, setting
 * font size, default cell margins and width, and resetting cell widths to automatic. SimpleTable
 * and TableLegend call AdjustCellProperties on each row before appending it.
 */
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml.Wordprocessing;
using Telririo.Common.PrintingX.Document.CellWriter;
using TableCellProperties = DocumentFormat.OpenXml.Wordprocessing.TableCellProperties;

namespace Telririo.Common.PrintingX.Document.Elements.Table
{
    public abstract class TableBase : global::DocumentFormat.OpenXml.Wordprocessing.Table
    {
        /// <summary>
        /// Null unless a subclass assigns it, as VerticalTable does; SetWidth throws if it was
        /// never assigned.
        /// </summary>
        protected TableWidth Width;

        protected TableBase()
        {
            AppendChild(new TableGrid());
        }

        protected Row CreateHeaderRow()
        {
            var row = CreateRow();
            var tableRowProperties = DocumentElement.CreateIfNotExist<TableRowProperties>(row);
            // TableHeader in the row properties marks the row as a header row, which Word repeats
            // at the top of each page the table spans.
            tableRowProperties.AppendChild(new TableHeader());
            return row;
        }

        protected Row CreateRow()
        {
            return new Row();
        }

        public void MergeCells(IEnumerable<(int StartRow, int StartCell, int EndRow, int EndCell)> cellsToBeMerged)
        {
            // Cells are indexed as they stand at this call, so rows added later are not seen, and
            // every addressed cell must already have TableCellProperties.
            var rows = Elements<Row>().ToList();
            var tableCells = rows
                .Select(r => r.Elements<Cell>().ToArray())
                .ToArray();

            foreach (var cellSpan in cellsToBeMerged)
            {
                // A span whose start and end cells differ merges across StartRow only and ignores
                // EndRow; otherwise it merges down StartCell. For example, (1, 0, 1, 2) marks
                // cells 0 to 2 of row 1, and (0, 2, 3, 2) marks cell 2 of rows 0 to 3.
                if (IsHorizontal(cellSpan))
                {
                    MergeRow(cellSpan, tableCells);
                }
                else
                {
                    MergeColumn(cellSpan, tableCells);
                }
            }
        }

        private bool IsHorizontal((int StartRow, int StartCell, int EndRow, int EndCell) cellSpan)
        {
            return cellSpan.StartCell != cellSpan.EndCell;
        }

        private static void MergeRow((int StartRow, int StartCell, int EndRow, int EndCell) cellSpan, Cell[][] tableCells)
        {
            tableCells[cellSpan.StartRow][cellSpan.StartCell].TableCellProperties.HorizontalMerge = new HorizontalMerge { Val = MergedCellValues.Restart };

            for (int nCell = cellSpan.StartCell + 1; nCell <= cellSpan.EndCell; nCell++)
            {
                // A merge element without a value continues the merge opened by the Restart cell.
                tableCells[cellSpan.StartRow][nCell].TableCellProperties.HorizontalMerge = new HorizontalMerge();
            }
        }

        private static void MergeColumn((int StartRow, int StartCell, int EndRow, int EndCell) cellSpan, Cell[][] tableCells)
        {
            tableCells[cellSpan.StartRow][cellSpan.StartCell].TableCellProperties.VerticalMerge = new VerticalMerge { Val = MergedCellValues.Restart };

            for (int nRow = cellSpan.StartRow + 1; nRow <= cellSpan.EndRow; nRow++)
            {
                tableCells[nRow][cellSpan.StartCell].TableCellProperties.VerticalMerge = new VerticalMerge();
            }
        }

        public void SetFontSize(byte fontSize)
        {
            foreach (var row in Elements<Row>())
            {
                foreach (var cell in row.Elements<global::Telririo.Common.PrintingX.Document.CellWriter.Cell>())
                {
                    var runProperties = DocumentElement.CreateNodeHierarchy<Paragraph, Run, RunProperties>(cell);
                    DocumentElement.RemoveNodes<FontSize>(runProperties);
                    // Word stores font sizes in half-points, so a size of 10 is written as 20; the
                    // old size elements are removed first so only one of each remains.
                    runProperties.InsertAt(new FontSize { Val = (fontSize * 2).ToString() }, 0);
                    DocumentElement.RemoveNodes<FontSizeComplexScript>(runProperties);
                    runProperties.InsertAt(new FontSizeComplexScript { Val = (fontSize * 2).ToString() }, 1);
                }
            }
        }

        public void SetCellMargins(byte right, byte left)
        {
            // These are table-wide default margins in twentieths of a point, limited to 0 to 255
            // by the byte type.
            var rightMargin = DocumentElement.CreateNodeHierarchy<TableProperties, TableCellMarginDefault, TableCellRightMargin>(this);
            SetMarginValue(rightMargin, right);
            var leftMargin = DocumentElement.CreateNodeHierarchy<TableProperties, TableCellMarginDefault, TableCellLeftMargin>(this);
            SetMarginValue(leftMargin, left);
        }

        public void SetWidth(int widthInDxa)
        {
            Width.Width = widthInDxa.ToString();
            Width.Type = TableWidthUnitValues.Dxa;
        }

        private static void SetMarginValue(TableWidthDxaNilType margin, byte value)
        {
            margin.Width = value;
            margin.Type = TableWidthValues.Dxa;
        }

        protected void AdjustCellProperties(TableRow row)
        {
            var cells = row.Elements<global::Telririo.Common.PrintingX.Document.CellWriter.Cell>();
            foreach (var cell in cells)
            {
                // An automatic width with a value of 0 lets Word size the cell to its content.
                var automaticWidth = new TableCellWidth { Width = "0", Type = TableWidthUnitValues.Auto };
                var tableCellProperties = new TableCellProperties(automaticWidth);
                if (cell.TableCellProperties == null)
                {
                    cell.Append(tableCellProperties);
                }
                else
                {
                    cell.TableCellProperties.RemoveAllChildren<TableCellWidth>();
                    // automaticWidth already belongs to tableCellProperties, so a copy is
                    // appended, because an element that has a parent cannot be added to another.
                    cell.TableCellProperties.AppendChild(automaticWidth.CloneNode(true) as TableCellWidth);
                }
            }
        }
    }
}
