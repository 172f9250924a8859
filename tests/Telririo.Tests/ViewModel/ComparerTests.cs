using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Input;
using Telririo.Tests.Comparison;
using Telririo.Tests.Printing;
using Telririo.Tools.sX.Comparer.Printing.Model;
using Telririo.Tools.sX.Comparer.ReportModel;
using Telririo.Tools.sX.Comparer.UserSettings.Service;
using Telririo.Tools.sX.Comparer.ViewModel;
using Telririo.Tools.sX.Comparer.ViewModel.ActionResult;
using Telririo.Tools.sX.Comparer.ViewModel.Interfaces;
using Telririo.Tools.sX.Comparer.ViewModel.Localization;
using Telririo.Tools.sX.Comparer.Wpf;
using Xunit;

namespace Telririo.Tests.ViewModel
{
    /// <summary>
    /// The comparer through its composition root, with the test in the view's place.
    /// </summary>
    public class ComparerTests : IPrintSettingsProvider, IErrorMessageProvider, IAboutWindowProvider, IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test writes into its own random
        /// folder under the temp path.
        /// </summary>
        private readonly string _folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        /// <summary>
        /// Captured so Dispose can restore it after the language test changes the culture.
        /// </summary>
        private readonly CultureInfo _culture = CultureInfo.CurrentCulture;
        private readonly List<string> _errors = new List<string>();
        private readonly List<ActionResultArgs> _results = new List<ActionResultArgs>();
        private readonly ComparerCompositionRoot _root;
        /// <summary>
        /// Read only when printing, so a test must set it before running the print command; it
        /// stays null until then.
        /// </summary>
        private string _printPath;

        public ComparerTests()
        {
            // Set before the root is constructed, so anything built there that reads the variable
            // already sees the test folder.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", _folder);
            // The test itself is passed three times, standing in for the providers.
            _root = new ComparerCompositionRoot(null, null, null, this, this, this);
            // Every action result is collected, so tests can look for Error or Info results
            // afterwards.
            _root.MainWindowViewModel.OnActionResult += _results.Add;
        }

