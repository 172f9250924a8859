/*
 * Builds a Word table that lays out a square matrix of values, using the same list of item names
 * on both axes. The constructor applies a named table style, adds the grid columns, then appends a
 * header row with rotated names and one row per item: a bold name cell followed by that item's
 * data cells. When both labels are given, an extra spanning label row and a vertically merged
 * leading column are added, which moves every later row and cell index by one. Shading runs last
 * and finds its cells by those row and cell indices, so it depends on the order the rows were
 * built in.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Wordprocessing;
using Telririo.Common.PrintingX.Document.CellWriter;
using Telririo.Common.PrintingX.Document.DocumentStyle;
using Telririo.Common.PrintingX.Document.Elements.Table;
using Telririo.Common.PrintingX.Document.Elements.Table.Column;
// ReSharper disable InconsistentNaming
#pragma warning disable 660, 661
namespace Telririo.Common.PrintingX.Document.Elements.Matrix
{
    public class Matrix : TableBase
    {
        private readonly MatrixDefinition _matrixDefinition;
        private readonly string _columnLabel;
        private readonly string _rowLabel;
        /// <summary>
        /// Colour used for the right borders of the label and item-name cells; it defaults to
        /// "auto".
        /// </summary>
        private readonly string _matrixDefaultBoarderColor;
        /// <summary>
        /// True only when both labels are non-empty; giving just one label prints neither, and the
        /// layout then has no label row and no label column.
        /// </summary>
        private readonly bool _printLabel;

        public Matrix(MatrixDefinition matrixDefinition, string columnLabel, string rowLabel, string matrixDefaultBoarderColor = "auto")
        {
            _matrixDefinition = matrixDefinition;
            _columnLabel = columnLabel;
            _rowLabel = rowLabel;
            _matrixDefaultBoarderColor = matrixDefaultBoarderColor;
            _printLabel = (!String.IsNullOrEmpty(_columnLabel) && !String.IsNullOrEmpty(_rowLabel));
            // The order matters: ConstructMatrix reads every field set above, and the style goes
            // on first so that the cell-level borders, merges and shading added later act as
            // direct formatting over it.
            SetupAppearance();
            ConstructMatrix();
        }

        private void SetupAppearance()
        {
            // Sets the table's style reference to the matrix style name held in
            // TelririoPrintingStyle.
            var tStyle = DocumentElement.CreateNodeHierarchy<TableProperties, TableStyle>(this);
            tStyle.Val = TelririoPrintingStyle.MATRIX_STYLE_NAME;
        }

        /// <summary>
        /// All rows must exist before any shading, because both shading passes walk the rows
        /// already appended to the table.
        /// </summary>
        private void ConstructMatrix()
        {
            CreateColumns();
            BuildRows();
            
            // The lower-half pass touches only cells left of the diagonal, so it never overwrites
            // the diagonal shading applied here.
            ShadeTableDiagonal();

            if (_matrixDefinition.MatrixStyle.ShadeLowerHalf)
            {
                ShadeLowerHalfOfMatrix();
            }
        }

        private void CreateColumns()
        {
            TableGrid tg = DocumentElement.CreateIfNotExist<TableGrid>(this);
           
            // The first grid column is 2000 twips wide and holds the item names. Each item then
            // gets a 600-twip column. Printed labels take one more 600-twip column in front.
            if (_printLabel)
            {
                tg.AppendChild(new GridColumn { Width = "600" }); //for row label
            }
            tg.AppendChild(new GridColumn{ Width = "2000" }); //for label

            // One column per item, so the number of data columns equals the number of rows, which
            // keeps the matrix square.
            for (int i = 0; i < _matrixDefinition.MatrixHeader.Count; i++)
            {
                tg.AppendChild(new GridColumn { Width = "600" });
            }
           
        }

        private void BuildRows()
        {
            // Shared by every item-name cell in the loop below.
            var headerOptions = new TableColumnOptions() {AutoWidth = false};

            if (_printLabel)
            {
                BuildColumnHeaderLabel();
            }
            BuildColumnHeader();

            // Each header entry becomes a data row, so row rowIndex and column colIndex both refer
            // to the same item list.
            for (int rowIndex = 0; rowIndex < _matrixDefinition.MatrixHeader.Count; rowIndex++)
            {
                Row tr = CreateRow();

                if (_printLabel)
                {
                    // These property sets are built again on each pass, so every cell gets its own
                    // instances; only one of the three is used per row.
                    var labelCellProperties = new TableCellProperties(
                        new VerticalMerge {Val = MergedCellValues.Restart},
                        new TextDirection {Val = TextDirectionValues.BottomToTopLeftToRight},
                        new TableCellWidth {Width = "0", Type = TableWidthUnitValues.Auto},
                        new TableCellBorders(new RightBorder
                                              {
                                                  Val = BorderValues.Single, 
                                                  Color = _matrixDefaultBoarderColor,
                                                  Size = 4U,
                                                  Space = 0U
                                              }));

                    var middleCellProperties = new TableCellProperties(
                        new VerticalMerge { Val = MergedCellValues.Continue }, //lavt gitt verdi kommer den til å overskrive verdien i alle cellene nedover
                        new TableCellWidth {Width = "0", Type = TableWidthUnitValues.Auto},
                        new TableCellBorders(new RightBorder
                                              {
                                                  Val = BorderValues.Single, 
                                                  Color = _matrixDefaultBoarderColor,
                                                  Size = 4U,
                                                  Space = 0U
                                              }));

                    var lastCellProperties = new TableCellProperties(
                        new VerticalMerge {Val = MergedCellValues.Continue},
                        new TableCellMargin(new BottomMargin{Width = "25",Type = TableWidthUnitValues.Dxa}),
                        new TableCellWidth {Width = "0", Type = TableWidthUnitValues.Auto},
                        new TableCellBorders(new RightBorder
                                              {
                                                  Val = BorderValues.Single, 
                                                  Color = _matrixDefaultBoarderColor,
                                                  Size = 4U,
                                                  Space = 0U
                                              }),
                        new TableCellVerticalAlignment(){Val = TableVerticalAlignmentValues.Center});
                
                    // The leading label column is a single vertical merge. The first row starts it
                    // and holds the rotated row label, the last row ends it with a bottom margin
                    // and centring, and the rows between continue it. With one item, only the
                    // first branch runs.
                    if (rowIndex == 0) //label side
                    {
                        var labelCell = tr.AddNewCell(_rowLabel);
                        labelCell.RemoveAllChildren<TableCellProperties>();
                        labelCell.Append(labelCellProperties);
                    }
                    else if (rowIndex == _matrixDefinition.MatrixHeader.Count - 1) //data side
                    {
                        var lastCell = tr.AddNewCell(String.Empty);
                        lastCell.RemoveAllChildren<TableCellProperties>();
                        lastCell.Append(lastCellProperties);
                    }
                    else
                    {
                        var middleCell = tr.AddNewCell(String.Empty);
                        middleCell.RemoveAllChildren<TableCellProperties>();
                        middleCell.Append(middleCellProperties);
                    }
                }

                var rp = new RunProperties();
                var bold = new Bold();
                rp.AppendChild(bold);

                // Border sizes are in eighths of a point, so this 12 gives a 1.5 pt right edge
                // after the item name, against 0.5 pt (size 4) for the label cells.
                var tcp = new TableCellProperties(new TableCellBorders(new RightBorder
                                                                       {
                                                                           Val = BorderValues.Single,
                                                                           Color = _matrixDefaultBoarderColor,
                                                                           Size = 12U,
                                                                           Space = 0U
                                                                       }));
                
                // The cell's default properties are replaced by the thick right border alone.
                var cell = tr.AddNewCell(_matrixDefinition.MatrixHeader[rowIndex], headerOptions);
                cell.RemoveAllChildren<TableCellProperties>();
                cell.Append(tcp);
                // Single() throws unless the cell holds exactly one paragraph and that paragraph
                // exactly one run; the bold run properties are then inserted first in the run,
                // where run properties belong.
                var paragraph = cell.ChildElements.OfType<DocumentFormat.OpenXml.Wordprocessing.Paragraph>().Single();
                var run = paragraph.Elements<Run>().Single();
                run.InsertAt(rp, 0);

                // Data cells are appended after the name cell, so data column colIndex lands at
                // cell index colIndex + 1 (+ 2 with labels).
                PopulateRow(tr, rowIndex);
                AppendChild(tr);
            }
        }

        /// <summary>
        /// Adds the top row used only when labels print. Its first cell spans the label and name
        /// columns and starts a vertical merge that the next header row continues. Its second cell
        /// holds the column label and spans every data column.
        /// </summary>
        private void BuildColumnHeaderLabel()
        {
            var columnLabels = new TableCellProperties(new OpenXmlElement[]
                                                      {
                                                          new VerticalMerge { Val = MergedCellValues.Restart },
                                                          new GridSpan { Val = 2 }
                                                      });
                    // The span equals the item count, so the column label covers exactly the data
                    // columns defined in CreateColumns.
                    var columnLabelsSpan = new TableCellProperties(new OpenXmlElement[]
                                                          {
                                                              new GridSpan { Val = _matrixDefinition.MatrixHeader.Count }
                                                          });
            Row firstRow = CreateHeaderRow();

            firstRow.AddNewCell(String.Empty, new TableColumnOptions(){AutoWidth = false});
            firstRow.AddNewCell(_columnLabel, new TableColumnOptions() { AutoWidth = false });

            List<Cell> elementsList = firstRow.Elements<Cell>().ToList();

            elementsList.ElementAt(0).RemoveAllChildren<TableCellProperties>();
            elementsList.ElementAt(0).Append(columnLabels);
            elementsList.ElementAt(1).RemoveAllChildren<TableCellProperties>();
            elementsList.ElementAt(1).Append(columnLabelsSpan);

            AppendChild(firstRow);
        }

        /// <summary>
        /// Header row: an empty corner cell followed by one cell per item name, in the same order
        /// as the data columns.
        /// </summary>
        private void BuildColumnHeader()
        {
            Row firstRow = CreateHeaderRow();

            var options = new TableColumnOptions {AutoWidth = false};
            firstRow.AddNewCell(String.Empty, options);

            foreach (var header in _matrixDefinition.MatrixHeader)
            {
                firstRow.AddNewCell(header, options);
            }
            // The text is rotated first; the row height is then set from the widest text, because
            // rotated text runs upward and needs height instead of width.
            AdjustColumnHeaderCellProperties(firstRow);
            // Passing null makes the height come from the measured text instead of a fixed value.
            AdjustColumnHeaderRowProperties(firstRow, null);

            AppendChild(firstRow);
        }

        /// <summary>
        /// A null rowHeight means measure the row; a positive value is used as given.
        /// </summary>
        private void AdjustColumnHeaderRowProperties(TableRow firstRow, UInt32Value rowHeight)
        {
            TableRowHeight h = new TableRowHeight();

            if (rowHeight == null)
            {
                h.Val = CalculateMaxWidth(firstRow);
            }
            else if (rowHeight > 0)
            {
                // With a rowHeight of 0 neither branch sets Val, so the height element is appended
                // without a value.
                h.Val = rowHeight;
            }

            //set new rowproppertyies
            firstRow.TableRowProperties.ClearAllAttributes();
            firstRow.TableRowProperties.AppendChild(h);

            // This applies only when labels are printed, so that the empty corner cell covers both
            // leading columns in the header row as well and continues the label row's corner.
            if (_printLabel)
            {
                var tcp = firstRow.Elements<Cell>().ElementAt(0).TableCellProperties;
                tcp.GridSpan = new GridSpan { Val = 2 };
                tcp.VerticalMerge = new VerticalMerge { Val = MergedCellValues.Continue };
            }
        }

        /// <summary>
        /// Returns the widest cell text in the row, measured with GDI+ in 10 pt bold Calibri,
        /// converted to twips.
        /// </summary>
        private static UInt32Value CalculateMaxWidth(TableRow tableRow)
        {
            IEnumerable<Cell> cellElements = tableRow.Elements<Cell>();
            float maxWidth;
            using (var bitmap = new Bitmap(1, 1))
            using (Graphics grfx = Graphics.FromImage(bitmap))
            using (var font = new System.Drawing.Font("Calibri", 10f, FontStyle.Bold))
            {
                // The appended 0 keeps Max from throwing on a row with no cells and sets the
                // smallest result to 0; empty cells such as the corner also measure near 0.
                maxWidth = cellElements.Select(cell => grfx.MeasureString(cell.InnerText, font).Width).Concat(new float[] { 0 }).Max();
            }

            // The cast binds to maxWidth before the multiplication, so the fraction is dropped
            // first, and 15 twips per unit matches 96 units per inch. For example, 52.7 becomes
            // 52, which gives 780 twips.
            return (uint)maxWidth * 15;
        }

        /// <summary>
        /// Every header cell gets the same properties: bottom-to-top text, centred vertically, a
        /// 25-twip bottom margin and a zero percentage width, replacing whatever AddNewCell set.
        /// </summary>
        private static void AdjustColumnHeaderCellProperties(TableRow firstRow)
        {
            IEnumerable<Cell> elements = firstRow.Elements<Cell>();

            foreach (Cell e in elements)
            {
                var tcp = new TableCellProperties
                                           (new TableCellWidth
                                            {
                                                Width = "0",
                                                Type = TableWidthUnitValues.Pct
                                            },
                                            new TextDirection
                                            {
                                                Val = TextDirectionValues.BottomToTopLeftToRight
                                            },
                                            new TableCellMargin(new BottomMargin
                                            {
                                                Width = "25",
                                                Type = TableWidthUnitValues.Dxa
                                            }),
                        new TableCellVerticalAlignment() { Val = TableVerticalAlignmentValues.Center });
                e.RemoveAllChildren<TableCellProperties>();
                e.Append(tcp);
            }
        }

        /// <summary>
        /// Fills one row with Data[rowIndex, colIndex] for each column, so Data is read up to Count
        /// - 1 in both dimensions, through the definition's cell writer and alignment.
        /// </summary>
        private void PopulateRow(Row tr, int rowIndex)
        {
            for (int colIndex = 0; colIndex < _matrixDefinition.MatrixHeader.Count; colIndex++)
            {
                object data = _matrixDefinition.Data[rowIndex, colIndex];
                var cell = tr.AddNewCell(data, new TableColumnOptions() { ColumnCellWriter = _matrixDefinition.CellWriter, AutoWidth = false});
                cell.SetAlignment(_matrixDefinition.MatrixStyle.Alignment);
            }
        }

        /// <summary>
        /// Shades the cell where a row's item meets its own column. Row i's diagonal cell is at
        /// cell index i because the header rows before it shift both counts equally.
        /// </summary>
        private void ShadeTableDiagonal()
        {
            var trs = Elements<TableRow>().ToList();
            int rows = trs.Count;
            // Index 0 is the header row; with labels, index 0 is the label row and index 1 is the
            // header row. For example, without labels row 1 is the first data row and its cell 1
            // is Data[0,0]; with labels, row 2 and cell 2 point to the same value.
            int firstRow = 1;
            if (_printLabel)
            {
                firstRow = 2;
            }
            for (int i = firstRow; i < rows; i++)
            {
                var tr = trs.ElementAt(i);
                // Replaces all of the cell's properties with shading alone.
                var tcp = new TableCellProperties(new Shading()
                                                  {
                                                      Val = ShadingPatternValues.Clear,
                                                      Color = "auto",
                                                      Fill = "767171",
                                                      ThemeFill = ThemeColorValues.Background1,
                                                      ThemeFillShade = "80"
                                                  });
                var cell = tr.Elements<Cell>().ElementAt(i);
                cell.RemoveAllChildren<TableCellProperties>();
                cell.Append(tcp);
            }
        }

        /// <summary>
        /// Shades the cells below the diagonal, meaning cells left of index i in row i, skipping
        /// the name cell and any label cell.
        /// </summary>
        private void ShadeLowerHalfOfMatrix()
        {
            var trs = Elements<TableRow>().ToList();
            int rows = trs.Count;
            int firstRow = 1;

            if (_printLabel)
            {
                firstRow = 2;
            }

            // Starting at 1 even with labels is harmless: for the header row and the first data
            // row the inner range is empty. For example, without labels row 2 shades cell 1
            // (Data[1,0]); with labels row 3 shades cell 2 (the same value).
            for (int i = 1; i < rows; i++)
            {                                
                var tr = trs.ElementAt(i);
                // Cell indices before firstRow are the item-name cell and the label cell, so only
                // data cells are reached.
                for (int j = firstRow; j < i; j++)
                {
                    var cell = tr.Elements<Cell>().ElementAt(j);
                    var tcp = new TableCellProperties(CreateShading());
                    cell.RemoveAllChildren<TableCellProperties>();
                    cell.Append(tcp);
                }
            }
        }

        /// <summary>
        /// Each shaded cell gets a new Shading instance, so no element is shared between cells.
        /// </summary>
        private static Shading CreateShading()
        {
            return new Shading { Val = ShadingPatternValues.Clear, Color = "auto", Fill = "D0CECE", ThemeFill = ThemeColorValues.Background1, ThemeFillShade = "E6" };
        }
    }
}
