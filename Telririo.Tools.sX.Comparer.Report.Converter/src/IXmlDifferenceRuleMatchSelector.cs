/*
 * Contract that picks one match from the candidates, with a separate method for deleted nodes that
 * also receives the node's XPath.
 */
using System.Collections.Generic;

namespace Telririo.Tools.sX.Comparer.Report.Converter
{
    public interface IXmlDifferenceRuleMatchSelector
    {
        IXmlDifferenceRuleMatch SelectMatch(IEnumerable<IXmlDifferenceRuleMatch> matches);
        IXmlDifferenceRuleMatch SelectMatchForDeletedNode(IEnumerable<IXmlDifferenceRuleMatch> matches, string nodeXPath);
    }
}
