/*
 * Renders a SimpleTableDefinition as a Word table. The constructor sets the table style first and
 * then turns each stored data row into a row. Each cell takes its column's options and the
 * definition's shared alignment, every cell's width is reset to automatic, and the row is appended
 * after the earlier ones.
 */
using System.Collections.Generic;
using DocumentFormat.OpenXml.Wordprocessing;
using Telririo.Common.PrintingX.Document.CellWriter;
using Telririo.Common.PrintingX.Document.DocumentStyle;
using Telririo.Common.PrintingX.Document.Elements.Table;

namespace Telririo.Common.PrintingX.Document.Elements.SimpleTable
{
    public class SimpleTable : TableBase
    {
        private readonly SimpleTableDefinition _tableDefinition;
        
        public SimpleTable(SimpleTableDefinition tableDefinition)
        {
            _tableDefinition = tableDefinition;
            SetupAppearance();
            BuildRows();
        }

        private void SetupAppearance()
        {
            var style = DocumentElement.CreateNodeHierarchy<TableProperties, TableStyle>(this);
            style.Val = TelririoPrintingStyle.LEGEND_STYLE_NAME;
        }

        private void BuildRows()
        {
            foreach (IList<object> row in _tableDefinition.TableData)
            {
                Row tr = CreateRow();
                foreach (object cellData in row)
                {
                    WriteCellData(row, cellData, tr);
                }

                // This runs only after all cells exist, because it replaces each cell's width with
                // an automatic one, so any width set while writing a cell does not survive.
                AdjustCellProperties(tr);

                AppendChild(tr);
            }
        }

        private void WriteCellData(IList<object> row, object cellData, Row tr)
        {
            int cellIndex = row.IndexOf(cellData);

            var cell = tr.AddNewCell(cellData, _tableDefinition.GetColumnOptions(cellIndex));

            cell.SetAlignment(_tableDefinition.SimpleTableStyle.Alignment);
        }
    }
}
