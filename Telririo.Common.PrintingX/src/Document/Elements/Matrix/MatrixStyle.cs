/*
 * Display options for a matrix: alignment starts centred and lower-half shading starts off.
 */
namespace Telririo.Common.PrintingX.Document.Elements.Matrix
{
public class MatrixStyle
{
    public bool ShadeLowerHalf { get; set; }
    public ContentAlignment Alignment { get; set; }

    public MatrixStyle()
    {
        Alignment = ContentAlignment.Centered;
    }
}
}
