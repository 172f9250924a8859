using System;
using System.Diagnostics;
using System.Globalization;
using System.IO.Abstractions;
using Telririo.Common.Logging;
using Telririo.Shared.Files.Types.SxFiles.MetaFiles;
using Telririo.Shared.Sx.Connection.Certificates;
using Telririo.Tools.sX.Comparer.CompareModel.Converter;
using Telririo.Tools.sX.Comparer.CompareModel.Converter.ParFiles;
using Telririo.Tools.sX.Comparer.CompareModel.Converter.ParFiles.Parsable;
using Telririo.Tools.sX.Comparer.CompareModel.Converter.Providers;
using Telririo.Tools.sX.Comparer.Comparison.Comparers;
using Telririo.Tools.sX.Comparer.Comparison.Comparers.FileComparers;
using Telririo.Tools.sX.Comparer.Comparison.Preparers;
using Telririo.Tools.sX.Comparer.Localization.Application;
using Telririo.Tools.sX.Comparer.Localization.Application.Cultures;
using Telririo.Tools.sX.Comparer.Localization.Common;
using Telririo.Tools.sX.Comparer.Localization.Cultures;
using Telririo.Tools.sX.Comparer.Printing.Converters;
using Telririo.Tools.sX.Comparer.Printing.Handler;
using Telririo.Tools.sX.Comparer.Printing.Printers;
using Telririo.Tools.sX.Comparer.Report.Configuration;
using Telririo.Tools.sX.Comparer.Report.Converter;
using Telririo.Tools.sX.Comparer.Report.Converter.Metadata;
using Telririo.Tools.sX.Comparer.UserSettings.Service;
using Telririo.Tools.sX.Comparer.ViewModel;
using Telririo.Tools.sX.Comparer.ViewModel.ActionResult;
using Telririo.Tools.sX.Comparer.ViewModel.Dialogs;
using Telririo.Tools.sX.Comparer.ViewModel.Interfaces;
using Telririo.Tools.sX.Comparer.ViewModel.Localization;
using Telririo.Tools.sX.Comparer.ViewModel.Services;
using Telririo.Tools.sX.Comparer.ViewModel.Validators;

namespace Telririo.Tools.sX.Comparer.Wpf
{
    /// <summary>
    /// Creates every class of the comparer and connects them. It holds no view type: the save-file
    /// answer, the error display and the about window come from the caller.
    /// </summary>
    public sealed class ComparerCompositionRoot : IDisposable
    {
        /// <summary>
        /// This logger is named after this class, and the same one goes to the parts created here,
        /// so all their log lines carry that name.
        /// </summary>
        private readonly ILogService _logService = new LogService(nameof(ComparerCompositionRoot));
        private readonly LocalizationViewModel _localizationViewModel;
        private readonly DocumentationProvider _documentationProvider;
        private readonly ProcessStarter _processStarter = new ProcessStarter();
        private readonly ControllerViewModel _controllerViewModel;
        private readonly IErrorMessageProvider _errorMessageProvider;

