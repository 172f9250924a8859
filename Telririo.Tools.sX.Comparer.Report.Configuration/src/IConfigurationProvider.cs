/*
 * Contract for getting the converted report configuration, as implemented by
 * ConfigurationProvider.
 */
using Telririo.Tools.sX.Comparer.Report.Configuration.Api;

namespace Telririo.Tools.sX.Comparer.Report.Configuration
{
    public interface IConfigurationProvider
    {
        IConfiguration GetConfiguration();
    }
}
