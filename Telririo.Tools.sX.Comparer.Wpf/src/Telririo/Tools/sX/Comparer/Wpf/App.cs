using System;
using System.Globalization;
using System.Windows;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Win32;
using Texts = Telririo.Tools.sX.Comparer.Localization.Resources.Resources;
using Telririo.Tools.sX.Comparer.Printing.Model;
using Telririo.Tools.sX.Comparer.ViewModel.ActionResult;
using Telririo.Tools.sX.Comparer.ViewModel.Dialogs;
using Telririo.Tools.sX.Comparer.ViewModel.Interfaces;

namespace Telririo.Tools.sX.Comparer.Wpf
{
    /// <summary>
    /// The comparer's start: Telririo.Tools.sX.Comparer.Wpf.exe [SXA-FILE] [/role:ROLE] [/culture:NAME].
    /// It makes the view models through the composition root and shows the main window; the view's
    /// own part (save-file dialog, error box, about window) is given here.
    /// </summary>
    public class App : Application, IPrintSettingsProvider, IErrorMessageProvider, IAboutWindowProvider
    {
        private ComparerCompositionRoot _root;

        /// <summary>
        /// WPF windows need a single-threaded apartment. Without this attribute, creating the
        /// Window throws.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            string sxaFile = null, userRole = null;
            CultureInfo culture = null;
            // Prefixes are matched ignoring case. Any other argument is taken as the SXA file, and
            // a later one replaces an earlier one. A culture name that CultureInfo does not accept
            // throws here, before any window opens.
            foreach (var arg in args)
            {
                if (arg.StartsWith("/role:", StringComparison.OrdinalIgnoreCase))
                    userRole = arg.Substring("/role:".Length);
                else if (arg.StartsWith("/culture:", StringComparison.OrdinalIgnoreCase))
                    culture = new CultureInfo(arg.Substring("/culture:".Length));
                else
                    sxaFile = arg;
            }

            var app = new App();
            // The App itself plays all three view roles. The root is disposed only after Run
            // returns, when the application has shut down.
            using (app._root = new ComparerCompositionRoot(sxaFile, userRole, culture, app, app, app))
            {
                // Errors are left out here because the root's own handler, subscribed first,
                // already shows them in an error box.
                app._root.MainWindowViewModel.OnActionResult += result =>
                {
                    if (result.ActionResult != ActionResultType.Error)
                        MessageBox.Show(result.Text, result.Caption);
                };
                // Run blocks until the application ends. The main window takes the view model as
                // its DataContext.
                app.Run(new Window { Title = Texts.AboutView_ToolName, DataContext = app._root.MainWindowViewModel, Width = 1024, Height = 768 });
            }
        }

        public PrintSettings GetPrintSettings(PrintModel printModel)
        {
            var dialog = new SaveFileDialog { Title = Texts.SaveFileDialog_Print_report_to_docx, Filter = "Word (*.docx)|*.docx" };
            // ShowDialog returns a nullable bool, and both false and null count as cancelling.
            return dialog.ShowDialog() == true ? PrintSettings.PerformPrintTo(dialog.FileName) : PrintSettings.CancelPrint();
        }

        public void ShowErrorDialog(string title, string errorMessage)
        {
            MessageBox.Show(errorMessage, title, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        /// <summary>
        /// Each read of this property makes a new command. The command uses _root, which Main sets
        /// before Run.
        /// </summary>
        public ICommand OpenAboutWindowCommand => new RelayCommand(() =>
            new Window { Title = Texts.MenuItem_About_Caption, DataContext = new DialogViewModel(_root.CreateAboutViewModel()), Width = 600, Height = 400 }.ShowDialog());
    }
}
