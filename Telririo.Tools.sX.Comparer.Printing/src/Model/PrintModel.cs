/*
 * Carries everything the printers need: source and target intersection info for the configuration
 * table, and the ordered report elements used by both the overview and the detail section. It also
 * holds optional metadata, which MainPagePrinter skips when it is null or empty.
 */
using System.Collections.Generic;
using Telririo.Tools.sX.Comparer.Printing.Model.Report;
using Telririo.Tools.sX.Comparer.Printing.Model.Report.Metadata;
using Telririo.Tools.sX.Comparer.ReportModel;

namespace Telririo.Tools.sX.Comparer.Printing.Model
{
    public class PrintModel
    {
        public IReadOnlyCollection<IPrintableElement> ReportElements { get; }
        public IntersectionInfo SourceIntersection { get; }
        public IntersectionInfo TargetIntersection { get; }
        public PrintMetadata Metadata { get; set; }

        public PrintModel(IntersectionInfo sourceIntersection, IntersectionInfo targetIntersection, IReadOnlyCollection<IPrintableElement> reportElements)
        {
            SourceIntersection = sourceIntersection;
            TargetIntersection = targetIntersection;
            ReportElements = reportElements;
        }
    }
}
