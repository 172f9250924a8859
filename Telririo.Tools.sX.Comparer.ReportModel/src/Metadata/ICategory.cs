/*
 * Metadata node that groups child nodes under a name and can be expanded.
 */
using System.Collections.Generic;

namespace Telririo.Tools.sX.Comparer.ReportModel.Metadata
{
    public interface ICategory : INode
    {
        public string Name { get; }

        public bool Expanded { get; set; }

        public IReadOnlyCollection<INode> Items { get; }
    }
}
