/*
 * Contract that turns one ISxaFileCompareResult into a sequence of report tree nodes.
 */
using System.Collections.Generic;
using Telririo.Tools.sX.Comparer.Comparison.Result.Api;
using Telririo.Tools.sX.Comparer.ReportModel;

namespace Telririo.Tools.sX.Comparer.Report.Converter
{
    public interface IFilesCompareResultToReportModelConverter
    {
        IEnumerable<ITreeNode> Convert(ISxaFileCompareResult fileCompareResult);
    }
}
