/*
 * A table definition with the given number of columns, all with null header data, and nothing
 * added beyond TableDefinition.
 */
using Telririo.Common.PrintingX.Document.Elements.Table;

namespace Telririo.Common.PrintingX.Document.Elements.TableLegend
{
    public class TableLegendDefinition : TableDefinition
    {
        public TableLegendDefinition(byte numberOfColumns) : base( new DefaultTableColumnsDefinition(new object[numberOfColumns]))
        {
        }
    }
}
