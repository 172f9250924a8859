/*
 * Wraps one rule string from the JSON GroupRules list as an immutable Filter value.
 */
using Telririo.Tools.sX.Comparer.Report.Configuration.Api;

namespace Telririo.Tools.sX.Comparer.Report.Configuration.Model
{
    public class GroupRule : IGroupRule
    {
        public string Filter { get; }

        public GroupRule(string filter)
        {
            Filter = filter;
        }
    }
}
