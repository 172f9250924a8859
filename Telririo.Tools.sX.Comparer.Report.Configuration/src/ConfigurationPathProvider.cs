/*
 * Finds the paths of the JSON configuration files in the "conf" folder under the application
 * folder. One path is the main configuration.json. The other is a localization file that is chosen
 * by the application's culture and falls back to a culture-neutral file. Both public methods
 * resolve and check the folder through GetConfigurationFolder, then check their own file. A
 * missing folder or file is logged as an error and raises InvalidDataException. All path and
 * existence checks go through the injected IFileSystem, and nothing is cached, so every call
 * checks the disk again.
 */
using System.IO;
using System.IO.Abstractions;
using Telririo.Tools.sX.Comparer.Localization.Api.Application;
using Telririo.Tools.sX.Comparer.Localization.Api.Application.Cultures;
using Telririo.Tools.sX.Comparer.Localization.Api.Common;
using Telririo.Tools.sX.Comparer.Report.Configuration.Api;
using Telririo.Tools.sX.Comparer.Extensions;
using Telririo.Common.Logging;

namespace Telririo.Tools.sX.Comparer.Report.Configuration
{
    public class ConfigurationPathProvider : IConfigurationPathProvider, ILocalizationPathProvider
    {
        private readonly IFileSystem _fileSystem;
        private readonly IApplicationCultureResolver _applicationCultureResolver;
        private readonly ILogService _logService;
        private readonly IApplicationFolderProvider _applicationFolderProvider;

        public ConfigurationPathProvider(
            IApplicationFolderProvider applicationFolderProvider,
            IFileSystem fileSystem,
            IApplicationCultureResolver applicationCultureResolver,
            ILogService logService)
        {
            _fileSystem = fileSystem;
            _applicationCultureResolver = applicationCultureResolver;
            _logService = logService;
            _applicationFolderProvider = applicationFolderProvider;
        }

        /// <summary>
        /// Returns &lt;application folder&gt;/conf/configuration.json, and throws
        /// InvalidDataException if the folder or the file does not exist.
        /// </summary>
        public string GetConfigurationPath()
        {
            var configurationFolder = GetConfigurationFolder();
            var configurationPath = _fileSystem.Path.Combine(configurationFolder, "configuration.json");
            if(!_fileSystem.File.Exists(configurationPath))
            {
                _logService.Error($"File '{configurationPath}' does not exist");
                throw new InvalidDataException("Configuration is missing");
            }

            return configurationPath;
        }

        /// <summary>
        /// Shared first step of both public methods: it logs the resolved folder at Info level,
        /// then throws if the folder is absent, so callers never build file paths on a missing
        /// directory.
        /// </summary>
        private string GetConfigurationFolder()
        {
            var applicationFolder = _applicationFolderProvider.Get();
            var configurationFolder = _fileSystem.Path.Combine(applicationFolder, "conf");
            _logService.Info($"Configuration folder => '{configurationFolder}'");
            if (!_fileSystem.Directory.Exists(configurationFolder))
            {
                _logService.Error($"Directory '{configurationFolder}' does not exist");
                throw new InvalidDataException("Configuration is missing");
            }

            return configurationFolder;
        }

        public string GetConfigurationLocalizationPath()
        {
            var configurationFolder = GetConfigurationFolder();

            // For a language name L, the first candidate is configuration_localization_L.json in
            // the conf folder.
            var language = _applicationCultureResolver.ResolveAppCulture().ToLanguageName();
            var configurationLocalizationPath = _fileSystem.Path.Combine(configurationFolder, $"configuration_localization_{language}.json");
            if(_fileSystem.File.Exists(configurationLocalizationPath))
            {
                return configurationLocalizationPath;
            }

            // Fallback to the culture-neutral file: a missing culture-specific file is not logged,
            // and the call throws only when this file is missing too.
            configurationLocalizationPath = _fileSystem.Path.Combine(configurationFolder, "configuration_localization.json");
            if(!_fileSystem.File.Exists(configurationLocalizationPath))
            {
                _logService.Error($"File '{configurationLocalizationPath}' does not exist");
                throw new InvalidDataException("Localization of configuration is missing");
            }

            return configurationLocalizationPath;
        }
    }
}
