/*
 * Validates and migrates a user's selected SOP and SOA files to a chosen model version, and
 * reports each file's outcome in CompositeFeedback. CheckPrecondition copies the base class's
 * InputFilePathes into a private working list, checks each entry against the target version, and
 * removes every entry that fails. RunMigration, which the constructor binds to ActionCommand, then
 * migrates only the entries still in that list, so the precondition check must run before it.
 * RunDownMigration works through the same list with the same output naming but calls the
 * down-migration with a version passed in by the caller.
 */
using System.Collections.Generic;
using System.IO;
using com.telririo.datamodel.ger;
using DevExpress.Mvvm;
using Telririo.Common.Logging;
using Telririo.Office.Logic.Converter.Migration;
using Telririo.Office.Migration;
using Telririo.Shared.UI.ViewModel;
using Telririo.Tools.Sop6Migration.Properties;
using Telririo.Tools.Sop6Migration.Validation;

namespace Telririo.Tools.Sop6Migration
{
    public class Sop6MigrationViewModel : ToolsViewModel
    {
        #region Creation
        private const string OK_STR = "[OK]";
        private const string FAILED_STR = "[>> FAILED <<]";

        /// <summary>
        /// The numeric values are used only through the casts and switches in this class; the
        /// aliases share those values, so Current matches the V84 case in GetScalaModelVersion.
        /// </summary>
        public enum OfficeVersion
        {
            V8 = 11,
            V83 = 12,
            V84 = 14,

            // aliases:
            Current = V84,
            Previous = V83,
            PrePrevious = V8,
        }
        #endregion Creation

        #region Members

        #region Public
        public Sop6MigrationViewModel.OfficeVersion TargetVersion
        {
            get;
            set;
        }

        /// <summary>
        /// Output paths of the files that the last RunMigration call migrated with no logged
        /// errors; the list is cleared at the start of each run.
        /// </summary>
        public List<string> MigratedFiles { get; } = new List<string>();

        public SopFileValidation FileValidation
        {
            get;
            private set;
        }

        public bool OverrideFiles { get; set; }

        public string TargetFolder { get; set; }

        #endregion Public

        #region Private
        /// <summary>
        /// File dialog filter built by inserting the ".sop" and ".soa" extensions into a format
        /// string from the resources.
        /// </summary>
        private static readonly string FILTER_SOP6_SOP_SOA = string.Format(Resources.Sop6MigrationViewModel_FileFilter_TelririoSopFiles, ".sop", ".soa");

        /// <summary>
        /// Working copy of the selected paths, shared by the check and the run methods; failed
        /// entries are removed from it and not from InputFilePathes.
        /// </summary>
        private readonly List<string> _inputFilePathesForRun = new List<string>();
        #endregion Private

        #endregion Members

        protected override void CheckPrecondition()
        {
            PrepareInputFilePathesForRun();

            // D3 pads the count to three digits, so seven files show as "007".
            CompositeFeedback.AddInfo($"||== INPUT [Checking {_inputFilePathesForRun.Count:D3} file(s)] ==========================================||");
            CompositeFeedback.AddInfo(string.Empty);

            if (_inputFilePathesForRun.Count == 0)
            {
                CompositeFeedback.AddError(Resources.Sop6MigrationViewModel_RunMigrationError_NoFilesFoundForMigration);
                CompositeFeedback.AddInfo(string.Empty);
                return;
            }

            for (var i = 0; i < _inputFilePathesForRun.Count; i++)
            {
                var file = _inputFilePathesForRun[i];

                if (IsNoOrEmptyFileSelected(file))
                {
                    CompositeFeedback.AddError(
                        Resources.SopConverterViewModel_CheckPrecondition_PleaseSelectAValidFile);
                    // The post-decrement keeps the index on the item that moves into the freed
                    // slot. For example, with [a, b, c], if b fails at i = 1, it is removed, i
                    // drops to 0, and the loop's i++ brings it back to 1, which is now c.
                    _inputFilePathesForRun.RemoveAt(i--);
                }
                else
                {
                    var info = file;
                    var targetVersion =GetScalaModelVersion();
                    // The chosen model version is passed as an int. When validation fails,
                    // ValidationResultList holds the messages that are echoed, indented, below the
                    // failed line.
                    if (!FileValidation.IsFileValid(file, (int)targetVersion))
                    {
                        info += $": {FAILED_STR}";
                        CompositeFeedback.AddError(info);
                        FileValidation.ValidationResultList.ForEach(delegate (string error) { CompositeFeedback.AddError($"    {error}"); });
                        _inputFilePathesForRun.RemoveAt(i--);
                    }
                    else
                    {
                        info += $": {OK_STR}";
                        CompositeFeedback.AddInfo(info);
                    }
                }
                CompositeFeedback.AddInfo(string.Empty);
            }
        }

