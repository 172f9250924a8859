/*
 * One stored matrix cell: its row, its column and the value set for it.
 */
namespace Telririo.Common.PrintingX.Document.Elements.Matrix
{
public class MatrixEntry
{
    public int Row { get; private set; }
    public int Column { get; private set; }
    public object Value { get; private set; }

    public MatrixEntry(int row, int col, object value)
    {
        Row = row;
        Column = col;
        Value = value;
    }
}
}
