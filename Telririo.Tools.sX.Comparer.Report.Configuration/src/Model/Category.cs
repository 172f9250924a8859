/*
 * Immutable converted category holding the localized name, the nested subcategories, the
 * differences groups and the HideDetails flag. All of them are set once in the constructor. When
 * JsonConfigurationConverter builds it, HideDetails true means every group here has an empty
 * Description.
 */
using System.Collections.Generic;
using Telririo.Tools.sX.Comparer.Report.Configuration.Api;

namespace Telririo.Tools.sX.Comparer.Report.Configuration.Model
{
    public class Category : ICategory, IConfiguration
    {
        public IReadOnlyCollection<ICategory> Categories { get; }

        public string CategoryName { get; }

        public IReadOnlyCollection<IDifferencesGroup> DifferencesGroups { get; }

        public bool HideDetails { get; }

        public Category(
            IReadOnlyCollection<ICategory> categories,
            string categoryName,
            IReadOnlyCollection<IDifferencesGroup> differencesGroups,
            bool hiddenDetails)
        {
            Categories = categories;
            CategoryName = categoryName;
            DifferencesGroups = differencesGroups;
            HideDetails = hiddenDetails;
        }
    }
}
