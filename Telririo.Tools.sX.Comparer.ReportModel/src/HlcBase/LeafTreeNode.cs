/*
 * Immutable leaf holding one compared value pair with its state and difference count.
 */
namespace Telririo.Tools.sX.Comparer.ReportModel.HlcBase
{
    public class LeafTreeNode : ILeafTreeNode
    {
        public CompareState State { get; }
        public int DifferencesCount { get; }
        public string Source { get; }
        public string Target { get; }

        public LeafTreeNode(CompareState state, int differencesCount, string source, string target)
        {
            State = state;
            DifferencesCount = differencesCount;
            // Null or empty text on either side is replaced with the fallback placeholder, so
            // Source and Target are never empty.
            Source = !string.IsNullOrEmpty(source) ? source : Constants.FALLBACK_VALUE;
            Target = !string.IsNullOrEmpty(target) ? target : Constants.FALLBACK_VALUE;
        }
    }
}
