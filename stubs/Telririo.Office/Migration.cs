// Stand-in for the office application's migration engine (Telririo.Office.Migration, Telririo.Office.Logic.Converter.*,
// com.telririo.datamodel.ger.lexikon): it reads a project file's model version and writes the migrated archive, the
// input's content with the target model version in its sop.config.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using com.telririo.datamodel.ger;
using Ionic.Zip;
using Telririo.Common.ExceptionHandling;
using Telririo.Common.Logging;
using Telririo.Common.User;
using Telririo.Framework.Files;
using Telririo.Office.Logic.Converter.Sop6;
using Telririo.Shared.Files.Types.SopFiles;

namespace Telririo.Office.Migration.Logging
{
    public interface IMigrationLogService
    {
        int ErrorCount { get; }
        void Information(string message);
        void Information(string key, bool isHeader, bool isIndented, params object[] arguments);
        void Warning(string message);
        void Error(string message);
        void Error(string message, Exception exception);
    }

    /// <summary>
    /// Writes the migration's log and counts its errors.
    /// </summary>
    public class MigrationLogService : IMigrationLogService
    {
        private readonly ILogService _logService;

        public MigrationLogService(ILogService logService)
        {
            _logService = logService;
        }

        public int ErrorCount { get; private set; }

        public void Information(string message) => _logService.Info(message);

        public void Information(string key, bool isHeader, bool isIndented, params object[] arguments) =>
            _logService.Info(key + ": " + string.Join(", ", arguments));

        public void Warning(string message) => _logService.Warn(message);

        public void Error(string message)
        {
            ErrorCount++;
            _logService.Error(message);
        }

        public void Error(string message, Exception exception)
        {
            ErrorCount++;
            _logService.Error(message, exception);
        }
    }
}

namespace Telririo.Office.Migration
{
    public static class OfficeNameProvider
    {
        private static readonly Dictionary<int, string> OfficeVersions = new Dictionary<int, string> { { 14, "8.4" }, { 12, "8.3" }, { 11, "8.0" } };

        public static string GetOfficeNameWithVersionFor(ScalaModelVersion modelVersion)
        {
            return "Telririo Office " + OfficeVersions[(int)modelVersion];
        }
    }
}

namespace Telririo.Office.Logic.Converter.Sop6
{
    /// <summary>
    /// An office project archive (.sop, .sop6, .soa): its table of content and its sop.config.
    /// </summary>
    public sealed class Sop6File : IDisposable
    {
        private const string SOP_CONFIG = "sop.config";
        private readonly ZipFile _zip;
        private readonly SopConfig _config;

        private Sop6File(ZipFile zip, SopConfig config)
        {
            _zip = zip;
            _config = config;
        }

        public static Sop6File Read(FileInfo file)
        {
            var inMemoryFile = new InMemoryFile(file);
            new SopMetaFile(inMemoryFile).Read();
            var zip = ZipFile.Read(new MemoryStream(inMemoryFile.Data));
            var configEntry = zip.Entries.FirstOrDefault(entry => entry.FileName.EndsWith(SOP_CONFIG));
            if (configEntry == null)
            {
                zip.Dispose();
                throw new TelririoException("Invalid sop file: " + SOP_CONFIG + " is missing.");
            }

            var config = new MemoryStream();
            configEntry.Extract(config);
            return new Sop6File(zip, SopConfig.Read(config));
        }

        public int ModelVersion => _config.GetModelVersion();

        /// <summary>
        /// Writes the archive with the given model version in its sop.config; the other entries are
        /// copied as they are.
        /// </summary>
        public void Save(FileInfo output, int modelVersion, string userName)
        {
            var configEntry = _zip.Entries.First(entry => entry.FileName.EndsWith(SOP_CONFIG));
            _zip.UpdateEntry(configEntry.FileName, new SopConfig(modelVersion, userName, _config.LeftHandDriving).Save());
            _zip.Save(output.FullName);
        }

        public void Dispose() => _zip.Dispose();
    }
}

namespace Telririo.Office.Logic.Converter.Migration
{
    public class FileMigratorWrapper
    {
        private readonly FileInfo _input;
        private readonly FileInfo _output;
        private readonly IUserLoginInfo _user;

        public FileMigratorWrapper(FileInfo input, FileInfo output, IUserLoginInfo user)
        {
            _input = input;
            _output = output;
            _user = user;
        }

        /// <summary>
        /// Migrates up to the target version; a file newer than the target is refused.
        /// </summary>
        public void PerformMigration(ScalaModelVersion targetVersion) => Migrate(targetVersion, up: true);

        /// <summary>
        /// Migrates down to the target version; a file older than the target is refused.
        /// </summary>
        public void PerformDownMigration(ScalaModelVersion targetVersion) => Migrate(targetVersion, up: false);

        private void Migrate(ScalaModelVersion targetVersion, bool up)
        {
            using (var file = Sop6File.Read(_input))
            {
                var target = (int)targetVersion;
                if (up ? file.ModelVersion > target : file.ModelVersion < target)
                {
                    throw new TelririoException($"{_input.Name} has model version {file.ModelVersion} and can not be migrated {(up ? "up" : "down")} to {target}.");
                }

                file.Save(_output, target, _user.UserName);
            }
        }
    }
}

namespace com.telririo.datamodel.ger.lexikon
{
    /// <summary>
    /// The component lexicon: one "component=description" line per component; lines starting
    /// with # are comments.
    /// </summary>
    public static class KomponentenLexikon
    {
        public static IReadOnlyDictionary<string, string> Components { get; private set; } = new Dictionary<string, string>();

        public static void Init(string path)
        {
            Components = File.ReadAllLines(path)
                .Where(line => line.Contains("=") && !line.TrimStart().StartsWith("#"))
                .Select(line => line.Split(new[] { '=' }, 2))
                .ToDictionary(parts => parts[0].Trim(), parts => parts[1].Trim());
        }
    }
}
