/*
 * Immutable converted differences group: a localized description, its rule filters and its
 * description XPath selectors. Description is empty when the owning category hides details.
 * DescriptionXPathSelectors is never null when the converter builds it, because a missing JSON
 * list becomes an empty one.
 */
using System.Collections.Generic;
using Telririo.Tools.sX.Comparer.Report.Configuration.Api;

namespace Telririo.Tools.sX.Comparer.Report.Configuration.Model
{
    public class DifferencesGroup : IDifferencesGroup
    {
        public string Description { get; }

        public IReadOnlyCollection<IGroupRule> Rules { get; }

        public IReadOnlyCollection<string> DescriptionXPathSelectors { get; }

        public DifferencesGroup(string description, IReadOnlyCollection<IGroupRule> rules, IReadOnlyCollection<string> descriptionXPathSelectors)
        {
            Description = description;
            Rules = rules;
            DescriptionXPathSelectors = descriptionXPathSelectors;
        }
    }
}
