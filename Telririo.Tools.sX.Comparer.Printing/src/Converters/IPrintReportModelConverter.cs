/*
 * Contract for turning the file-difference tree and the Hlc base category tree into one flat
 * collection of printable report elements.
 */
using System.Collections.Generic;
using Telririo.Tools.sX.Comparer.Printing.Model.Report;
using Telririo.Tools.sX.Comparer.ReportModel;

namespace Telririo.Tools.sX.Comparer.Printing.Converters
{
    public interface IPrintReportModelConverter
    {
        IReadOnlyCollection<IPrintableElement> Convert(IReadOnlyCollection<ITreeNode> filesDifferences, IReadOnlyCollection<ICategoryTreeNode> hlcBaseCategories);
    }
}
