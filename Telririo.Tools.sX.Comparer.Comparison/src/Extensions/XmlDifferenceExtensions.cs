/*
 * Converts an XMLUnit Difference into the project's XmlDifference. It carries the mapped
 * comparison type plus the node, XPath and value of each side.
 */
using System.Xml;
using Telririo.Tools.sX.Comparer.Comparison.Result;
using Telririo.Tools.sX.Comparer.Comparison.Result.Api;
using Org.XmlUnit.Diff;

namespace Telririo.Tools.sX.Comparer.Comparison.Extensions
{
    static class XmlDifferenceExtensions
    {
        internal static IXmlDifference ToXmlDifference(this Difference difference)
        {
            var controlDetails = difference.Comparison.ControlDetails;
            var testDetails = difference.Comparison.TestDetails;
            
            // Control details come first, which is the source document in XDocumentComparer's
            // setup, and test details second.
            return new XmlDifference(difference.Comparison.Type.ToComparisonType(),
                new XmlDifferenceDetail(controlDetails.Target as XmlNode, controlDetails.XPath, controlDetails.Value),
                new XmlDifferenceDetail(testDetails.Target as XmlNode, testDetails.XPath, testDetails.Value));
        }
    }
}