        public void Dispose()
        {
            _root.Dispose();
            // Both the current culture and the UI culture are set back to the culture captured at
            // construction.
            CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = _culture;
            // The recursive delete also removes the written archives, the opener script, the
            // opened file and any printed report.
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Prints go to the file at _printPath instead of a dialog.
        /// </summary>
        public PrintSettings GetPrintSettings(PrintModel printModel) => PrintSettings.PerformPrintTo(_printPath);
        /// <summary>
        /// Error dialogs become entries in the list, so tests can count them.
        /// </summary>
        public void ShowErrorDialog(string title, string errorMessage) => _errors.Add(errorMessage);
        public ICommand OpenAboutWindowCommand => null;

        private MainWindowViewModel Window => _root.MainWindowViewModel;

        private void CompareFiles(byte[] source, byte[] target)
        {
            ((SxaFileViewModel)Window.SourceViewModel).FilePath = TestArchives.WriteTemp(_folder, "source.sxa", source);
            // The target is cast only after file mode is switched on, because the cast relies on
            // the target view model then being a file view model.
            Window.SxaFile = true;
            ((SxaFileViewModel)Window.TargetViewModel).FilePath = TestArchives.WriteTemp(_folder, "target.sxa", target);
            // Fails here if the inputs did not enable compare, rather than later on an empty
            // report.
            Assert.True(Window.Compare.CanExecute(null));
            // Waiting blocks until the async compare has finished, so the assertions see the
            // finished report.
            Window.Compare.ExecuteAsync(null).Wait();
        }

        private void CompareWithController(string password)
        {
            // The controller serves the target archive and accepts the user "admin" with the
            // password "secret".
            var path = TestArchives.WriteTemp(_folder, "controller.sxa", SxaComparisonTests.TargetSxa());
            // Disposing the server after the compare shuts it down before the next test.
            using (var controller = new ControllerStandIn.ControllerServer(path, SxaComparisonTests.FreePort(), "admin", "secret"))
            {
                ((SxaFileViewModel)Window.SourceViewModel).FilePath = TestArchives.WriteTemp(_folder, "source.sxa", SxaComparisonTests.SourceSxa());
                // Switching to controller mode is what makes the target view model castable to
                // ControllerViewModel.
                Window.Controller = true;
                var target = (ControllerViewModel)Window.TargetViewModel;
                target.ControllerAddress = controller.Address;
                var credentials = (ControllerSimpleViewModel)target.CredentialsViewModel;
                credentials.UserIdentifier = "admin";
                // Only "secret" matches the server; "wrong" drives the error path tested below.
                credentials.Password = password;
                Window.Compare.ExecuteAsync(null).Wait();
            }
        }

        /// <summary>
        /// Returns false for an empty sequence, and true as soon as one category is in any state
        /// other than Unchanged.
        /// </summary>
        private static bool HasChanges(IEnumerable<ICategoryTreeNode> categories) => categories.Any(c => c.State != CompareState.Unchanged);

        [Fact]
        public void TwoSxaFilesAreComparedIntoTheReport()
        {
            CompareFiles(SxaComparisonTests.SourceSxa(), SxaComparisonTests.TargetSxa());

            Assert.Empty(_errors);
            Assert.True(HasChanges(Window.ReportViewModel.HlcBaseCategories));
            Assert.Contains(Window.ReportViewModel.FilesDifferences, f => f.State == CompareState.Changed);
            Assert.NotEmpty(Window.ReportViewModel.Metadata.Categories);
            Assert.NotNull(Window.PrintViewModel.PrintModel);
        }

        [Fact]
        public void SxaIsComparedWithTheControllerAndItsUserIsSaved()
        {
            CompareWithController("secret");

            Assert.Empty(_errors);
            Assert.True(HasChanges(Window.ReportViewModel.HlcBaseCategories));
            // Loading the settings back shows the controller user stored as the role.
            Assert.Equal("admin", new UserSettingsService().Load().UserRole);
        }

        [Fact]
        public void WrongControllerPasswordGivesAnErrorAndNoReport()
        {
            CompareWithController("wrong");

            // Exactly one error dialog is raised for the rejected password.
            Assert.Single(_errors);
            Assert.Contains(_results, r => r.ActionResult == ActionResultType.Error);
            Assert.Empty(Window.ReportViewModel.HlcBaseCategories);
            Assert.Null(Window.PrintViewModel.PrintModel);
        }

        [Fact]
        public void InvalidSourceGivesTheErrorMessageAndClearsReportAndPrint()
        {
            // A successful compare comes first, so there is a report and a print model to be
            // cleared.
            CompareFiles(SxaComparisonTests.SourceSxa(), SxaComparisonTests.TargetSxa());

            ((SxaFileViewModel)Window.SourceViewModel).FilePath = Path.Combine(_folder, "missing.sxa");

            // Only the path changes and no compare is run, yet compare is disabled and the report
            // and print model are cleared.
            Assert.False(Window.CanCompare);
            Assert.Equal(Tools.sX.Comparer.Localization.Resources.Resources.CouldNotLoadSxaFileErrorMessage, Window.ErrorMessage);
            Assert.Empty(Window.ReportViewModel.HlcBaseCategories);
            Assert.Null(Window.PrintViewModel.PrintModel);
        }

        [Fact]
        public void ReportIsPrintedAfterACompare()
        {
            // Before any compare there is nothing to print.
            Assert.False(Window.PrintViewModel.PrintCommand.CanExecute(null));
            CompareFiles(SxaComparisonTests.SourceSxa(), SxaComparisonTests.TargetSxa());
            _printPath = Path.Combine(_folder, "report.docx");

            Window.PrintViewModel.PrintCommand.ExecuteAsync(null).Wait();

            // Validate reads the written document, and its text must contain "Main Street".
            Assert.Contains("Main Street", PrintHandlerTests.Validate(_printPath));
        }

        [Fact]
        public void ReportTreeIsExpandedAndCollapsed()
        {
            CompareFiles(SxaComparisonTests.SourceSxa(), SxaComparisonTests.TargetSxa());
            var report = Window.ReportViewModel;

            report.ExpandAllCommand.ExecuteAsync(null).Wait();
            Assert.All(report.HlcBaseCategories, c => Assert.True(c.IsExpanded));
            Assert.All(report.Metadata.Categories, c => Assert.True(c.Expanded));

            report.CollapseAllCommand.ExecuteAsync(null).Wait();
            Assert.All(report.HlcBaseCategories, c => Assert.False(c.IsExpanded));

            report.ExpandChangedCommand.ExecuteAsync(null).Wait();
            // After ExpandChanged, exactly the nodes whose state is not Unchanged are expanded.
            Assert.All(report.HlcBaseCategories, c => Assert.Equal(c.State != CompareState.Unchanged, c.IsExpanded));
        }

        /// <summary>
        /// Puts an opener on the PATH in place of the desktop's, which records what it is asked to open.
        /// </summary>
        private string FakeOpener()
        {
            var opened = Path.Combine(_folder, "opened.txt");
            var opener = Path.Combine(_folder, "xdg-open");
            // The script appends its first argument as a line to the opened file.
            File.WriteAllText(opener, "#!/bin/sh\necho \"$1\" >> '" + opened + "'\n");
            // chmod marks the script executable so that it can be run from PATH.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("chmod", "+x " + opener) { UseShellExecute = false }).WaitForExit();
            // Prepending the folder makes this xdg-open the first one found on PATH.
            Environment.SetEnvironmentVariable("PATH", _folder + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            return opened;
        }

        private static string ReadOpened(string opened)
        {
            // The opener runs as a separate process, so this polls up to 50 times at 100 ms, about
            // 5 seconds; if the file is still missing, ReadAllText throws.
            for (var i = 0; i < 50 && !File.Exists(opened); i++)
                System.Threading.Thread.Sleep(100);
            return File.ReadAllText(opened);
        }

        [Fact]
        public void UserManualOpensInTheLanguageOrTheDefault()
        {
            var opened = FakeOpener();
            var manual = Window.MainMenuViewModel.UserManualViewModel;

            manual.OpenUserManualCommand.Execute("de");
            Assert.EndsWith("UserManual_de.html", ReadOpened(opened).Trim());
            // Deleting the file makes the next read wait for the second request instead of
            // returning the first line again.
            File.Delete(opened);
            manual.OpenUserManualCommand.Execute("fr");
            // "fr" has no manual of its own, so the English one is opened.
            Assert.EndsWith("UserManual_en.html", ReadOpened(opened).Trim());
            Assert.Empty(_errors);
        }

        [Fact]
        public void AboutWindowShowsReleaseNotesAndOpensTheLicenceInformation()
        {
            var opened = FakeOpener();
            var about = _root.CreateAboutViewModel();

            about.OpenLicenseInfoCommand.Execute(null);

            // The release notes text must begin with "Release notes".
            Assert.StartsWith("Release notes", about.ReleaseNotes);
            Assert.EndsWith("LicenseInformation.txt", ReadOpened(opened).Trim());
        }

        [Fact]
        public void ChosenLanguageIsSavedAndAnnounced()
        {
            Window.MainMenuViewModel.LocalizationViewModel.SetLanguageCommand.Execute(new LanguageViewModel(new CultureInfo("de")));

            Assert.Equal("de", new UserSettingsService().Load().Language);
            Assert.Equal("de", CultureInfo.CurrentUICulture.Name);
            // The language change is announced through an Info action result.
            Assert.Contains(_results, r => r.ActionResult == ActionResultType.Info);
        }
    }
}
