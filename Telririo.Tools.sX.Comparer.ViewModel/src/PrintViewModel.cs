/*
 * Builds a printable model from the comparison report and, on command, exports it to a .docx file
 * and then tries to open that file. SetPrintViewModelData converts the file differences, HLC-base
 * differences and metadata into PrintModel. If any step throws, it resets the model to null and
 * shows an error dialog. PrintCommand can run only while PrintModel is non-null. When it runs, it
 * asks the settings provider for a target path and whether to proceed, prints through the handler,
 * and opens the result. Failures are logged and shown as dialogs instead of being propagated to
 * the caller.
 */
using Microsoft.Toolkit.Mvvm.Input;
using Telririo.Common.Logging;
using Telririo.Tools.sX.Comparer.Localization.Resources;
using Telririo.Tools.sX.Comparer.Printing.Converters;
using Telririo.Tools.sX.Comparer.Printing.Handler;
using Telririo.Tools.sX.Comparer.ReportModel;
using Telririo.Tools.sX.Comparer.ReportModel.Metadata;
using Telririo.Tools.sX.Comparer.ViewModel.Interfaces;
using Telririo.Tools.sX.Comparer.Printing.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading.Tasks;

namespace Telririo.Tools.sX.Comparer.ViewModel
{
    public class PrintViewModel : IPrintViewModel
    {
        private readonly IPrintHandler _printHandler;
        private readonly IPrintReportModelConverter _printReportConverter;
        private readonly IPrintSettingsProvider _printSettingsProvider;
        private readonly IErrorMessageProvider _errorMessageProvider;
        private readonly ILogService _logService;

        private PrintModel _printModel;
        public PrintModel PrintModel
        {
            get => _printModel;
            // Every assignment re-evaluates PrintCommand's CanExecute, so setting or clearing the
            // model enables or disables printing in the UI.
            private set
            {
                _printModel = value;
                PrintCommand.NotifyCanExecuteChanged();
            }
        }
        public IAsyncRelayCommand PrintCommand { get; }

        public PrintViewModel(IPrintHandler printHandler, IPrintReportModelConverter printReportConverter, IPrintSettingsProvider printSettingsProvider,
            IErrorMessageProvider errorMessageProvider, ILogService logService)
        {
            _printHandler = printHandler;
            _printReportConverter = printReportConverter;
            _printSettingsProvider = printSettingsProvider;
            _errorMessageProvider = errorMessageProvider;
            _logService = logService;

            PrintCommand = CreatePrintCommand();
        }

        private AsyncRelayCommand CreatePrintCommand()
        {
            // The delegate does all its work synchronously on the invoking thread and then returns
            // an already completed task, so the command never stays in a running state.
            return new AsyncRelayCommand(_ =>
            {
                try
                {
                    // The settings are fetched on every execution, so each printout can target a
                    // different file.
                    var printSettings = _printSettingsProvider.GetPrintSettings(PrintModel);

                    // When PerformPrint is false, nothing is printed or opened and the command
                    // simply completes.
                    if (printSettings.PerformPrint)
                    {
                        _logService.Info($"Printing to {printSettings.DocxFilePath} was initiated.");
                        // The null-forgiving operator relies on the settings provider always
                        // supplying a path whenever PerformPrint is true.
                        _printHandler.PerformPrintout(printSettings.DocxFilePath!, PrintModel);
                        _logService.Info($"Printing to {printSettings.DocxFilePath} was finished, attempting to the output file.");
                        // Only the three exception types filtered in TryOpenCreatedDocxFile are
                        // handled there; any other exception from opening lands in the catch below
                        // and is reported as a print failure.
                        TryOpenCreatedDocxFile(printSettings);
                        _logService.Info($"The output file was successfully opened.");
                    }
                }
                catch (Exception e)
                {
                    _logService.Error($"An error occurred during printout to .docx file.", e);
                    _errorMessageProvider.ShowErrorDialog(Resources.Error_Dialog_Print_to_docx_failed,
                        Resources.Error_Dialog_An_error_occurred_while_printing_the_report_please_make_sure_the_output_docx_file_is_not_opened_by_another_process);
                }

                return Task.CompletedTask;

            }, () => PrintModel is not null);
        }

        /// <summary>
        /// Passes the output path to Process.Start. On the listed exceptions it logs and shows a
        /// dialog containing the path, so the user can open the file manually.
        /// </summary>
        private void TryOpenCreatedDocxFile(PrintSettings settings)
        {
            try
            {
                System.Diagnostics.Process.Start(settings.DocxFilePath!);
            }
            catch (Exception e) when (e is System.ComponentModel.Win32Exception or FileNotFoundException or ObjectDisposedException)
            {
                _logService.Error($"Failed to open created .docx file \"{settings.DocxFilePath}\".", e);
                _errorMessageProvider.ShowErrorDialog(
                    Resources.Error_Dialog_Unable_to_open_printed_document,
                    Resources.ErrorDialog_An_error_occurred_while_opening_created_docx_file_please_open_it_manually_at + " " + settings.DocxFilePath);
            }
        }

        public void SetPrintViewModelData(IntersectionInfo sourceInfo, IntersectionInfo targetInfo,
            IReadOnlyCollection<ITreeNode> filesDifferences, IReadOnlyCollection<ICategoryTreeNode> hlcBaseDifferences, 
            ReportModel.Metadata.Metadata metadata)
        {
            try
            {
                _logService.Info("Beginning to initialize print model");
                
                // The print model's metadata is set through an object initializer after
                // construction, using a locally created converter rather than an injected one.
                PrintModel = new PrintModel(sourceInfo,
                    targetInfo,
                    _printReportConverter.Convert(filesDifferences, hlcBaseDifferences))
                {
                    Metadata = new ReportMetadataToPrintMetadataConverter().Convert(metadata)
                };

                _logService.Info("Print model was initialized");
            }
            catch (Exception e)
            {
                _logService.Error($"Failed to initialize the print model due to: {e.Message}", e);

                // Clearing the model stops a model from an earlier report staying printable, and
                // through the setter it also disables PrintCommand.
                ResetPrintViewModelData();

                _errorMessageProvider.ShowErrorDialog(
                    Resources.Error_Dialog_Printing_will_not_be_available_for_this_report,
                    Resources.Error_Dialog_An_error_occurred_while_preparing_print_data_for_this_report);
            }
        }

        public void ResetPrintViewModelData()
        {
            _logService.Info("Print model was set to null.");

            // Going through the property instead of the field is what triggers the CanExecute
            // refresh.
            PrintModel = null;
        }
    }
}
