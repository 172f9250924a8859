/*
 * Common state and difference count for every comparison tree node.
 */
namespace Telririo.Tools.sX.Comparer.ReportModel
{
    public interface ITreeNode
    {
        public CompareState State { get; }

        public int DifferencesCount { get; }
    }
}
