/*
 * Describes a square matrix table: the header count fixes the size, and entries are stored in a
 * MatrixData. An optional cell writer must accept the data's type, and whichever of entry or
 * writer comes second is checked against the other.
 */
using System.Collections.Generic;
using Telririo.Common.ExceptionHandling;
using Telririo.Common.PrintingX.Document.CellWriter;

namespace Telririo.Common.PrintingX.Document.Elements.Matrix
{
public class MatrixDefinition
{
    public IList<string> MatrixHeader { get; private set; }
    public MatrixData Data { get; private set; }
    public ICellWriter CellWriter { get; private set; }
    public MatrixStyle MatrixStyle { get; private set; }

    public MatrixDefinition(IList<string> matrixHeader)
    {
        MatrixStyle = new MatrixStyle();
        MatrixHeader = matrixHeader;
        Data = new MatrixData(matrixHeader.Count);
    }

    public void AddEntry(int row, int col, object value)
    {
        if (CellWriter != null && !CellWriter.CanWrite(value.GetType()))
        {
            throw new TelririoException("The data can not be written by the CellWriter");
        }

        Data.AddEntry(row, col, value);
    }

    public void ReplaceCellWriter(ICellWriter cellWriter)
    {
        // Only the first entry's value type is checked, as reported by MatrixData.MatrixDataType.
        if (Data.HasData && !cellWriter.CanWrite(Data.MatrixDataType))
        {
            throw new TelririoException("The cell writer is not able to write the added data");
        }

        CellWriter = cellWriter;
    }

    public void EnsureMatrixMirrorEntries()
    {
        Data.MirrorData();
    }
}
}
