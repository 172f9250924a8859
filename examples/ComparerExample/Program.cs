// The README's example: plays the view's part of the comparer and nothing more.
// ComparerExample.exe SOURCE.sxa (TARGET.sxa | CONTROLLER-ADDRESS USER PASSWORD) REPORT.docx
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using Telririo.Tools.sX.Comparer.Printing.Model;
using Telririo.Tools.sX.Comparer.ReportModel;
using Telririo.Tools.sX.Comparer.ViewModel;
using Telririo.Tools.sX.Comparer.ViewModel.Interfaces;
using Telririo.Tools.sX.Comparer.ViewModel.Localization;
using Telririo.Tools.sX.Comparer.Wpf;

/// <summary>
/// The console takes the view's three roles. The report always goes to the last argument without
/// asking, errors go to the console, and there is no about window.
/// </summary>
internal class Program : IPrintSettingsProvider, IErrorMessageProvider, IAboutWindowProvider
{
    private string _reportPath;

    public PrintSettings GetPrintSettings(PrintModel printModel) => PrintSettings.PerformPrintTo(_reportPath);
    public void ShowErrorDialog(string title, string errorMessage) => Console.WriteLine($"{title}: {errorMessage}");
    public ICommand OpenAboutWindowCommand => null;

    private static void Main(string[] args)
    {
        // The report path is the last argument in both forms: the third of three or the fifth of
        // five.
        var view = new Program { _reportPath = args.Last() };
        // A null file makes the source an SxaFileViewModel, which the cast below relies on. A null
        // role and culture leave those to the saved settings and defaults.
        using (var root = new ComparerCompositionRoot(null, null, null, view, view, view))
        {
            var window = root.MainWindowViewModel;
            ((SxaFileViewModel)window.SourceViewModel).FilePath = args[0];
            // Exactly three arguments mean two SXA files. Any other count is read as address, user
            // and password before the report path.
            if (args.Length == 3)
            {
                window.SxaFile = true;
                ((SxaFileViewModel)window.TargetViewModel).FilePath = args[1];
            }
            else
            {
                window.Controller = true;
                var controller = (ControllerViewModel)window.TargetViewModel;
                controller.ControllerAddress = args[1];
                ((ControllerSimpleViewModel)controller.CredentialsViewModel).UserIdentifier = args[2];
                ((ControllerSimpleViewModel)controller.CredentialsViewModel).Password = args[3];
            }

            // Wait blocks until the comparison ends, and a failure arrives wrapped in an
            // AggregateException.
            window.Compare.ExecuteAsync(null).Wait();
            foreach (var category in window.ReportViewModel.HlcBaseCategories)
                Print(category, "");
            // Only entries that are category nodes are printed; the others are skipped.
            foreach (var file in window.ReportViewModel.FilesDifferences.OfType<ICategoryTreeNode>())
                Print(file, "");

            // When printing is not possible, nothing is written and no message appears.
            if (window.PrintViewModel.PrintCommand.CanExecute(null))
            {
                window.PrintViewModel.PrintCommand.ExecuteAsync(null).Wait();
                Console.WriteLine("Report printed to " + view._reportPath);
            }

            // The language switch happens after printing, so it does not change the report already
            // written.
            window.MainMenuViewModel.LocalizationViewModel.SetLanguageCommand.Execute(new LanguageViewModel(new CultureInfo("de")));
        }
    }

    /// <summary>
    /// Each level indents two more spaces, and leaves sit two spaces deeper than their category.
    /// For example, a leaf of a second-level category gets four spaces.
    /// </summary>
    private static void Print(ICategoryTreeNode category, string indent)
    {
        Console.WriteLine($"{indent}{category.CategoryName} [{category.State}]");
        foreach (var leaf in category.ParentCategoryLeafs)
            Console.WriteLine($"{indent}  {leaf.State}: {leaf.Source} -> {leaf.Target}");
        foreach (var nested in category.NestedCategories)
            Print(nested, indent + "  ");
    }
}
