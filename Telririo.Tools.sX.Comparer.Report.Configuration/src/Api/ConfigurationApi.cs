using System.Collections.Generic;

namespace Telririo.Tools.sX.Comparer.Report.Configuration.Api
{
    /// <summary>
    /// The report configuration: its top categories.
    /// </summary>
    public interface IConfiguration
    {
        IReadOnlyCollection<ICategory> Categories { get; }
    }

    /// <summary>
    /// A report category with its sub-categories and the groups of differences it collects.
    /// </summary>
    public interface ICategory
    {
        IReadOnlyCollection<ICategory> Categories { get; }
        string CategoryName { get; }
        IReadOnlyCollection<IDifferencesGroup> DifferencesGroups { get; }
        bool HideDetails { get; }
    }

    /// <summary>
    /// Differences grouped by rules, described by a text whose placeholders the selectors fill.
    /// </summary>
    public interface IDifferencesGroup
    {
        string Description { get; }
        IReadOnlyCollection<IGroupRule> Rules { get; }
        IReadOnlyCollection<string> DescriptionXPathSelectors { get; }
    }

    /// <summary>
    /// An XPath filter that a difference must match.
    /// </summary>
    public interface IGroupRule
    {
        string Filter { get; }
    }

    public interface IConfigurationPathProvider
    {
        string GetConfigurationPath();
    }
}
