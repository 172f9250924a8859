/*
 * Read-only result of matching a difference: the category, group and rules it matched.
 */
using System.Collections.Generic;
using Telririo.Tools.sX.Comparer.Report.Configuration.Api;

namespace Telririo.Tools.sX.Comparer.Report.Converter
{
    public interface IXmlDifferenceRuleMatch
    {
        ICategory MatchedCategory { get; }
        IDifferencesGroup MatchedGroup { get; }
        IReadOnlyCollection<IGroupRule> MatchedRules { get; }
    }
}
