/*
 * Drives the main window: it holds the source, two possible targets (an SXA file or a remote
 * controller, chosen by the Controller and SxaFile flags), the report, print and loading dialog
 * view models, and the asynchronous Compare command. Running Compare reads both SXA files into
 * memory, converts them, builds intersection info and metadata, and compares them. It then fills
 * or clears the report and print view models on the UI context. Reading CanCompare also validates
 * the inputs and can set ErrorMessage, which most later property changes clear again. Errors and
 * notices reach the view through the OnActionResult event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Toolkit.Mvvm.Input;
using Telririo.Common.Logging;
using Telririo.Framework.Files;
using Telririo.Tools.Sx.Comparer.Utils.Logging;
using Telririo.Tools.sX.Comparer.Comparison.Api;
using Telririo.Tools.sX.Comparer.Comparison.Result.Api;
using Telririo.Tools.sX.Comparer.CompareModel;
using Telririo.Tools.sX.Comparer.CompareModel.Converter;
using Telririo.Tools.sX.Comparer.CompareModel.Converter.Exceptions;
using Telririo.Tools.sX.Comparer.CompareModel.Converter.Model.SxaSource;
using Telririo.Tools.sX.Comparer.CompareModel.Converter.Providers;
using Telririo.Tools.sX.Comparer.Extensions;
using Telririo.Tools.sX.Comparer.Localization.Api.Cultures;
using Telririo.Tools.sX.Comparer.Localization.Resources;
using Telririo.Tools.sX.Comparer.Report.Converter;
using Telririo.Tools.sX.Comparer.Report.Converter.Metadata;
using Telririo.Tools.sX.Comparer.ReportModel;
using Telririo.Tools.sX.Comparer.ReportModel.Metadata;
using Telririo.Tools.sX.Comparer.UserSettings.Service;
using Telririo.Tools.sX.Comparer.ViewModel.ActionResult;
using Telririo.Tools.sX.Comparer.ViewModel.Dialogs;
using Telririo.Tools.sX.Comparer.ViewModel.Interfaces;
using Metadata = Telririo.Tools.sX.Comparer.ReportModel.Metadata.Metadata;

namespace Telririo.Tools.sX.Comparer.ViewModel
{
    public sealed class MainWindowViewModel : INotifyPropertyChanged, ICanCompare, INotifyActionResultInfo, IDisposable
    {
               /// <summary>
        /// Initializes a new instance of the <see cref="MainWindowViewModel"/> class.
        /// </summary>
        /// <param name="sourceVm">The source view model, this is the SXA file selected for opening.</param>
        /// <param name="targetSxaFileVm">The target sxa file view model, this is the SXA file loaded for comparison with the source.</param>
        /// <param name="targetControllerVm">The controller view model, this is the remote controller used for comparison with the source.</param>
        /// <param name="reportVm">The view model for the report grid.</param>
        /// <param name="printVm">The view model for printing.</param>
        /// <param name="loadingDialogVm">The view model for the loading dialog to be shown while running the comparison.</param>
        /// <param name="converter">The service for loading the SXA files for comparison.</param>
        /// <param name="comparer">The service for comparing the SXA files.</param>
        /// <param name="currentCultureHandler">
        ///     The service for getting and setting the localization culture for this instance,
        ///     thread and all other threads that are started from this instance.
        /// </param>
        public MainWindowViewModel(
            ISourceViewModel sourceVm,
            ITargetViewModel targetSxaFileVm, IControllerTargetViewModel targetControllerVm,
            IReportViewModel reportVm,
            IPrintViewModel printVm,
            ILoadingDialogViewModel loadingDialogVm,
            ISxFileDataConverter converter,
            ISxaFilesComparer comparer,
            ICurrentCultureHandler currentCultureHandler,
            IMainMenuViewModel mainMenuViewModel,
            IUserSettingsService userSettingsService,
            ILogService logService,
            IIntersectionInfoModelConverter intersectionInfoModelConverter,
            IMetadataToReportModelConverter metadataToReportModelConverter)
        {
            _targetSxaFileVm = targetSxaFileVm;
            _targetControllerVm = targetControllerVm;
            _currentCultureHandler = currentCultureHandler;
            _intersectionInfoModelConverter = intersectionInfoModelConverter;
            _metadataToReportModelConverter = metadataToReportModelConverter;
            MainMenuViewModel = mainMenuViewModel;
            _userSettingsService = userSettingsService;
            _logService = logService;

            SourceViewModel = sourceVm;
            ReportViewModel = reportVm;
            PrintViewModel = printVm;
            LoadingDialogViewModel = loadingDialogVm;

            // The command is created before any handler is attached, because RefreshCanCompare and
            // the Controller and SxaFile setters call Compare.NotifyCanExecuteChanged.
            Compare = CreateCompareCommand(converter, comparer);

            SourceViewModel.PropertyChanged += RefreshCanCompareHandlerAndErrorMessage;

            // Both targets are observed whichever is active, so a change in the inactive one also
            // refreshes CanCompare and clears the error message.
            _targetControllerVm.PropertyChanged += RefreshCanCompareHandlerAndErrorMessage;
            _targetSxaFileVm.PropertyChanged += RefreshCanCompareHandlerAndErrorMessage;
            // The main menu view model may be null, so its events are only attached when present;
            // Dispose repeats these checks.
            if (MainMenuViewModel?.LocalizationViewModel != null)
            {
                MainMenuViewModel.LocalizationViewModel.LanguageChanged += LocalizationViewModelOnLanguageChanged;
            }

            if (MainMenuViewModel?.UserManualViewModel != null)
            {
                MainMenuViewModel.UserManualViewModel.UserManualOpenFailed += OnUserManualOpenFailed;
            }

            // The loading dialog's visibility is part of CanCompare, so its changes must
            // re-evaluate the command.
            LoadingDialogViewModel.PropertyChanged += OnLoadingDialogPropertyChanged;
        }

        /// <summary>
        /// Creates a command that runs the comparison of the SXA files.
        /// The SXA files are read from the selected source and target, converted and compared;
        /// afterwards the report view and print view are filled with the result or reset on failure.
        /// </summary>
        /// <param name="converter">The service for loading the SXA files for comparison.</param>
        /// <param name="comparer">The service for comparing the SXA files.</param>
        [SuppressMessage("Maintainability", "AV1520:Document how a 'try-catch' statement handles all thrown exceptions.", Justification = "<Pending>")]
        private AsyncRelayCommand CreateCompareCommand(ISxFileDataConverter converter, ISxaFilesComparer comparer)
        {
            // The first delegate receives the command's cancellation token and passes it to each
            // file read; the second delegate is the can-execute check.
            return new AsyncRelayCommand(async (cancellationToken) =>
                {
                    // The results start as null so the UI step below can tell from them whether
                    // every stage finished; an exception leaves the later ones unset.
                    ISxFileData? left = null, right = null;
                    ISxaFileCompareResult? differences = default;
                    IntersectionInfo? leftIntersectionInfo = default;
                    IntersectionInfo? rightIntersectionInfo = default;
                    Metadata? metadata = default;

                    try
                    {
                        #region Fetch SXA input data

                        _logService.Info("=== <SXA INPUT PARAMETERS> ===");

                        _logService.Debug($"Left source: '{SourceViewModel.GetSxaSource()}'");
                        // The whole left file is read into memory before the right one is started,
                        // and both reads receive the cancellation token.
                        SxFileContentProvider leftProvider = await GetSxFileContentProviderAsync(SourceViewModel.GetSxaSource(), cancellationToken);

                        _logService.DebugJson("Right source");
                        // In controller mode GetSxaSource throws
                        // GetSxaSourceBeforeCanCompareException when the inputs are incomplete;
                        // that exception reaches the generic branch of the catch below.
                        ISxaSource source = TargetViewModel.GetSxaSource();
                        SxFileContentProvider rightProvider = await GetSxFileContentProviderAsync(source,
                            cancellationToken);

                        _logService.Info("=== </SXA INPUT PARAMETERS> ===");

                        #endregion

                        #region Fetch SXA data

                        // Conversion runs only after both reads have finished, so a read failure
                        // on either side means nothing is converted.
                        left = converter.Convert(leftProvider);
                        right = converter.Convert(rightProvider);

                        // Intersection info is built from each file's HlcBase and feeds both the
                        // metadata and the report.
                        leftIntersectionInfo = _intersectionInfoModelConverter.Convert(left.HlcBase);
                        rightIntersectionInfo = _intersectionInfoModelConverter.Convert(right.HlcBase);

                        #endregion

                        #region Retieve SXA metadata

                        // The metadata table sets the source's files and controller beside the target's.
                        metadata = _metadataToReportModelConverter.Convert((leftIntersectionInfo, left), (rightIntersectionInfo, right));
                        #endregion

                        #region Compare fetched SXA files

                        // The comparison is the last step; only when it returns are all six
                        // results set.
                        differences = comparer.Compare(left, right);

                        LogDebugCompareResults(differences);

                        #endregion

                    }
                    catch (Exception exception)
                    {
                        // A failure in reading, converting, building metadata or comparing lands
                        // here and is logged before a message is shown.
                        _logService.Error("=== <SXA INPUT PARAMETERS> ===");
                        _logService.LogException(exception);
                        _logService.Error("=== </SXA INPUT PARAMETERS> ===");

                        // A load failure shows its own text with the inner message. Cancellation
                        // shows only the cancelled notice. Any other exception shows the generic
                        // text with an optional detail line.
                        if (exception is SxaLoadException sxaLoadException)
                        {
                            InvokeOnActionResult(new ActionResultArgs
                            {
                                ActionResult = ActionResultType.Error,
                                Caption = Resources.ErrorDialog_Caption,
                                Text = string.Format(Resources.SourceSxaExceptionDetails, sxaLoadException.Message, sxaLoadException.InnerException?.Message)
                            });
                        }
                        else
                        {
                            var innerExceptionMessage = exception.InnerException?.Message;
                            // The detail stays empty when there is no inner exception, so nothing
                            // extra is added to the message.
                            string detailedInnerExceptionMessage = innerExceptionMessage != null ? $"Detailed error message: {innerExceptionMessage}" : "";

                            InvokeOnActionResult(new ActionResultArgs
                            {
                                ActionResult = ActionResultType.Error,
                                Caption = Resources.ErrorDialog_Caption,
                                Text = exception is OperationCanceledException ? Resources.OperationCancelled :
                                string.Format(Resources.SxaGenericExceptionDetails, Resources.ErrorDialog_Caption, exception.Message, detailedInnerExceptionMessage)
                            });
                        }

                    }


                    // The report and print view models are updated on the UI context after success
                    // and after failure alike, so results from an earlier run do not remain.
                    await LoadingDialogViewModel.ExecuteTaskOnUiContextAsync(async () =>
                        {
                            try
                            {
                                // Only a fully completed run fills the views; any missing result
                                // means a stage failed, and the old data is cleared instead.
                                if (left != null && right != null && leftIntersectionInfo != null && rightIntersectionInfo != null && differences != null && metadata != null)
                                {
                                    ReportViewModel.SetFilesReportData(differences, leftIntersectionInfo, rightIntersectionInfo);
                                    ReportViewModel.Metadata = metadata;
                                    // The print data takes FilesDifferences and HlcBaseCategories
                                    // from the report view model, so SetFilesReportData must run
                                    // first.
                                    PrintViewModel.SetPrintViewModelData(leftIntersectionInfo, rightIntersectionInfo, ReportViewModel.FilesDifferences, ReportViewModel.HlcBaseCategories, metadata);
                                }
                                else
                                {
                                    ReportViewModel.ClearReportData();
                                    PrintViewModel.ResetPrintViewModelData();
                                }
                            }
                            catch (Exception exception)
                            {
                                // A failure while filling the views clears both so half-filled
                                // data is dropped, and it is reported with the raw exception
                                // message.
                                _logService.LogException(exception);

                                ReportViewModel.ClearReportData();
                                PrintViewModel.ResetPrintViewModelData();

                                InvokeOnActionResult(new ActionResultArgs
                                {
                                    ActionResult = ActionResultType.Error,
                                    Caption = Resources.ErrorDialog_Caption,
                                    Text = exception.Message
                                });
                            }
                        }
                    );

                }, ()
                    =>
                {
                    // The command is enabled exactly when CanCompare is true;
                    // NotifyCanExecuteChanged is called wherever that may have changed.
                    return CanCompare;
                });
        }

        private void LogDebugCompareResults(ISxaFileCompareResult differences)
        {
            // The whole comparison result is written to the debug log as JSON between markers.
            _logService.Debug("=== <XML DIFFERENCES> ===");
            _logService.DebugJson(differences);
            _logService.Debug("=== </XML DIFFERENCES> ===");
        }

        public IMainMenuViewModel MainMenuViewModel { get; }

        /// <summary>
        /// Shown in the window; input validation in CheckForInputErrors sets it, and most property
        /// changes clear it to empty.
        /// </summary>
        private string _errorMessage = string.Empty;

        #region Construction

        /// <summary>
        /// Raised with error and info messages for the view; with no handler the message is
        /// dropped.
        /// </summary>
        public event Action<ActionResultArgs>? OnActionResult;

        #endregion

        #region . Bindable properties .

        public ISourceViewModel SourceViewModel { get; }
        /// <summary>
        /// Resolved on every read from the Controller flag, so consumers must read it again after
        /// TargetViewModel is announced.
        /// </summary>
        public ITargetViewModel TargetViewModel => _controller ? _targetControllerVm : _targetSxaFileVm;
        public IReportViewModel ReportViewModel { get; }
        public IPrintViewModel PrintViewModel { get; }
        public ILoadingDialogViewModel LoadingDialogViewModel { get; }

        public string ErrorMessage
        {
            get => _errorMessage;
            private set
            {
                _errorMessage = value;
                // CallerMemberName supplies "ErrorMessage", which InvalidateErrorMessageOnChange
                // ignores, so setting the message does not clear it again.
                OnPropertyChanged();
            }
        }

        // ReSharper disable once UnusedMember.Global ()
        public bool Controller
        {
            get => _controller;
            set
            {
                // Only true is applied; the Controller and SxaFile flags act as radio buttons.
                if (value)
                {
                    _controller = value;
                    // Raising Controller also clears ErrorMessage through OnPropertyChanged, so
                    // switching the target drops a message about the previous target.
                    OnPropertyChanged(nameof(Controller));
                    OnPropertyChanged(nameof(SxaFile));
                    OnPropertyChanged(nameof(TargetViewModel));
                    OnPropertyChanged(nameof(CanCompare));

                    // The command's can-execute state is queried again because the active target
                    // changed.
                    Compare.NotifyCanExecuteChanged();
                }
            }
        }

        // ReSharper disable once UnusedMember.Global ()
        public bool SxaFile
        {
            get => !_controller;
            set
            {
                if (value)
                {
                    _controller = !value;
                    OnPropertyChanged(nameof(Controller));
                    OnPropertyChanged(nameof(SxaFile));
                    OnPropertyChanged(nameof(TargetViewModel));
                    OnPropertyChanged(nameof(CanCompare));

                    Compare.NotifyCanExecuteChanged();
                }
            }
        }

        public IAsyncRelayCommand Compare { get; }

        #endregion

        #region INofityPropertyChanged

        public event PropertyChangedEventHandler? PropertyChanged;

        // ReSharper disable once ExplicitCallerInfoArgument : We want to call by function name (nameof) as parameter, not automatically.
        private void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            // Every announced property except ErrorMessage and CanCompare clears the error
            // message, so user edits dismiss an old error.
            InvalidateErrorMessageOnChange(propertyName);
        }

        private void InvalidateErrorMessageOnChange(string propertyName)
        {
            // CanCompare is excluded because reading it may have just set the message; for
            // example, raising Controller clears it while raising CanCompare keeps it. A null or
            // empty name also clears it.
            if (propertyName != nameof(ErrorMessage) && propertyName != nameof(CanCompare))
            {
                ErrorMessage = "";
            }
        }

        #endregion

        #region ICompareMethodViewModel

        public bool CanCompare
        {
            get
            {
                // Reading this property has side effects: it validates the inputs and may set
                // ErrorMessage and clear the report and print data.
                CheckForInputErrors();
                // A visible loading dialog makes this false, so the command is disabled while a
                // run is shown.
                return SourceViewModel.CanCompare && TargetViewModel.CanCompare && !LoadingDialogViewModel.IsVisible;
            }
        }

        private void CheckForInputErrors()
        {
            // Only view models that implement IReportError take part; if neither does, the message
            // is left untouched.
            var reportErrors = new List<IReportError>();

            if (SourceViewModel is IReportError sourceReportError)
            {
                reportErrors.Add(sourceReportError);
            }


            if (TargetViewModel is IReportError targetReportError)
            {
                reportErrors.Add(targetReportError);
            }

            // The target is validated after the source, so when both report an error the target's
            // message is the one shown.
            foreach (IReportError reportErrorViewModel in reportErrors)
            {
                Validate(reportErrorViewModel);
            }

            // Clearing needs every reporting view model to agree; the empty name passed here makes
            // InvalidateErrorMessageOnChange clear the message.
            if (reportErrors.Any() && reportErrors.TrueForAll(ErrorMessageShallBeInvalidated))
            {
                InvalidateErrorMessageOnChange(string.Empty);
            }
        }

        private void Validate(IReportError reportErrorViewModel)
        {
            // A view model that cannot report an error, which ErrorReportViewModelIsInInitialState
            // treats as its initial state, never sets the message; an error that is shown also
            // empties the report and print views.
            if (!reportErrorViewModel.CanCompare && reportErrorViewModel.CanReportError)
            {
                ErrorMessage = reportErrorViewModel.ErrorMessage;
                ReportViewModel.ClearReportData();
                PrintViewModel.ResetPrintViewModelData();
            }
        }

        private bool ErrorMessageShallBeInvalidated(IReportError reportErrorViewModel)
        {
            // True when the input is valid or still in its initial state, and the view model
            // itself agrees that the current message may be dismissed.
            return (reportErrorViewModel.CanCompare || ErrorReportViewModelIsInInitialState(reportErrorViewModel)) &&
                   reportErrorViewModel.ShouldDismissErrorMessage(ErrorMessage);
        }

        private static bool ErrorReportViewModelIsInInitialState(IReportError reportErrorViewModel)
        {
            return !reportErrorViewModel.CanReportError;
        }

        #endregion

        #region Localization

        private void LocalizationViewModelOnLanguageChanged(CultureInfo selectedLanguage)
        {
            // Saving failures are logged and swallowed inside SaveUserLanguageSelection, so the
            // culture is still switched and the notice still shown.
            SaveUserLanguageSelection(selectedLanguage.ToLanguageName());
            _currentCultureHandler.CultureInfo = selectedLanguage;

            InvokeOnActionResult(new ActionResultArgs
            {
                ActionResult = ActionResultType.Info,
                Caption = Resources.InfoDialog_Caption,
                Text = Resources.ChangeLanguageInfoMessage
            });
        }

        #endregion

        #region SaveLanguageSelection
        private void SaveUserLanguageSelection(string language)
        {
            _logService.Info("Language switched to " + language);
            // Saving the language is best effort: an exception is logged and not rethrown.
            try
            {
                _userSettingsService.SaveSelectedLanguage(language);
            }
            catch (Exception e)
            {
                _logService.Error("Error during saving of the selected language", e);
            }
        }
        #endregion

        #region UserManual
        private void OnUserManualOpenFailed()
        {
            // The manual view model only signals the failure; the error dialog for the user is
            // raised from here.
            var actionResultArgs = new ActionResultArgs
            {
                ActionResult = ActionResultType.Error,
                Caption = Resources.ErrorDialog_Caption,
                Text = Resources.UserManualCannotBeOpened
            };

            InvokeOnActionResult(actionResultArgs);
        }

        #endregion


        /// <summary>
        /// Refreshes the compare state and clears the error message when an input view model changed.
        /// </summary>
        /// <param name="o">Event source</param>
        /// <param name="args">Event arguments.</param>
        private void RefreshCanCompareHandlerAndErrorMessage(object? o, PropertyChangedEventArgs args)
        {
            // Only a CanCompare change from a child queries the command again; every other name,
            // including a null one, goes on to clear the error message.
            if (args.PropertyName == nameof(CanCompare))
            {
                RefreshCanCompare();
            }
            InvalidateErrorMessageOnChange(args.PropertyName);
        }

        /// <summary>
        /// Handler for properties of loading dialog view model changed.
        /// </summary>
        /// <param name="sender">Loading dialog view model.</param>
        /// <param name="e">Changed event data.</param>
        private void OnLoadingDialogPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            // Showing or hiding the loading dialog flips CanCompare, so the command state is
            // refreshed.
            if (e.PropertyName == nameof(LoadingDialogViewModel.IsVisible))
            {
                RefreshCanCompare();
            }
        }

        /// <summary>
        /// Updates the dynamic state of the compare command.
        /// </summary>
        private void RefreshCanCompare()
        {
            // Announcing CanCompare makes bound views read it, which runs input validation; the
            // command is then queried again separately.
            OnPropertyChanged(nameof(CanCompare));
            Compare.NotifyCanExecuteChanged();
        }

        /// <summary>
        ///     Reads the SXA file from the source into memory and wraps it in a content provider.
        /// </summary>
        /// <param name="source">SXA source that needs to be read out.</param>
        /// <param name="cancellationToken">Cancellation token for cancelling the operation.</param>
        /// <returns>Task that holds the content provider of the read SXA file.</returns>
        private static async Task<SxFileContentProvider> GetSxFileContentProviderAsync(ISxaSource source,
            CancellationToken cancellationToken)
        {
            // The token reaches only the load; wrapping the loaded file is a plain constructor
            // call.
            InMemoryFile file = await source.GetSxaInMemoryProvider().GetInMemorySxaFileAsync(cancellationToken);
            return new SxFileContentProvider(file);
        }

        public void Dispose()
        {
            // Detaches the same handlers the constructor attached, including those on the inactive
            // target, with the same null checks for the menu.
            SourceViewModel.PropertyChanged -= RefreshCanCompareHandlerAndErrorMessage;
            _targetControllerVm.PropertyChanged -= RefreshCanCompareHandlerAndErrorMessage;
            _targetSxaFileVm.PropertyChanged -= RefreshCanCompareHandlerAndErrorMessage;
            if (MainMenuViewModel?.LocalizationViewModel != null)
            {
                MainMenuViewModel.LocalizationViewModel.LanguageChanged -= LocalizationViewModelOnLanguageChanged;
            }

            if (MainMenuViewModel?.UserManualViewModel != null)
            {
                MainMenuViewModel.UserManualViewModel.UserManualOpenFailed -= OnUserManualOpenFailed;
            }

            LoadingDialogViewModel.PropertyChanged -= OnLoadingDialogPropertyChanged;
        }

        private void InvokeOnActionResult(ActionResultArgs actionResultArgs)
        {
            // Dropped when nobody has subscribed to OnActionResult.
            OnActionResult?.Invoke(actionResultArgs);
        }

        #region Fields

        /// <summary>
        /// False by default, so the SXA file target is active at first.
        /// </summary>
        private bool _controller;
        private readonly ITargetViewModel _targetSxaFileVm;
        private readonly IControllerTargetViewModel _targetControllerVm;
        private readonly ICurrentCultureHandler _currentCultureHandler;
        private readonly IIntersectionInfoModelConverter _intersectionInfoModelConverter;
        private readonly IMetadataToReportModelConverter _metadataToReportModelConverter;
        private readonly IUserSettingsService _userSettingsService;
        private readonly ILogService _logService;

        #endregion

    }
}
