/*
 * A table definition with the given number of columns, all with null header data, plus a
 * SimpleTableStyle that starts with centered alignment.
 */
using Telririo.Common.PrintingX.Document.Elements.Table;

namespace Telririo.Common.PrintingX.Document.Elements.SimpleTable
{
    public class SimpleTableDefinition : TableDefinition
    {
        public SimpleTableStyle SimpleTableStyle { get; private set; }

        public SimpleTableDefinition(byte numberOfColumns) : base( new DefaultTableColumnsDefinition(new object[numberOfColumns]))
        {
            SimpleTableStyle = new SimpleTableStyle();
        }
    }
}
