/*
 * Contract for producing a description string from an XML node and a differences group.
 */
using System.Xml;
using Telririo.Tools.sX.Comparer.Report.Configuration.Api;

namespace Telririo.Tools.sX.Comparer.Report.Converter
{
    public interface IDifferenceGroupDescriptionProvider
    {
        string ProvideDescription(XmlNode node, IDifferencesGroup differencesGroup);
    }
}
