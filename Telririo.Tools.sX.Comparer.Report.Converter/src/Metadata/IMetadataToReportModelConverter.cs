/*
 * Contract that combines source and target pairs of intersection info and sx file data into one
 * report Metadata object.
 */
using Telririo.Tools.sX.Comparer.CompareModel;
using Telririo.Tools.sX.Comparer.ReportModel;

namespace Telririo.Tools.sX.Comparer.Report.Converter.Metadata
{
    public interface IMetadataToReportModelConverter
    {
        ReportModel.Metadata.Metadata Convert((IntersectionInfo, ISxFileData) source, (IntersectionInfo, ISxFileData) target);
    }
}
