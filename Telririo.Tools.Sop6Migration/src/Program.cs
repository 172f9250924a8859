/*
 * Starts the migration tool. Logging is configured from the executable's config file, and the
 * /source:, /targetversion:, /targetfolder: and /forceUI switches fill a Sop6MigrationViewModel.
 * With no arguments, or with /forceUI, a DevExpress-skinned form is shown. In forced mode, an
 * optional named pipe and the source folder are handed to the form through ExternalCallSettings.
 * Any other argument list runs the migration straight from the view model without a window.
 * Logging is shut down when either path returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.UserSkins;
using Telririo.Common.Logging;
using DevExpress.LookAndFeel;

namespace Telririo.Tools.Sop6Migration
{
    public static class Program
    {
        /// <summary>
        /// Milliseconds to wait for the pipe connection.
        /// </summary>
        private const int PIPE_TIME_OUT = 1000;

        [STAThread]
        public static void Main(string[] args)
        {
            var path = Application.StartupPath;
            if (path != null)
            {
                path = System.IO.Path.Combine(path, "Telririo.Tools.Sop6Migration.exe.config");
                LogService.Configure(new FileInfo(path));
            }
            
            Sop6MigrationViewModel viewModel = new Sop6MigrationViewModel();

            #region Read CommandLine Parameters
            //source: files name - path
            string commandSource = GetValueForCommandlineSwitch("/source:", args);
            // Stays empty unless /source: names a directory; it is only passed on in forced UI
            // mode.
            string sourceFolder = string.Empty;
            if (string.IsNullOrEmpty(commandSource) == false)
            {
                if (File.Exists(commandSource))
                {
                    viewModel.InputFilePathes.Add(commandSource);
                }
                else if (Directory.Exists(commandSource))
                {
                    // Only top-level files of the folder are added.
                    var files = Directory.GetFiles(commandSource);
                    viewModel.InputFilePathes.AddRange(files);
                    sourceFolder = commandSource;
                }
                else
                {
                    // A value that is neither an existing file nor a folder is treated as a comma
                    // list, for example "a.soa,b.soa" gives two paths that are not checked for
                    // existence.
                    var inputFiles = commandSource.Split(',');
                    viewModel.InputFilePathes.AddRange(inputFiles);
                }
            }

            //targetVersion
            string commandTargetVersion = GetValueForCommandlineSwitch("/targetversion:", args);
            if (string.IsNullOrEmpty(commandTargetVersion) == false)
            {
                Sop6MigrationViewModel.OfficeVersion vTarget = Sop6MigrationViewModel.OfficeVersion.V8; // just initial

                // Parsing ignores case, so "v8" selects V8; on failure the view model's version
                // stays as it was.
                if (Enum.TryParse(commandTargetVersion, true, out vTarget))
                    viewModel.TargetVersion = vTarget;
            }

            //target: output folder
            string commandTarget = GetValueForCommandlineSwitch("/targetfolder:", args);
            if (string.IsNullOrEmpty(commandTarget) == false)
            {
                if (Directory.Exists(commandTarget) == false)
                    Directory.CreateDirectory(commandTarget);

                // Set only if the folder exists once creation has been attempted.
                if (Directory.Exists(commandTarget))
                    viewModel.TargetFolder = commandTarget;
            }

            //forceUI -> show the UI even when parameters are given
            bool forceUi = CheckCommandlineForSwitch("/forceUI", args);
            #endregion

            // Any arguments without /forceUI take the headless branch, even if none of the
            // switches were recognised.
            if ((args.Length == 0) | forceUi)
            {
                /* 
                 * forceUI will only be combined with other parameters
                 * parameters on their own are used with a Forms.Dialog
                 * forceUI + source/target => adds the source and/or the target to a Form
                 */

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                SkinManager.EnableFormSkins();
                BonusSkins.Register();
                // Skins are registered before the form is created so that it is drawn with them.
                UserLookAndFeel.Default.SetSkinStyle("DevExpress Style");

                var dialog = new Sop6MigrationToolForm(viewModel);
                NamedPipeClientStream pipe = null;
                //if migration is called by an external application - it will be called in forced mode
                //and second there is a pipe name provided
                try
                {
                    if (forceUi)
                    {
                        // May be null when no pipe name is given or the connection fails; the form
                        // still receives the settings.
                        pipe = ParseCommunicationPipe(args);
                        ExternalCallSettings settings = new ExternalCallSettings();
                        settings.SourceFolder = sourceFolder;
                        settings.Pipeline = pipe;
                        dialog.InitDialogOnForceUi(settings);
                    }

                    // Blocks until the form closes; only then is the pipe disposed.
                    Application.Run(dialog);
                }
                finally
                {
                    pipe?.Dispose();
                }
            }
            else
            {
                //execute the migration run
                viewModel.PrepareInputFilePathesForRun();
                viewModel.RunMigration();
            }

            LogService.Shutdown();
        }

        /// <summary>
        /// Connects to the local machine (".") in write-only mode and returns null if there is no
        /// /pipeName: switch or the connection times out or fails.
        /// </summary>
        private static NamedPipeClientStream ParseCommunicationPipe(string[] args)
        {
            var pipeName = GetValueForCommandlineSwitch("/pipeName:", args);

            if (pipeName == null)
                return null;

            try
            {
                var pipeClient = new NamedPipeClientStream(
                    ".",
                    pipeName,
                    PipeDirection.Out, PipeOptions.Asynchronous);

                pipeClient.Connect(PIPE_TIME_OUT);
                return pipeClient;
            }
            catch (Exception)//swallow every Exception - because in this point,
                             // we can't do anything, if the calling application isn't available
                             // the migration continues not afect in the result (only in the log a message would be set)
            {
                return null;
            }
        }

        private static string GetValueForCommandlineSwitch(string cmdlineSwitch, string[] args)
        {
            // Matches the first argument that starts with the switch, case-sensitively. Example:
            // "/source: C:\in " yields "C:\in" after the switch text is removed and spaces are
            // trimmed.
            var parameter = args.FirstOrDefault(arg => arg.StartsWith(cmdlineSwitch));
            if (parameter != null)
                return parameter.Replace(cmdlineSwitch, string.Empty).Trim(' ');
            return null;
        }

        private static bool CheckCommandlineForSwitch(string cmdlineSwitch, string[] args)
        {
            // Needs an exact, case-sensitive match, so "/forceui" does not count.
            var parameter = args.FirstOrDefault(arg => arg.Equals(cmdlineSwitch.Trim(' ')));
            if (parameter != null)
                return true;
            return false;
        }
    }
}
