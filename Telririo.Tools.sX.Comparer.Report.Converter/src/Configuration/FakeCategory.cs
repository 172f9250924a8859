/*
 * Immutable in-memory category that acts as both a category and a configuration, holding a name,
 * child categories, difference groups and a details flag.
 */
using System.Collections.Generic;
using Telririo.Tools.sX.Comparer.Report.Configuration.Api;

namespace Telririo.Tools.sX.Comparer.Report.Converter.Configuration
{
    public class FakeCategory : ICategory, IConfiguration
    {
        public FakeCategory(string categoryName, IReadOnlyCollection<ICategory> categories,
            IReadOnlyCollection<IDifferencesGroup> differencesGroups, bool hiddenDetails)
        {
            Categories = categories;
            CategoryName = categoryName;
            DifferencesGroups = differencesGroups;
            // The hiddenDetails argument is exposed as HideDetails, and the collections are kept
            // by reference, not copied.
            HideDetails = hiddenDetails;
        }
        public IReadOnlyCollection<ICategory> Categories { get; }
        public string CategoryName { get; }
        public IReadOnlyCollection<IDifferencesGroup> DifferencesGroups { get; }
        public bool HideDetails { get; }
    }
}
