/*
 * Finds which configured rules apply to one side of an XML difference. Both public entry points
 * strip the bracketed indexes from the XPath through the injected remover. They then walk every
 * top-level category from the configuration provider, recursing depth-first into subcategories
 * before checking a category's own groups. A group yields one match, holding its owning category
 * and all of its fitting rules, when at least one rule's filter fits. Match tests filters as
 * prefixes of the path, while MatchForDeletedNode tests them for exact equality against the path
 * and each of its ancestors.
 */
using System.Collections.Generic;
using System.Linq;
using Telririo.Tools.sX.Comparer.Report.Configuration;
using Telririo.Tools.sX.Comparer.Report.Configuration.Api;
using Telririo.Tools.sX.Comparer.Comparison.Result.Api;

namespace Telririo.Tools.sX.Comparer.Report.Converter
{
    public class XmlDifferencesRuleMatcher : IXmlDifferencesRuleMatcher
    {
        /// <summary>
        /// Result that pairs the category directly owning the group with that group and the subset
        /// of its rules that matched; as built here, that subset is never empty.
        /// </summary>
        public class XmlDifferenceRuleMatch : IXmlDifferenceRuleMatch
        {
            public XmlDifferenceRuleMatch(ICategory matchedCategory, IDifferencesGroup matchedGroup, IReadOnlyCollection<IGroupRule> matchedRules)
            {
                MatchedGroup = matchedGroup;
                MatchedRules = matchedRules;
                MatchedCategory = matchedCategory;
            }

            public ICategory MatchedCategory { get; }
            public IDifferencesGroup MatchedGroup { get; }
            public IReadOnlyCollection<IGroupRule> MatchedRules { get; }
        }
        
        private readonly IConfigurationProvider _configurationProvider;
        private readonly IXPathIndexesRemover _xPathIndexesRemover;

        public XmlDifferencesRuleMatcher(IConfigurationProvider configurationProvider, IXPathIndexesRemover xPathIndexesRemover)
        {
            _configurationProvider = configurationProvider;
            _xPathIndexesRemover = xPathIndexesRemover;
        }
        
        /// <summary>
        /// The method is an iterator, so the index removal and the configuration lookup only run
        /// once the result is enumerated. A null or empty XPath yields no matches.
        /// </summary>
        public IEnumerable<IXmlDifferenceRuleMatch> Match(IXmlDifferenceDetail differenceDetail)
        {
            if (string.IsNullOrEmpty(differenceDetail.XPath))
            {
                yield break;
            }
            
            var xpath = _xPathIndexesRemover.RemoveAllIndexes(differenceDetail.XPath);
            
            foreach (var category in _configurationProvider.GetConfiguration().Categories)
            {
                foreach (var xmlDifferenceRuleMatch in Match(category, xpath))
                {
                    yield return xmlDifferenceRuleMatch;
                }
            }
        }

        /// <summary>
        /// Same flow as Match, but each rule filter is compared exactly against the path and its
        /// ancestors.
        /// </summary>
        public IEnumerable<IXmlDifferenceRuleMatch> MatchForDeletedNode(IXmlDifferenceDetail differenceDetail)
        {
            if (string.IsNullOrEmpty(differenceDetail.XPath))
            {
                yield break;
            }
            
            var xpath = _xPathIndexesRemover.RemoveAllIndexes(differenceDetail.XPath);
            
            foreach (var category in _configurationProvider.GetConfiguration().Categories)
            {
                foreach (var xmlDifferenceRuleMatch in MatchForDeletedNode(category, xpath))
                {
                    yield return xmlDifferenceRuleMatch;
                }
            }
        }

        /// <summary>
        /// Subcategory matches are yielded before this category's own groups, so the deepest
        /// matches come first in the sequence.
        /// </summary>
        private static IEnumerable<IXmlDifferenceRuleMatch> Match(ICategory category, string xpath)
        {
            foreach (var innerCategory in category.Categories)
            {
                foreach (var xmlDifferenceRuleMatch in Match(innerCategory, xpath))
                {
                    yield return xmlDifferenceRuleMatch;
                }
            }

            foreach (var group in category.DifferencesGroups)
            {
                var matchedRules = group.Rules.Where(r => Match(xpath, r)).ToList();

                if (matchedRules.Any())
                {
                    yield return new XmlDifferenceRuleMatch(category, group, matchedRules);
                }
            }
        }

        private static IEnumerable<IXmlDifferenceRuleMatch> MatchForDeletedNode(ICategory category, string xpath)
        {
            foreach (var innerCategory in category.Categories)
            {
                foreach (var xmlDifferenceRuleMatch in MatchForDeletedNode(innerCategory, xpath))
                {
                    yield return xmlDifferenceRuleMatch;
                }
            }

            foreach (var group in category.DifferencesGroups)
            {
                var matchedRules = group.Rules.Where(r => MatchForDeletedNode(xpath, r.Filter)).ToList();

                if (matchedRules.Any())
                {
                    yield return new XmlDifferenceRuleMatch(category, group, matchedRules);
                }
            }
        }

        private static bool Match(string xpath, IGroupRule rule)
        {
            return Match(xpath, rule.Filter);
        }

        /// <summary>
        /// This is a plain prefix test: filter "/a/b" fits "/a/b/c" and also "/a/bc", because no
        /// separator is checked. An empty filter fits every path.
        /// </summary>
        private static bool Match(string xpath, string filter)
        {
            return (xpath.StartsWith(filter));
        }

        /// <summary>
        /// Compares the path with the filter, then drops the last segment and compares again. For
        /// "/a/b/c" it tries "/a/b/c", then "/a/b", then "/a". Cutting "/a" leaves "", which has no
        /// slash, so the loop ends without comparing it. A path with no slash returns false at
        /// once.
        /// </summary>
        private static bool MatchForDeletedNode(string xpath, string filter)
        {
            while (xpath.ToCharArray().Count(c => c == '/') >= 1)
            {
                if (xpath == filter)
                {
                    return true;
                }

                xpath = xpath.Substring(0, xpath.LastIndexOf('/'));
            }

            return false;
        }
    }
}
