/*
 * Finds which cultures have a satellite resource assembly on disk. For a probe folder and an
 * assembly name, it takes the supported cultures and keeps those whose subfolder, named by the
 * culture's language name, contains the assembly name with ".resources.dll" appended. All file
 * access goes through IFileSystem, so the checks run against whatever file system implementation
 * is injected.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using Telririo.Common.Logging;
using Telririo.Tools.sX.Comparer.Extensions;
using Telririo.Tools.sX.Comparer.Localization.Api.Cultures;
using Telririo.Tools.sX.Comparer.Localization.Api.Common;

namespace Telririo.Tools.sX.Comparer.Localization.Common
{
    public class AvailableCulturesProvider : IAvailableCulturesProvider
    {
        private readonly ILogService _logService;
        private readonly IFileSystem _fileSystem;
        private readonly ISupportedCulturesProvider _supportedCulturesProvider;

        public AvailableCulturesProvider(ISupportedCulturesProvider supportedCulturesProvider, IFileSystem fileSystem, ILogService logService)
        {
            _logService = logService;
            _fileSystem = fileSystem;
            _supportedCulturesProvider = supportedCulturesProvider;
        }

        public IEnumerable<CultureInfo> GetAvailableCultures(string probeFolder, string assemblyName)
        {
            // A missing probe folder yields an empty sequence and an error log rather than an
            // exception.
            if (!_fileSystem.Directory.Exists(probeFolder))
            {
                _logService.Error($"Folder {probeFolder} does not exist");
                return Enumerable.Empty<CultureInfo>();
            }

            var cultures = _supportedCulturesProvider.Get();
            var satelliteAssemblyName = ConvertToSatelliteAssemblyName(assemblyName);
            // The filter is lazy: no file is checked until the caller enumerates. Each enumeration
            // repeats the checks and the "Found" log lines.
            return cultures.Where(cultureInfo =>
            {
                var cultureDirectory = _fileSystem.Path.Combine(probeFolder, cultureInfo.ToLanguageName());
                var exists = SatelliteAssemblyExists(cultureDirectory, satelliteAssemblyName);
                if (exists)
                {
                    _logService.Info($"Found available culture => '{cultureInfo.ToLanguageName()}'");
                }

                return exists;
            });
        }

        /// <summary>
        /// For example, "App.exe" and "App" both become "App.resources.dll".
        /// </summary>
        private static string ConvertToSatelliteAssemblyName(string assemblyName)
        {
            return RemoveExtension(assemblyName) + ".resources.dll";
        }

        private static string RemoveExtension(string assemblyName)
        {
            // Only a trailing ".exe" or ".dll" is cut, by dropping its four characters; any other
            // name passes through unchanged.
            if (assemblyName.EndsWith(".exe") || assemblyName.EndsWith(".dll"))
            {
                return assemblyName.Substring(0, assemblyName.Length - 4);
            }

            return assemblyName;
        }

        public bool SatelliteAssemblyExists(string cultureDirectoryPath, string satelliteAssemblyName)
        {
            var fullFilePath = _fileSystem.Path.Combine(cultureDirectoryPath, satelliteAssemblyName);
            return _fileSystem.File.Exists(fullFilePath);
        }
    }
}
