/*
 * Contract that produces rule matches for a single XML difference detail, with a separate entry
 * point for deleted nodes.
 */
using System.Collections.Generic;
using Telririo.Tools.sX.Comparer.Comparison.Result.Api;

namespace Telririo.Tools.sX.Comparer.Report.Converter
{
    public interface IXmlDifferencesRuleMatcher
    {
        IEnumerable<IXmlDifferenceRuleMatch> Match(IXmlDifferenceDetail differenceDetail);
        IEnumerable<IXmlDifferenceRuleMatch> MatchForDeletedNode(IXmlDifferenceDetail differenceDetail);
    }
}
