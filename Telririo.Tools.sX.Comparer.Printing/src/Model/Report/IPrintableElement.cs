namespace Telririo.Tools.sX.Comparer.Printing.Model.Report
{
    /// <summary>
    /// An element of the printed report: a header, a category or a table.
    /// </summary>
    public interface IPrintableElement
    {
    }
}
