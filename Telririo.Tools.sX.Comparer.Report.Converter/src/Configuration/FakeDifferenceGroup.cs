/*
 * Immutable difference group holding a description, its rules and the XPath selectors used for
 * that description.
 */
using System.Collections.Generic;
using Telririo.Tools.sX.Comparer.Report.Configuration.Api;

namespace Telririo.Tools.sX.Comparer.Report.Converter.Configuration
{
    public class FakeDifferenceGroup : IDifferencesGroup
    {
        /// <summary>
        /// Selectors are params, so callers list them after the rules; passing none stores an empty
        /// array.
        /// </summary>
        public FakeDifferenceGroup(string description, IReadOnlyCollection<IGroupRule> rules,
                                   params string[] descriptionXPathSelectors)
        {
            Description = description;
            Rules = rules;
            DescriptionXPathSelectors = descriptionXPathSelectors;
        }
        public string Description { get; }
        public IReadOnlyCollection<IGroupRule> Rules { get; }
        public IReadOnlyCollection<string> DescriptionXPathSelectors { get; }
    }
}
