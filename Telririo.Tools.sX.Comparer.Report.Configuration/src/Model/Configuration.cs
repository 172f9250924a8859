/*
 * Root of the converted configuration, holding the top-level categories list. The list is set once
 * in the constructor by JsonConfigurationConverter.
 */
using System.Collections.Generic;
using Telririo.Tools.sX.Comparer.Report.Configuration.Api;

namespace Telririo.Tools.sX.Comparer.Report.Configuration.Model
{
    public class Configuration : IConfiguration
    {
        public IReadOnlyCollection<ICategory> Categories { get; }

        public Configuration(IReadOnlyCollection<ICategory> categories)
        {
            Categories = categories;
        }
    }
}
