/*
 * Loads the report configuration once and keeps it. The file path comes from
 * IConfigurationPathProvider. The JSON is deserialized into the Model.Json structs, and
 * IJsonConfigurationConverter turns it into the Api model. The result is stored in _configuration,
 * which every later call returns.
 */
using System.IO.Abstractions;
using System.Text.Json;
using Telririo.Tools.sX.Comparer.Report.Configuration.Api;
using Telririo.Tools.sX.Comparer.Report.Configuration.Model.Json;

namespace Telririo.Tools.sX.Comparer.Report.Configuration
{
    public class ConfigurationProvider : IConfigurationProvider
    {
        private readonly IConfigurationPathProvider _configurationPathProvider;
        private readonly IJsonConfigurationConverter _jsonConfigurationConverter;
        private readonly IFileSystem _fileSystem;
        /// <summary>
        /// Null until the first load succeeds.
        /// </summary>
        private IConfiguration _configuration;

        public ConfigurationProvider(
            IJsonConfigurationConverter jsonConfigurationConverter,
            IConfigurationPathProvider configurationPathProvider,
            IFileSystem fileSystem)
        {
            _jsonConfigurationConverter = jsonConfigurationConverter;
            _configurationPathProvider = configurationPathProvider;
            _fileSystem = fileSystem;
        }

        public IConfiguration GetConfiguration()
        {
            // If an earlier load threw, nothing was stored, so this call reads and converts the
            // file again.
            if(_configuration != null)
            {
                return _configuration;
            }

            var content = _fileSystem.File.ReadAllText(_configurationPathProvider.GetConfigurationPath());
            // Without Skip, System.Text.Json throws on comments in the file. Property name
            // matching stays case-sensitive, so JSON keys must match the struct property names
            // exactly.
            var options = new JsonSerializerOptions
                              {
                                  ReadCommentHandling = JsonCommentHandling.Skip,
                              };
            var configuration = JsonSerializer.Deserialize<Model.Json.Configuration>(content, options);
            return _configuration = _jsonConfigurationConverter.Convert(configuration);
        }
    }
}
