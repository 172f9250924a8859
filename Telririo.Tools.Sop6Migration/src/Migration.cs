/*
 * Drives a file-format migration from start to end. RunTheMigration checks the two command-line
 * paths and hands them to DoMigration or DoDownMigration. Both methods first set up shared static
 * state in order: an admin user logged in as CurrentUser, a file-backed workspace stored in
 * Session, and the component lexicon. Each input file is then migrated by a FileMigratorWrapper,
 * which relies on that state. Teardown in a finally block disposes the workspace and clears the
 * user, so a run always ends without a live workspace once setup has completed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using com.telririo.datamodel.ger;
using com.telririo.datamodel.ger.lexikon;
using Telririo.Common.User;
using Telririo.Office.Base.Options;
using Telririo.Office.Base.Profile;
using Telririo.Office.Base.UserManagement;
using Telririo.Office.Base.UserManagement.Contracts;
using Telririo.Office.Data.BasePersistence.Contracts;
using Telririo.Office.Data.Persistence;
using Telririo.Office.Logic.Converter.Migration;
using Telririo.Office.Migration.Logging;
using Telririo.Office.Services;
using Telririo.Office.Workspace.Intf;
using Telririo.Office.Workspace.Logic;
using Telririo.Common.Logging;

namespace Telririo.Tools.Sop6Migration
{
    /// <summary>
    /// All instances share the same workspace and admin user through static properties, so these
    /// hold whatever the last setup or teardown left.
    /// </summary>
    public class Migration
    {
        private readonly IMigrationLogService _logService;

        /// <summary>
        /// Set by InitWorkspace and set back to null by TeardownWorkspace.
        /// </summary>
        protected static IScalaWorkspace ScalaWorkspace { get; private set; }

        protected static IOfficeUser AdminUser { get; private set; }

        public IMigrationLogService LogService => _logService;

        /// <summary>
        /// For example, it resolves to the user's temp folder plus "MigrationWorkspace"; the
        /// workspace persists its data there.
        /// </summary>
        public static string TempPath => Path.Combine(Path.GetTempPath(), "MigrationWorkspace");

        public Migration()
        {
            var logService = new Telririo.Common.Logging.LogService("FileMigration");
            _logService = new MigrationLogService(logService);
        }


        /// <summary>
        /// Takes args[0] as the input and args[1] as the output; a missing or invalid value logs an
        /// error and ends the run without migrating.
        /// </summary>
        public void RunTheMigration(string[] args)
        {
            _logService.Information("MigrationLogEntry_FileMigrationTool_Intro");
            _logService.Information("MigrationLogEntry_FileMigrationTool_Usage");
            _logService.Information("MigrationLogEntry_FileMigrationTool_InputOutputInfo");

            string input = ParseInputParam(args, _logService);
            if (input == null) return;

            string output = ParseOutputParam(args, _logService);
            if (output == null) return;

            // Renames the output only when neither path is an existing directory and both paths
            // are the same.
            output = VerifyInputOutput(input, output);

            _logService.Information("MigrationLogEntry_FileMigrationTool_Input", false, true, input);
            _logService.Information("MigrationLogEntry_FileMigrationTool_Output", false, true, output);

            var migrationSettings = new MigrationSettings();
            migrationSettings.Input = input;
            migrationSettings.Output = output;

            // This entry point always targets the current model version.
            DoMigration(migrationSettings, ScalaModelVersion.CurrentVersion);
        }


        /// <summary>
        /// performs the migration with the given parameters/setup to convert the current file formats into a specified target version
        /// </summary>
        /// <param name="settings">Settings containing the input and the output path</param>
        /// <param name="targetVersion">The target version.</param>
        public void DoMigration(MigrationSettings settings, ScalaModelVersion targetVersion)
        {
            _logService.Information("DoMigration: InitWorkspaceAndKomponentenLexikon");
            InitWorkspaceAndKomponentenLexikon();

            _logService.Information("DoMigration Start: Get Files");
            try
            {
                // The file list is built once before the loop; an empty list migrates nothing, but
                // the finally block still tears the workspace down.
                foreach (FileInfo inputFile in GetFiles(settings))
                {
                    // Runs before the migrator is built, so the migrator reads the repaired .soa
                    // content; the input file itself is overwritten.
                    RepairFileIfNecessary(inputFile);

                    // The output path is wrapped as a FileInfo even when it names a folder.
                    var migrator = new FileMigratorWrapper(inputFile, new FileInfo(settings.Output), CurrentUser.Properties);

                    _logService.Information($"DoMigration: perform migration for file {inputFile.FullName}");

                    migrator.PerformMigration(targetVersion);
                }
            }
            finally
            {
                // Runs even when no files were found or a file failed, because the workspace was
                // created regardless.
                Teardown();
            }
            // Only reached when no file threw.
            _logService.Information("DoMigration: finished");
        }

        private void RepairFileIfNecessary(FileInfo file)
        {
            CorruptedFile
                .Open(file)
                .FixContent();
        }

        /// <summary>
        /// Same sequence as DoMigration, but input files are not repaired, progress is not logged
        /// and the migrator is run downwards.
        /// </summary>
        public void DoDownMigration(MigrationSettings settings, ScalaModelVersion targetVersion)
        {
            InitWorkspaceAndKomponentenLexikon();

            try
            {
                foreach (FileInfo inputFile in GetFiles(settings))
                {
                    var migrator = new FileMigratorWrapper(inputFile, new FileInfo(settings.Output), CurrentUser.Properties);

                    migrator.PerformDownMigration(targetVersion);
                }
            }
            finally
            {
                Teardown();
            }
        }

        /// <summary>
        /// A directory yields only its top-level files, with no subfolders; a path that is neither
        /// a file nor a directory yields an empty list.
        /// </summary>
        private static List<FileInfo> GetFiles(MigrationSettings settings)
        {
            var fileInfos = new List<FileInfo>();
            if (Directory.Exists(settings.Input))
            {
                var dirInfo = new DirectoryInfo(settings.Input);
                fileInfos = new List<FileInfo>(dirInfo.GetFiles());
            }
            else if (File.Exists(settings.Input))
            {
                var inputFile = new FileInfo(settings.Input);
                fileInfos.Add(inputFile);
            }

            return fileInfos;
        }

        /// <summary>
        /// Directory paths are returned unchanged; only two file paths are compared.
        /// </summary>
        private static string VerifyInputOutput(string input, string output)
        {
            if (Directory.Exists(input) == false && Directory.Exists(output) == false)
            {
                output = VerifyNames(new FileInfo(input), new FileInfo(output));
            }
            return output;
        }
        private static string VerifyNames(FileInfo inputFile, FileInfo outputFile)
        {
            string output = outputFile.FullName;

            // The comparison is ordinal and case-sensitive. Example: input and output both
            // "C:\data\plan.soa" become "C:\data\plan_converted.c10".
            if (inputFile.FullName.Equals(outputFile.FullName))
            {
                output = Path.Combine(inputFile.DirectoryName, Path.GetFileNameWithoutExtension(inputFile.Name) + "_converted" + ".c10");
            }

            return output;
        }
        private static string ParseInputParam(string[] args, IMigrationLogService logService)
        {
            string input = null;
            if (args.Length >= 1)
                input = args[0];

            // Null is returned for a missing argument, an empty string, or a path that exists
            // neither as a file nor as a directory.
            if ((string.IsNullOrEmpty(input)) || (File.Exists(input) == false && Directory.Exists(input) == false))
            {
                logService.Error("MigrationLogEntry_FileMigrationTool_InputDirectoryNotFound");
                return null;
            }
            return input;
        }
        private static string ParseOutputParam(string[] args, IMigrationLogService logService)
        {
            string output = null;
            // Needs at least two arguments; a single argument leaves the output null.
            if (args.Length > 1)
                output = args[1];

            if (string.IsNullOrEmpty(output))
            {
                logService.Error("MigrationLogEntry_FileMigrationTool_OutputNotProvided");
                return null;
            }

            // A path ending in ".sop6", in any case, is kept as a file target without any check.
            // Any other path that is not an existing directory is created as a folder, for example
            // "C:\out". If that fails, the error is logged and null is returned.
            if (Directory.Exists(output) == false && output.ToLower().EndsWith(".sop6") == false)
            {
                try
                {
                    logService.Warning("MigrationLogEntry_FileMigrationTool_OutputDirectoryWillBeCreated");
                    Directory.CreateDirectory(output);
                    return output;
                }
                catch (Exception exception)
                {
                    logService.Error("Can't create output directory", exception);
                }
                return null;
            }

            return output;
        }

        /// <summary>
        /// The order matters: the user must exist before the workspace is built, and the lexicon is
        /// loaded last.
        /// </summary>
        protected void InitWorkspaceAndKomponentenLexikon()
        {
            _logService.Information("InitWorkspaceAndKomponentenLexikon: create admin user");
            CreateAdminUser();

            _logService.Information("InitWorkspaceAndKomponentenLexikon: init workspace");
            InitWorkspace();

            _logService.Information("InitWorkspaceAndKomponentenLexikon: init component lexicon");
            string componentsLexicon = AppDomain.CurrentDomain.BaseDirectory + @"\KompLexikon.cfg";
            // Clearing attributes such as read-only before Init lets the lexicon file be used even
            // if it was shipped write-protected.
            File.SetAttributes(componentsLexicon, FileAttributes.Normal);
            KomponentenLexikon.Init(componentsLexicon);

            _logService.Information("InitWorkspaceAndKomponentenLexikon: finished");
        }

        /// <summary>
        /// Stores the same user as AdminUser, logs it in through UserManagement and publishes it as
        /// CurrentUser.Properties, which each FileMigratorWrapper receives.
        /// </summary>
        private void CreateAdminUser()
        {
            _logService.Information("CreateAdminUser Step 1");
            var user = new OfficeUser(CreateUserData());
            AdminUser = user;

            _logService.Information("CreateAdminUser Step 2");
            UserManagement.GetUserManagement().Login(user);

            _logService.Information("CreateAdminUser Step 3");
            CurrentUser.Properties = user;

            _logService.Information("CreateAdminUser Step 4");
            var officeOptions = OfficeOptions.Instance;

            _logService.Information("CreateAdminUser: finished");
        }

        private static UserData CreateUserData()
        {
            var userData = new UserData
            {
                Name = "Admin"
            };
            // Name and UserName are both "Admin".
            userData.UserName = userData.Name;
            return userData;
        }

        private static void InitWorkspace()
        {
            // Clears any leftover session workspace before a new one is configured.
            Session.TeardownWorkspace();
            // The AllLocal profile is chosen before the persistence path is set on the same
            // configuration instance.
            Configuration.Instance(OfficeWebProfile.AllLocal);

            Configuration.Instance().FilePersistenceDataPath = TempPath;
            // The workspace is backed by file persistence in TempPath.
            IScalaWorkspace workspace = ScalaFactory.CreateWorkspace(Factory.CreateFilePersistenceLayer(TempPath));
            // set the user to "Admin"
            ((IWorkspaceAdministration)workspace).AdminUser = new AdminUserInfo("Admin");
            ScalaWorkspace = workspace;

            // The workspace is stored both here and in ScalaWorkspace; TeardownWorkspace clears
            // both.
            Session.Workspace = workspace;
        }

        /// <summary>
        /// Disposes the workspace and clears AdminUser; CurrentUser.Properties stays set.
        /// </summary>
        protected static void Teardown()
        {
            TeardownWorkspace();
            AdminUser = null;
        }

        private static void TeardownWorkspace()
        {
            // Elements are disposed before the workspace itself, then the reference and the
            // session are cleared.
            ScalaWorkspace.disposeAllElements();
            ScalaWorkspace.Dispose();
            ScalaWorkspace = null;

            Session.TeardownWorkspace();
        }

        /// <summary>
        /// Used as the workspace's admin identity; UserName and Name always hold the same value.
        /// </summary>
        private class AdminUserInfo : IUserInfo, IUserLoginInfo
        {
            public AdminUserInfo(string userName = "Admin")
            {
                UserName = userName;

                Name = userName;
            }
            public string UserName { get; }

            public string Name { get; }
        }

    }
}
