/*
 * Turns the deserialized JSON structs into the immutable Model types by recursion. Each category's
 * name key goes through ILocalizationProvider. Its subcategories are converted the same way, and
 * its differences groups are converted with the category's HideDetails flag. Every sequence is
 * materialized with ToList, so localization runs once during conversion and not on each later
 * enumeration of the result.
 */
using System.Collections.Generic;
using System.Linq;
using Telririo.Tools.sX.Comparer.Localization.Api.Common;
using Telririo.Tools.sX.Comparer.Report.Configuration.Api;
using Telririo.Tools.sX.Comparer.Report.Configuration.Model.Json;

namespace Telririo.Tools.sX.Comparer.Report.Configuration
{
    public class JsonConfigurationConverter : IJsonConfigurationConverter
    {
        private readonly ILocalizationProvider _localizationProvider;

        public JsonConfigurationConverter(
            ILocalizationProvider localizationProvider)
        {
            _localizationProvider = localizationProvider;
        }

        public IConfiguration Convert(Model.Json.Configuration configuration)
        {
            // Every Categories list, including nested ones, must be non-null because Select throws
            // on null. An empty list ends the recursion with an empty collection.
            return new Model.Configuration(Convert(configuration.Categories).ToList());
        }

        private IEnumerable<ICategory> Convert(IReadOnlyCollection<Category> categories)
        {
            return categories.Select(Convert);
        }

        /// <summary>
        /// HideDetails reaches only this category's own groups. Subcategories use their own flag
        /// from the JSON, so a hidden parent does not hide its children.
        /// </summary>
        private ICategory Convert(Category category)
        {
            return new Model.Category(
                Convert(category.Categories).ToList(),
                _localizationProvider.GetLocalization(category.NameLocalizationKey),
                Convert(category.DifferencesGroups, category.HideDetails).ToList(),
                category.HideDetails);
        }

        private IEnumerable<IDifferencesGroup> Convert(List<DifferencesGroup> groups, bool categoryHideDetails)
        {
            return groups.Select(group => Convert(group, categoryHideDetails));
        }

        private IDifferencesGroup Convert(DifferencesGroup group, bool categoryHideDetails)
        {
            // When details are hidden, the description lookup is skipped and an empty string is
            // stored, so the group's localization key can be absent.
            var description = categoryHideDetails ? string.Empty : _localizationProvider.GetLocalization(group.DescriptionLocalizationKey);
            // Only DescriptionXPathSelectors has a null fallback to an empty list. A missing
            // GroupRules list makes the rule conversion throw.
            return new Model.DifferencesGroup(
                description,
                Convert(group.GroupRules).ToList(),
                group.DescriptionXPathSelectors ?? new List<string>());
        }

        private IEnumerable<IGroupRule> Convert(List<string> rules)
        {
            // Each rule string becomes one GroupRule's Filter unchanged, with order kept.
            return rules.Select(rule => new Model.GroupRule(rule));
        }
    }
}
