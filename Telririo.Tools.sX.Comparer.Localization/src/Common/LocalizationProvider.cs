/*
 * Looks up display strings by key in a JSON object of string pairs read from a configured path.
 * The file is loaded on the first lookup and kept for the instance's lifetime.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Text.Json;
using Telririo.Tools.sX.Comparer.Localization.Api.Common;

namespace Telririo.Tools.sX.Comparer.Localization.Common
{
    public class LocalizationProvider : ILocalizationProvider
    {
        private readonly ILocalizationPathProvider _localizationPathProvider;
        private readonly IFileSystem _fileSystem;
        private Dictionary<string, string> _localization;

        public LocalizationProvider(ILocalizationPathProvider localizationPathProvider, IFileSystem fileSystem)
        {
            _localizationPathProvider = localizationPathProvider;
            _fileSystem = fileSystem;
        }

        public string GetLocalization(string key)
        {
            if (_localization == null)
                _localization = LoadLocalization();

            // A missing key returns the key prefixed with "@"; for example, "Title" gives
            // "@Title".
            return _localization.TryGetValue(key, out var result) ? result : "@" + key;
        }

        private Dictionary<string, string> LoadLocalization()
        {
            // If reading or parsing throws, the field stays null and the next lookup tries again.
            // A JSON null becomes an empty dictionary.
            var json = _fileSystem.File.ReadAllText(_localizationPathProvider.GetConfigurationLocalizationPath());
            var deserializedObject = JsonSerializer.Deserialize<Dictionary<string, string>>(json);
            return deserializedObject ?? new Dictionary<string, string>();
        }
    }
}