        /// <summary>
        /// Maps the selected OfficeVersion to the matching ScalaModelVersion. Any value outside the
        /// three named cases, such as an int cast into the enum, throws.
        /// </summary>
        private ScalaModelVersion GetScalaModelVersion()
        {
            switch (TargetVersion)
            {
                case Sop6MigrationViewModel.OfficeVersion.V84:
                    return ScalaModelVersion.CurrentVersion;
                case Sop6MigrationViewModel.OfficeVersion.V83:
                    return ScalaModelVersion.PreviousVersion;
                case Sop6MigrationViewModel.OfficeVersion.V8:
                    return ScalaModelVersion.PrePreviousVersion;
                default:
                    throw new System.Exception("Resources.SopConverterViewModel_GetScalaModelVersion_No_valid_version_selected");
            }
        }

        internal void PrepareInputFilePathesForRun()
        {
            _inputFilePathesForRun.Clear();
            InputFilePathes.ForEach(delegate (string file)
            {
                _inputFilePathesForRun.Add(file);
            });
        }

        /// <summary>
        /// This is true only when the single selected entry is null or empty; an empty entry among
        /// several goes on to file validation.
        /// </summary>
        private bool IsNoOrEmptyFileSelected(string fileName)
        {
            return string.IsNullOrEmpty(fileName) && _inputFilePathesForRun.Count == 1;
        }

        protected override void CheckPostcondition()
        {
        }

        /// <summary>
        /// Unlike RunMigration, this always writes next to the input, because it ignores
        /// TargetFolder. It does not catch exceptions and does not add to MigratedFiles.
        /// </summary>
        private void RunDownMigration(ScalaModelVersion targetVersion)
        {

            foreach (var file in _inputFilePathesForRun)
            {
                var settings = new MigrationSettings();
                settings.Input = file;
                var ext = Path.GetExtension(file);
                // Path.GetExtension returns null only for a null path, so this check skips null
                // entries.
                if (ext != null)
                {
                    settings.Output = settings.Input;
                    if (!OverrideFiles)
                    {
                        // The == comparison is ordinal and case-sensitive, so only an exact ".soa"
                        // keeps the .soa suffix.
                        if (Path.GetExtension(file) == ".soa")
                        {
                            settings.Output = Path.Combine(Path.GetDirectoryName(settings.Output), Path.GetFileNameWithoutExtension(settings.Output) + "_migrated.soa");
                        }
                        else
                        {
                            settings.Output = Path.Combine(Path.GetDirectoryName(settings.Output), Path.GetFileNameWithoutExtension(settings.Output) + "_migrated.sop6");
                        }
                    }
                    var migration = new Migration();
                    migration.DoDownMigration(settings, targetVersion);

                    // A migration counts as successful when its log service recorded no errors.
                    if (migration.LogService.ErrorCount == 0)
                        {
                            CompositeFeedback.AddInfo($"'{file}'-> '{settings.Output}': {OK_STR}");
                        }
                    else
                        {
                            CompositeFeedback.AddError($"'{file}': {FAILED_STR}");
                        }
                        CompositeFeedback.AddInfo(string.Empty);
                    
                }
            }
        }

