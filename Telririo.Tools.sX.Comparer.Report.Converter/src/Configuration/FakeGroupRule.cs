/*
 * Immutable rule whose only content is a filter string set by the constructor.
 */
using Telririo.Tools.sX.Comparer.Report.Configuration.Api;

namespace Telririo.Tools.sX.Comparer.Report.Converter.Configuration
{
    public class FakeGroupRule : IGroupRule
    {
        public FakeGroupRule(string filter)
        {
            Filter = filter;
        }
        public string Filter { get; }
    }
}
