/*
 * Category that takes its count and state from the summed differences of its children but keeps
 * none of them, so it has nothing to expand.
 */
using System.Collections.Generic;
using Telririo.Tools.sX.Comparer.ReportModel.HlcBase;

namespace Telririo.Tools.sX.Comparer.ReportModel
{
    public class HiddenCategoryTreeNode : CategoryTreeNode
    {
        public HiddenCategoryTreeNode(string categoryName, IEnumerable<ICategoryTreeNode> nestedCategories, IEnumerable<ILeafTreeNode> leafs)
            : base(categoryName, SumDifferencesCount(nestedCategories, leafs))
        { }
    }
}
