/*
 * Numbered instance category named from the localized Instance label and the number; isDifferent
 * marks it Changed with count 1.
 */
using Telririo.Tools.sX.Comparer.Localization.Resources;

namespace Telririo.Tools.sX.Comparer.ReportModel.Files
{
    public class ParCategoryInstanceTreeNode : ParCategoryTreeNode
    {
        public ParCategoryInstanceTreeNode(int instanceNumber, bool isDifferent = false)
            : base($"{Resources.Instance} {instanceNumber}", isDifferent)
        {
        }
    }
}
