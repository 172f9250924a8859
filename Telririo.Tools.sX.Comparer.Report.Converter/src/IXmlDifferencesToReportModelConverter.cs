/*
 * Contract that converts a collection of XML differences into category tree nodes for the report.
 */
using System.Collections.Generic;
using Telririo.Tools.sX.Comparer.Comparison.Result.Api;
using Telririo.Tools.sX.Comparer.ReportModel;

namespace Telririo.Tools.sX.Comparer.Report.Converter
{
    public interface IXmlDifferencesToReportModelConverter
    {
        IEnumerable<ICategoryTreeNode> Convert(IReadOnlyCollection<IXmlDifference> xmlDifferences);
    }
}
