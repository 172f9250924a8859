/*
 * Contract for mapping the deserialized JSON configuration structs to the Api configuration model.
 */
using Telririo.Tools.sX.Comparer.Report.Configuration.Api;

namespace Telririo.Tools.sX.Comparer.Report.Configuration
{
    public interface IJsonConfigurationConverter
    {
        IConfiguration Convert(Model.Json.Configuration configuration);
    }
}
