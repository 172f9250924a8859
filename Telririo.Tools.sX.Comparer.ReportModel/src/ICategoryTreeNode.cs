/*
 * Category node contract: a name, an expanded flag that callers can set, child categories, and
 * leaves listed directly under a category.
 */
using System.Collections.Generic;
using Telririo.Tools.sX.Comparer.ReportModel.HlcBase;

namespace Telririo.Tools.sX.Comparer.ReportModel
{
    public interface ICategoryTreeNode : ITreeNode
    {
        public string CategoryName { get; }

        public bool IsExpanded { get; set; }

        public IEnumerable<ILeafTreeNode> ParentCategoryLeafs { get; }
        public IEnumerable<ICategoryTreeNode> NestedCategories { get; }
    }
}
