/*
 * Base for metadata entries, giving each its nesting level.
 */
namespace Telririo.Tools.sX.Comparer.ReportModel.Metadata
{
    public interface INode
    {
        public byte Level { get; }
    }
}
