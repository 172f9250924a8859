/*
 * Chooses one rule match out of several candidates for the same XML difference. For ordinary
 * differences each match is ranked by its most specific rule, first by depth and then by filter
 * length. For a deleted node, a match with a rule whose filter equals the node's path without
 * indexes wins; otherwise the search repeats with the parent path.
 */
using System.Collections.Generic;
using System.Linq;
using Telririo.Tools.sX.Comparer.Report.Configuration.Api;

namespace Telririo.Tools.sX.Comparer.Report.Converter
{
  public class MostSpecificMatchSelector : IXmlDifferenceRuleMatchSelector
  {
    private readonly IXPathIndexesRemover _xPathIndexesRemover;

    public MostSpecificMatchSelector(IXPathIndexesRemover xPathIndexesRemover)
    {
      _xPathIndexesRemover = xPathIndexesRemover;
    }

    public IXmlDifferenceRuleMatch SelectMatch(IEnumerable<IXmlDifferenceRuleMatch> matches)
    {
      var matchesList = matches.ToList();
      if (matchesList.Count == 1)
      {
        return matchesList.Single();
      }

      var matchesByMostSpecificRule = new Dictionary<IGroupRule, IXmlDifferenceRuleMatch>();
      foreach (var match in matchesList)
      {
        // Each match is keyed by its own most specific rule, and the best key then picks the
        // match. Two matches sharing that rule make Add throw ArgumentException, and an empty
        // input ends in InvalidOperationException.
        matchesByMostSpecificRule.Add(GetMostSpecificRule(match.MatchedRules), match);
      }

      return matchesByMostSpecificRule[GetMostSpecificRule(matchesByMostSpecificRule.Keys)];
    }

    public IXmlDifferenceRuleMatch SelectMatchForDeletedNode(IEnumerable<IXmlDifferenceRuleMatch> matches, string nodeXPath)
    {
      if (string.IsNullOrEmpty(nodeXPath))
      {
        return null;
      }

      var matchesList = matches.ToList();
      if (matchesList.Count == 1)
      {
        return matchesList.Single();
      }

      var nodeXPathWithoutIndexes = _xPathIndexesRemover.RemoveAllIndexes(nodeXPath);

      // The first match in input order with a filter exactly equal to the path wins.
      foreach (var match in matchesList)
      {
        foreach (var matchedRule in match.MatchedRules)
        {
          if (matchedRule.Filter == nodeXPathWithoutIndexes)
          {
            return match;
          }
        }
      }

      // Retries one level up. "/" becomes "", and the empty path returns null, which ends the
      // recursion; this is also the result when no matches are given.
      return SelectMatchForDeletedNode(matchesList, GetParentXPath(nodeXPath));
    }

    private static string GetParentXPath(string nodeXPath)
    {
      // "/A/B" gives "/A", and "/A" gives "", which is turned into "/". A path with no '/' makes
      // Remove throw ArgumentOutOfRangeException.
      var withoutLast = nodeXPath.Remove(nodeXPath.LastIndexOf('/'));
      if (string.IsNullOrEmpty(withoutLast) && nodeXPath != "/")
      {
        withoutLast = "/";
      }

      return withoutLast;
    }

    private static IGroupRule GetMostSpecificRule(IReadOnlyCollection<IGroupRule> rules)
    {
      if (rules.Count == 0)
      {
        throw new System.InvalidOperationException();
      }

      if (rules.Count == 1)
      {
        return rules.Single();
      }

      // More '/' means a deeper filter, so "/A/B" beats "/Abc". At equal depth the longer filter
      // wins, and because the sort is stable a full tie keeps the first rule.
      var specificOrder = rules.OrderByDescending(c => c.Filter.Count(s => s == '/'))
        .ThenByDescending(rule => rule.Filter.Length);

      return specificOrder.First();
    }
  }
}
