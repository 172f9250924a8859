/*
 * Turns a list of XML differences into the report's category tree. GetMatches assigns each
 * difference to one configured category, together with source and target descriptions, using the
 * rule matcher, the match selector and the description provider, and logs the outcome at debug
 * level. The configured category tree is then walked in order. Each category becomes a node whose
 * leaves group its differences by identical description pairs and count them. Each leaf's state
 * comes from which descriptions are empty. Categories flagged to hide details become hidden nodes
 * whose children are built eagerly.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using Telririo.Common.Logging;
using Telririo.Tools.Sx.Comparer.Utils.Logging;
using Telririo.Tools.Sx.Comparer.Utils.Serialization;
using Telririo.Tools.sX.Comparer.Report.Configuration.Api;
using Telririo.Tools.sX.Comparer.Comparison.Result.Api;
using Telririo.Tools.sX.Comparer.ReportModel;
using Telririo.Tools.sX.Comparer.ReportModel.HlcBase;
using XmlText = System.Xml.XmlText;
using IConfigurationProvider = Telririo.Tools.sX.Comparer.Report.Configuration.IConfigurationProvider;

namespace Telririo.Tools.sX.Comparer.Report.Converter
{
    public class XmlDifferencesToReportModelConverter : IXmlDifferencesToReportModelConverter
    {
        private readonly ILogService _logService;
        private readonly IXmlDifferencesRuleMatcher _matcher;
        private readonly IXmlDifferenceRuleMatchSelector _matchSelector;
        private readonly IDifferenceGroupDescriptionProvider _descriptionProvider;
        private readonly IConfigurationProvider _configurationProvider;

        public XmlDifferencesToReportModelConverter(IXmlDifferencesRuleMatcher matcher,
            IXmlDifferenceRuleMatchSelector matchSelector, IDifferenceGroupDescriptionProvider descriptionProvider, IConfigurationProvider configurationProvider, ILogService logService)
        {
            _matcher = matcher;
            _matchSelector = matchSelector;
            _descriptionProvider = descriptionProvider;
            _configurationProvider = configurationProvider;
            _logService = logService;
        }

        /// <summary>
        /// All matching runs on the first read of the returned sequence. Categories without any
        /// difference still appear as nodes with no leaves.
        /// </summary>
        public IEnumerable<ICategoryTreeNode> Convert(IReadOnlyCollection<IXmlDifference> xmlDifferences)
        {
            var categoryDifferences = GetMatches(xmlDifferences);
            var categories = _configurationProvider.GetConfiguration().Categories;

            foreach (var categoryTreeNode in Convert(categories, categoryDifferences))
            {
                yield return categoryTreeNode;
            }
        }

        /// <summary>
        /// A difference is dropped when no rule matches it or, for child lookups, when the selector
        /// returns nothing. Keys rely on the categories' default equality.
        /// </summary>
        private Dictionary<ICategory, List<CategoryDifference>> GetMatches(IReadOnlyCollection<IXmlDifference> differences)
        {
            var result = new Dictionary<ICategory, List<CategoryDifference>>();

            foreach (var xmlDifference in differences)
            {
                // Child node list length differences are never reported; the child lookups below
                // tell which node was added or removed.
                if (xmlDifference.ComparisonType == ComparisonType.CHILD_NODELIST_LENGTH)
                {
                    continue;
                }

                if (xmlDifference.ComparisonType == ComparisonType.CHILD_LOOKUP)
                {
                    // A child lookup with no source path is treated as added, so the target side
                    // is matched. Otherwise the source side is matched.
                    var isSourceNull = string.IsNullOrEmpty(xmlDifference.Source.XPath);
                    var difference = isSourceNull ? xmlDifference.Target : xmlDifference.Source;
                    // The deleted-node matcher looks for rule filters equal to the node's path or
                    // one of its ancestors.
                    var deletedAddedMatches = _matcher.MatchForDeletedNode(difference).ToList();

                    if (!deletedAddedMatches.Any())
                    {
                        continue;
                    }

                    // The selector may still reject every candidate by returning null, and the
                    // difference is then skipped.
                    var match = _matchSelector.SelectMatchForDeletedNode(deletedAddedMatches, difference.XPath);

                    if (match == null)
                    {
                        continue;
                    }

                    var category = match.MatchedCategory;

                    // The description is built from the chosen detail's node and the matched
                    // group.
                    var description = _descriptionProvider.ProvideDescription(difference.Target, match.MatchedGroup);

                    // For an XmlText node where one side has no path, both descriptions get the
                    // same text, so a non-empty text yields a Changed leaf. Otherwise only one
                    // side gets it: the target when the source path was empty (Added), and the
                    // source otherwise (Removed).
                    if (ComparisonIsOfAnEmptyElementAndElementWithTextValue(xmlDifference, difference))
                    {
                        Add(result, category, description, description, xmlDifference);
                    }
                    else Add(result, category, isSourceNull ? string.Empty : description, isSourceNull ? description : string.Empty, xmlDifference);
                }
                else
                {
                    // Other comparison types match source and target independently. When both
                    // sides match, the target's category wins because it is assigned second. A
                    // side without a match keeps an empty description.
                    var sourceDescription = string.Empty;
                    var sourceMatches = _matcher.Match(xmlDifference.Source).ToList();
                    ICategory matchedCategory = null;

                    if (sourceMatches.Any())
                    {
                        var sourceMatch = _matchSelector.SelectMatch(sourceMatches);
                        matchedCategory = sourceMatch.MatchedCategory;
                        sourceDescription =
                            _descriptionProvider.ProvideDescription(xmlDifference.Source.Target, sourceMatch.MatchedGroup);
                    }

                    var targetMatches = _matcher.Match(xmlDifference.Target).ToList();
                    var targetDescription = string.Empty;

                    if (targetMatches.Any())
                    {
                        var targetMatch = _matchSelector.SelectMatch(targetMatches);
                        matchedCategory = targetMatch.MatchedCategory;
                        targetDescription =
                            _descriptionProvider.ProvideDescription(xmlDifference.Target.Target, targetMatch.MatchedGroup);
                    }

                    // Reached only when neither side matched any rule.
                    if (matchedCategory == null)
                    {
                        continue;
                    }

                    Add(result, matchedCategory, sourceDescription, targetDescription, xmlDifference);
                }
            }

            LogDebugCompareResults(result);

            return result;
        }

        /// <summary>
        /// Nothing is built unless debug logging is on. Each category's message is passed as a
        /// delegate, so it is only formatted if the log service invokes it.
        /// </summary>
        private void LogDebugCompareResults(Dictionary<ICategory, List<CategoryDifference>> differencesByCategory)
        {
            if (!_logService.IsDebugEnabled())
            {
                return;
            }
            
            foreach (var categoryDifferences in differencesByCategory)
            {
                _logService.Debug(() => BuildDebugLogMessage(categoryDifferences.Key, categoryDifferences.Value));
            }
            
        }

        /// <summary>
        /// Writes a heading with the category's difference count, then one line per distinct
        /// description pair. Each pair's line is followed by its differences serialized to JSON,
        /// indented by two spaces.
        /// </summary>
        private static string BuildDebugLogMessage(ICategory category,
            List<CategoryDifference> categoryDifferences)
        {
            var sb = new StringBuilder();
            sb.AppendLine($"[Category '{category.CategoryName}'] - {categoryDifferences.Count} difference(s)");

            var groups = categoryDifferences.GroupBy(c =>
                new {c.SourceDescription, c.TargetDescription});

            foreach (var diffGroup in groups)
            {
                sb.AppendLine(
                    $"  {diffGroup.Count()} difference(s) with source description '{diffGroup.Key.SourceDescription}' and target description '{diffGroup.Key.TargetDescription}'");
                var diffs = diffGroup.Select(grp => grp.XmlDifference).ToList();
                var diffString = diffs.ToJson();

                // Splitting on each newline character with RemoveEmptyEntries also drops blank
                // lines, so a "\r\n" pair adds no empty lines.
                var splitFound = diffString.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                foreach (var split in splitFound)
                {
                    sb.AppendLine("  " + split);
                }
            }

            return sb.ToString();
        }
        
        /// <summary>
        /// True only when at least one side of the whole difference has an empty path and the
        /// detail's node is an XmlText.
        /// </summary>
        private static bool ComparisonIsOfAnEmptyElementAndElementWithTextValue(IXmlDifference xmlDifference, IXmlDifferenceDetail detail)
        {
            if (string.IsNullOrEmpty(xmlDifference.Target.XPath) || string.IsNullOrEmpty(xmlDifference.Source.XPath))
            {
                if (detail.Target is XmlText)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Recurses through the configured tree. Hidden categories turn their children into a
        /// read-only list at once, while visible categories keep them as a lazy sequence.
        /// </summary>
        private static IEnumerable<ICategoryTreeNode> Convert(IReadOnlyCollection<ICategory> categories, Dictionary<ICategory, List<CategoryDifference>> categoryDifferences)
        {
            foreach (var category in categories)
            {
                var leafNodes = new List<ILeafTreeNode>();

                if (categoryDifferences.ContainsKey(category))
                {
                    leafNodes = ConvertLeafNodes(categoryDifferences[category]).ToList();
                }

                if (category.HideDetails)
                {
                    var readOnlyCategories = new ReadOnlyCollection<ICategoryTreeNode>(Convert(category.Categories, categoryDifferences).ToList());

                    yield return new HiddenCategoryTreeNode(category.CategoryName, readOnlyCategories, leafNodes);
                }
                else
                {
                    yield return new CategoryTreeNode(category.CategoryName, Convert(category.Categories, categoryDifferences), leafNodes);
                }
            }
        }

        /// <summary>
        /// Differences with the same source and target descriptions collapse into one leaf that
        /// carries their count. For example, three entries with ("x", "") become one Removed leaf
        /// with count 3. Leaves follow the order in which each pair first appears.
        /// </summary>
        private static IEnumerable<ILeafTreeNode> ConvertLeafNodes(List<CategoryDifference> categoryDifference)
        {
            foreach (var differenceGroup in categoryDifference.GroupBy(c =>
                new {c.SourceDescription, c.TargetDescription}))
            {
                yield return new LeafTreeNode(
                    GetCompareState(differenceGroup.Key.SourceDescription, differenceGroup.Key.TargetDescription),
                    differenceGroup.Count(),
                    differenceGroup.Key.SourceDescription, differenceGroup.Key.TargetDescription);
            }
        }

        /// <summary>
        /// Empty source and empty target gives Unchanged. Only the target gives Added, only the source
        /// gives Removed, and both give Changed.
        /// </summary>
        private static CompareState GetCompareState(string sourceDescription, string targetDescription)
        {
            if (string.IsNullOrEmpty(sourceDescription))
            {
                if (string.IsNullOrEmpty(targetDescription))
                {
                    return CompareState.Unchanged;
                }

                return CompareState.Added;
            }

            return string.IsNullOrEmpty(targetDescription) ? CompareState.Removed : CompareState.Changed;
        }

        /// <summary>
        /// Creates the category's list on first use, and differences keep their input order within
        /// it.
        /// </summary>
        private static void Add(Dictionary<ICategory, List<CategoryDifference>> result, ICategory category,
            string sourceDescription, string targetDescription, IXmlDifference xmlDifference)
        {
            if (!result.ContainsKey(category))
            {
                result.Add(category, new List<CategoryDifference>());
            }

            result[category].Add(new CategoryDifference(sourceDescription, targetDescription, xmlDifference));
        }

        /// <summary>
        /// One difference assigned to a category, with its per-side descriptions. An empty
        /// description means that side had no match or was not the side that was added or removed.
        /// </summary>
        private class CategoryDifference
        {
            public CategoryDifference(string sourceDescription, string targetDescription,
                IXmlDifference xmlDifference)
            {
                SourceDescription = sourceDescription;
                TargetDescription = targetDescription;
                XmlDifference = xmlDifference;
            }

            public string SourceDescription { get; }
            public string TargetDescription { get; }
            public IXmlDifference XmlDifference { get; }
        }
    }
}
