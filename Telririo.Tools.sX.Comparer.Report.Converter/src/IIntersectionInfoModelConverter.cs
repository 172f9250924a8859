/*
 * Contract that builds an IntersectionInfo report model from an XDocument.
 */
using System.Xml.Linq;
using Telririo.Tools.sX.Comparer.ReportModel;

namespace Telririo.Tools.sX.Comparer.Report.Converter
{
    public interface IIntersectionInfoModelConverter
    {
        IntersectionInfo Convert(XDocument hlcBase);
    }
}