        /// <param name="sxaFileToOpen">The SXA file selected for opening, or null to let the user choose one.</param>
        /// <param name="userRole">The user role for the controller read-out, or null for the saved one.</param>
        /// <param name="culture">The culture asked for on the command line, or null.</param>
        public ComparerCompositionRoot(string sxaFileToOpen, string userRole, CultureInfo culture,
            IPrintSettingsProvider printSettingsProvider, IErrorMessageProvider errorMessageProvider, IAboutWindowProvider aboutWindowProvider)
        {
            _errorMessageProvider = errorMessageProvider;
            var fileSystem = new FileSystem();
            var applicationFolder = new ApplicationFolderProvider();
            var userSettings = new UserSettingsService();
            var defaultCulture = new DefaultCultureProvider();
            var currentCulture = new CurrentCultureHandler();
            var availableCultures = new AvailableCultures(new ApplicationCulturesProvider(
                new AvailableCulturesProvider(new AllCulturesProvider(), fileSystem, _logService),
                applicationFolder, new LocalizationAssemblyNameProvider(), defaultCulture, _logService));
            // Gets the command-line culture, which may be null, along with the default, the saved
            // user settings and the cultures to choose from.
            var cultureResolver = new ApplicationCultureResolver(culture, defaultCulture, userSettings, availableCultures, _logService);
            // The culture is set before the localization view model selects the current language.
            currentCulture.CultureInfo = cultureResolver.ResolveAppCulture();
            _localizationViewModel = new LocalizationViewModel(availableCultures, currentCulture, new LocalizationEditabilityProvider(true), _logService);
            // One documentation provider serves the user manual here and, later, the about window
            // in CreateAboutViewModel.
            _documentationProvider = new DocumentationProvider(applicationFolder);

            var configurationPaths = new ConfigurationPathProvider(applicationFolder, fileSystem, cultureResolver, _logService);
            var configuration = new ConfigurationProvider(new JsonConfigurationConverter(new LocalizationProvider(configurationPaths, fileSystem)), configurationPaths, fileSystem);
            // One remover instance is shared by the rule matcher and the match selector.
            var xPathIndexesRemover = new XPathIndexesRemover();
            // The loading dialog is one instance, shared by the report view model and the main
            // window view model.
            var loadingDialog = new LoadingDialogViewModel();
            var reportViewModel = new ReportViewModel(loadingDialog,
                new XmlDifferencesToReportModelConverter(new XmlDifferencesRuleMatcher(configuration, xPathIndexesRemover),
                    new MostSpecificMatchSelector(xPathIndexesRemover), new DifferenceGroupDescriptionProvider(), configuration, _logService),
                new FilesCompareResultToReportModelConverter(new TranslationProvider(new ParObjectsKeyNormalizer(), currentCulture), _logService),
                _logService);
            // The caller's print settings provider and error provider go straight to the print
            // view model.
            var printViewModel = new PrintViewModel(new PrintHandler(new MainPagePrinter(), new ChangesDetailPrinter(), _logService),
                new PrintReportModelConverter(), printSettingsProvider, errorMessageProvider, _logService);

            // One hash calculator serves both the SX file converter and the PAR file converter.
            var hashCalculator = new MetaFileHashCalculator();
            var converter = new SxFileDataConverter(hashCalculator,
                new ParFilesConverter(new ParsableParFilesNamesProvider(), new ParDataParser(), hashCalculator));
            var filesComparer = new FilesComparer(new FileInfoComparer(new PropertiesComparer()));
            // The PAR object comparer is added before filesComparer is handed on, so it is in the
            // list from the first comparison.
            filesComparer.Comparers.Add(new ParFilesObjectsComparer(_logService));
            var comparer = new SxaFilesComparer(new HlcBasePreparer(), new XDocumentComparer(), filesComparer);

            // A file named on the command line becomes the source directly; otherwise the user
            // picks one through an SxaFileViewModel. Code that casts SourceViewModel to
            // SxaFileViewModel works only when null was passed.
            ISourceViewModel source = sxaFileToOpen != null
                ? new SelectedIntersectionVersionViewModel(sxaFileToOpen)
                : new SxaFileViewModel(new SxaFileValidator());
            // The controller view model is kept in a field because Dispose disposes it besides the
            // main window view model.
            _controllerViewModel = new ControllerViewModel(new ControllerSimpleViewModel(userSettings, userRole),
                new ControllerCertificateViewModel(new CertificatesProvider()));
            var mainMenu = new MainMenuViewModel(_localizationViewModel,
                new UserManualViewModel(_documentationProvider, defaultCulture, _processStarter, _logService), aboutWindowProvider);

            // The target file gets its own SxaFileViewModel, separate from the source one even
            // when both sides are files.
            MainWindowViewModel = new MainWindowViewModel(source, new SxaFileViewModel(new SxaFileValidator()), _controllerViewModel,
                reportViewModel, printViewModel, loadingDialog, converter, comparer, currentCulture, mainMenu, userSettings, _logService,
                new IntersectionInfoModelConverter(), new MetadataToReportModelConverter());
            // This handler is subscribed in the constructor, so it runs before any handler a
            // caller adds later, such as the message box in App.
            MainWindowViewModel.OnActionResult += OnActionResult;
        }

        public MainWindowViewModel MainWindowViewModel { get; }

        /// <summary>
        /// The content of the about window.
        /// </summary>
        public AboutViewModel CreateAboutViewModel()
        {
            // The documentation provider fills two parameters because it implements both the
            // release notes and the licence path interfaces. The version shown is that of the
            // assembly holding this class, not of the program that was started.
            return new AboutViewModel(_documentationProvider, _localizationViewModel, _documentationProvider, _processStarter,
                FileVersionInfo.GetVersionInfo(typeof(ComparerCompositionRoot).Assembly.Location));
        }

        /// <summary>
        /// Errors are shown to the user; every result is logged.
        /// </summary>
        private void OnActionResult(ActionResultArgs actionResult)
        {
            // Every result is logged at Info level, errors included.
            _logService.Info($"{actionResult.ActionResult}: {actionResult.Caption}: {actionResult.Text}");
            if (actionResult.ActionResult == ActionResultType.Error)
            {
                // Only errors reach the dialog; other results are left to the caller's own
                // handlers.
                _errorMessageProvider.ShowErrorDialog(actionResult.Caption, actionResult.Text);
            }
        }

        public void Dispose()
        {
            // The handler is removed before disposing, so nothing raised during disposal is logged
            // or shown from here.
            MainWindowViewModel.OnActionResult -= OnActionResult;
            MainWindowViewModel.Dispose();
            _controllerViewModel.Dispose();
        }
    }
}