        internal void RunMigration()
        {
            CompositeFeedback.AddInfo($"||== RESULT [Processing {_inputFilePathesForRun.Count:D3} file(s)] ========================================||");
            CompositeFeedback.AddInfo(string.Empty);

            MigratedFiles.Clear();
            if (_inputFilePathesForRun.Count == 0)
            {
                CompositeFeedback.AddError(Resources.Sop6MigrationViewModel_RunMigrationError_NoFilesFoundForMigration);
                return;
            }

            foreach (var file in _inputFilePathesForRun)
            {
                var settings = new MigrationSettings();
                settings.Input = file;
                var ext = Path.GetExtension(file);
                if (ext != null)
                {
                    var fileName = Path.GetFileName(file);
                    if (fileName != null)
                    {
                        // When TargetFolder is set, the output keeps the input's file name but
                        // goes into that folder. For example, "C:\x\a.soa" becomes "D:\out\a.soa".
                        // Otherwise it starts as the input path, so with OverrideFiles set and no
                        // TargetFolder the input file itself is the output.
                        if (!string.IsNullOrEmpty(TargetFolder))
                        {
                            settings.Output = Path.Combine(TargetFolder, fileName);
                        }
                        else
                        {
                            settings.Output = settings.Input;
                        }

                        // Only the file name's extension is replaced. For example, "C:\x\plan.sop"
                        // becomes "C:\x\plan_migrated.sop6"; a name without extension gets the suffix
                        // added. Both .sop and .sop6 inputs end up as _migrated.sop6.
                        if (!OverrideFiles)
                        {
                            if (Path.GetExtension(file) == ".soa")
                            {
                                settings.Output = Path.Combine(Path.GetDirectoryName(settings.Output), Path.GetFileNameWithoutExtension(settings.Output) + "_migrated.soa");
                            }
                            else
                            {
                                settings.Output = Path.Combine(Path.GetDirectoryName(settings.Output), Path.GetFileNameWithoutExtension(settings.Output) + "_migrated.sop6");
                            }
                        }

                        var migration = new Migration();
                        // Each file is handled in its own try block, so an exception is reported
                        // for that file and the loop moves on to the next one.
                        try
                        {
                            // The version is looked up again for each file, so it reflects
                            // TargetVersion at the time of the run.
                            migration.DoMigration(settings, GetScalaModelVersion());
                            if (migration.LogService.ErrorCount == 0)
                            {
                                CompositeFeedback.AddInfo($"'{file}'-> '{settings.Output}': {OK_STR}");
                                // Only outputs with a clean log are recorded; files whose logs
                                // have errors or that threw an exception are left out.
                                MigratedFiles.Add(settings.Output);
                            }
                            else
                            {
                                CompositeFeedback.AddError($"'{file}': {FAILED_STR}");
                            }
                        }
                        catch (System.Exception ex)
                        {
                            CompositeFeedback.AddError($"'{file}': {FAILED_STR}");
                            CompositeFeedback.AddError($"    Exception: {ex.Message}");
                        }

                        CompositeFeedback.AddInfo(string.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// The constructor configures the base tool view: it allows folder input and multiple
        /// selection, sets the file filter and the wait-screen reason, creates the validator, and
        /// binds the action command to RunMigration. Its default target is V84.
        /// </summary>
        public Sop6MigrationViewModel()
        {
            EnableFolderInput = true;
            WorkAction = Resources.Sop6MigrationViewModel_WorkActionName_MigrateFileToSop6;
            WaitscreenReason = Shared.Progress.WaitForm.WaitReason.Migrating;
            ToolDescription = Resources.Sop6MigrationViewModel_ToolDescriptionLabel_WillConvertFileOrFolder;
            InputFileExtension = FILTER_SOP6_SOP_SOA;
            InputFilesAllowMultiSelect = true;
            FileValidation = new SopFileValidation();
            ActionCommand = new DelegateCommand(RunMigration);

            TargetVersion = OfficeVersion.V84;
        }
    }
}
