/*
 * Tree node for a single compared value with source and target text.
 */
namespace Telririo.Tools.sX.Comparer.ReportModel.HlcBase
{
    public interface ILeafTreeNode : ITreeNode
    {
        public string Source { get; }

        public string Target { get; }
    }
}
