/*
 * Holds a column header's cell data and whether its text is vertical; the one-argument constructor
 * leaves that flag false.
 */
namespace Telririo.Common.PrintingX.Document.Elements.Table.Column
{
    public class TableColumnHeader
    {
        public bool UseVerticalHeaderText { get; private set; }
        public object CellData { get; private set; }


        public TableColumnHeader(object headerCellData)
        {
            CellData = headerCellData;
        }

        /// <summary>
        /// Chains to the one-argument constructor, so CellData is set before the flag.
        /// </summary>
        public TableColumnHeader(object headerCellData, bool useVerticalHeaderText) : this(headerCellData)
        {
            UseVerticalHeaderText = useVerticalHeaderText;
        }

        public override string ToString()
        {
            return CellData.ToString();
        }
    }
}
