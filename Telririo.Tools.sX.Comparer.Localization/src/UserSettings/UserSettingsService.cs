/*
 * Stores the user's language and role as JSON in a single settings file, by default under the
 * local application data folder. Each save reloads the file, changes one property and writes the
 * whole object back, so saving the language keeps the stored role, and saving the role keeps the
 * language. A missing file, or a file holding JSON null, loads as settings with both values null.
 */
using System;
using System.IO;
using System.Text.Json;

namespace Telririo.Tools.sX.Comparer.UserSettings.Service
{
    public class UserSettings
    {
        public string Language { get; set; }
        public string UserRole { get; set; }
    }

    public interface IUserSettingsService
    {
        UserSettings Load();
        void SaveSelectedLanguage(string language);
        void SaveUserRole(string userRole);
    }

    /// <summary>
    /// Keeps the user's settings in a JSON file; empty settings while the file does not exist.
    /// </summary>
    public class UserSettingsService : IUserSettingsService
    {
        private readonly string _settingsPath;

        public UserSettingsService()
            : this(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Telririo", "sXComparer", "usersettings.json"))
        {
        }

        public UserSettingsService(string settingsPath)
        {
            _settingsPath = settingsPath;
        }

        public UserSettings Load()
        {
            if (!File.Exists(_settingsPath))
            {
                return new UserSettings();
            }

            // Malformed JSON makes Deserialize throw, and that exception reaches the caller of
            // Load and of both save methods.
            return JsonSerializer.Deserialize<UserSettings>(File.ReadAllText(_settingsPath)) ?? new UserSettings();
        }

        public void SaveSelectedLanguage(string language)
        {
            var settings = Load();
            settings.Language = language;
            Save(settings);
        }

        public void SaveUserRole(string userRole)
        {
            var settings = Load();
            settings.UserRole = userRole;
            Save(settings);
        }

        private void Save(UserSettings settings)
        {
            // The folder is created on the first save; CreateDirectory does nothing when it
            // already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(_settingsPath));
            File.WriteAllText(_settingsPath, JsonSerializer.Serialize(settings));
        }
    }
}
