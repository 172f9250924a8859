/*
 * Category without children whose count is 1 when isDifferent is set, else 0; it shows that count
 * only when it is nonzero and nested items exist.
 */
using System.ComponentModel;

namespace Telririo.Tools.sX.Comparer.ReportModel.Files
{
    public class ParCategoryTreeNode : CategoryTreeNode
    {
        public override bool ShowDifferenceCount => DifferencesCount != 0 && HasNestedItems;

        public ParCategoryTreeNode([Localizable(true)] string categoryName, bool isDifferent = false)
            : base(categoryName, isDifferent ? 1 : 0)
        { }

    }
}
