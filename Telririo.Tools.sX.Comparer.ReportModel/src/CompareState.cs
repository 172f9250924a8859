/*
 * Comparison outcome shared by category and leaf tree nodes.
 */
namespace Telririo.Tools.sX.Comparer.ReportModel
{
    public enum CompareState
    {
        Unchanged,
        Changed,
        Added,
        Removed
    }
}
