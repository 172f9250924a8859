/*
 * Renders a TableLegendDefinition as a Word table in the legend style. Each data row becomes a
 * Word row whose cells use the options of their column position, then every cell's width is reset
 * to automatic and the row is appended.
 */
using System.Collections.Generic;
using DocumentFormat.OpenXml.Wordprocessing;
using Telririo.Common.PrintingX.Document.CellWriter;
using Telririo.Common.PrintingX.Document.DocumentStyle;
using Telririo.Common.PrintingX.Document.Elements.Table;

namespace Telririo.Common.PrintingX.Document.Elements.TableLegend
{
    public class TableLegend : TableBase
    {
        private readonly TableLegendDefinition _tableDefinition;

        public TableLegend(TableLegendDefinition tableDefinition)
        {
            _tableDefinition = tableDefinition;
            SetupAppearance();
            BuildRows();
        }

        private void SetupAppearance()
        {
            var style = DocumentElement.CreateNodeHierarchy<TableProperties, TableStyle>(this);
            style.Val = TelririoPrintingStyle.TABLE_LEGEND_STYLE_NAME;
        }

        private void BuildRows()
        {
            foreach (IList<object> row in _tableDefinition.TableData)
            {
                Row tr = CreateRow();
                var cellIndex = 0;
                foreach (object cellData in row)
                {
                    // Post-increment gives the first value index 0, the next 1, and so on.
                    WriteCellData(cellIndex++, cellData, tr);
                }

                // This runs after the cells exist because it replaces any width a cell writer set.
                AdjustCellProperties(tr);

                AppendChild(tr);
            }
        }

        private void WriteCellData(int cellIndex, object cellData, Row tr)
        {
            // Each value gets the options of its own column, also when values repeat in a row.
            Cell cell = tr.AddNewCell(cellData, _tableDefinition.GetColumnOptions(cellIndex));
        }
    }
}
