/*
 * Hard-coded configuration whose Categories list is built once per instance with two top-level
 * categories, each with no subcategories, one difference group and details shown.
 */
using System.Collections.Generic;
using Telririo.Tools.sX.Comparer.Report.Configuration.Api;

namespace Telririo.Tools.sX.Comparer.Report.Converter.Configuration
{
    public class FakeConfiguration : IConfiguration
    {
        /// <summary>
        /// Both groups use a description template with two placeholders and pass two selectors, for
        /// No and Name. The rule filters omit the controller: prefix that the selectors carry. The
        /// first group has one rule on SignalGroupList, and the second has three rules, one each
        /// for the red, amber and green ChannelAssignment paths.
        /// </summary>
        public IReadOnlyCollection<ICategory> Categories { get; } = new List<ICategory>
        {
            new FakeCategory("Signal groups", new List<ICategory>(), new List<IDifferencesGroup>
            {
                new FakeDifferenceGroup("Change in Signal Group {0} {1}", new List<IGroupRule>
                {
                    new FakeGroupRule("/IntersectionVersion/SignalGroupList")
                }, "/controller:IntersectionVersion/SignalGroupList/No", "/controller:IntersectionVersion/SignalGroupList/Name")
            }, false),
            new FakeCategory("Channel assignment", new List<ICategory>(), new List<IDifferencesGroup>
            {
                new FakeDifferenceGroup("Change in assignment for Signal Group {0} {1}", new List<IGroupRule>
                {
                    new FakeGroupRule("/IntersectionVersion/SignalGroupList/ColorDefinition/ColorRed/ChannelAssignment"),
                    new FakeGroupRule("/IntersectionVersion/SignalGroupList/ColorDefinition/ColorAmber/ChannelAssignment"),
                    new FakeGroupRule("/IntersectionVersion/SignalGroupList/ColorDefinition/ColorGreen/ChannelAssignment"),
                }, "/controller:IntersectionVersion/SignalGroupList/No", "/controller:IntersectionVersion/SignalGroupList/Name")
            }, false)
        };
    }
}
