/*
 * Holds the trees of comparison differences shown in the report view and drives three long-running
 * commands: expand all, expand only changed items, and collapse all. SetFilesReportData fills the
 * HLC-base categories and file-difference nodes from a compare result, and ClearReportData empties
 * them and resets the metadata. Each command first turns off both the expand and collapse flags
 * and shows the loading dialog. It then walks the trees on a thread-pool task, checking for
 * cancellation between top-level items. In finally it restores the flags and completes the dialog.
 * Command availability depends on those flags plus whether any differences exist, so every setter
 * feeding that state re-raises CanExecuteChanged for all three commands.
 */
using Microsoft.Toolkit.Mvvm.Input;
using Telririo.Common.Logging;
using Telririo.Tools.sX.Comparer.Comparison.Result.Api;
using Telririo.Tools.sX.Comparer.Localization.Resources;
using Telririo.Tools.sX.Comparer.Report.Converter;
using Telririo.Tools.sX.Comparer.ReportModel;
using Telririo.Tools.sX.Comparer.ReportModel.Metadata;
using Telririo.Tools.sX.Comparer.ViewModel.Base;
using Telririo.Tools.sX.Comparer.ViewModel.Dialogs;
using Telririo.Tools.sX.Comparer.ViewModel.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Telririo.Tools.sX.Comparer.ViewModel
{
    public class ReportViewModel : ViewModelBase, IReportViewModel
    {
        private readonly ILogService _logService;
        private readonly IXmlDifferencesToReportModelConverter _xmlDifferencesToReportModelConverter;
        private readonly IFilesCompareResultToReportModelConverter _filesCompareResultToReportModelConverter;
        /// <summary>
        /// These flags are switched off while a command runs. The public getters also require data
        /// to be present.
        /// </summary>
        private bool _isExpandEnabled = true;
        private bool _isCollapseEnabled = true;
        private IReadOnlyCollection<ICategoryTreeNode> _hlcBaseCategories;
        private IReadOnlyCollection<ITreeNode> _filesDifferences;
        private IntersectionInfo _sourceIntersectionInfo;
        private IntersectionInfo _targetIntersectionInfo;
        /// <summary>
        /// Starts as the shared empty instance, so Metadata.Categories can be enumerated before any
        /// report is loaded.
        /// </summary>
        private ReportModel.Metadata.Metadata _metadata = ReportModel.Metadata.Metadata.Empty;

        public ILoadingDialogViewModel LoadingDialogViewModel { get; }
        public IAsyncRelayCommand ExpandAllCommand { get; }
        public IAsyncRelayCommand ExpandChangedCommand { get; }
        public IAsyncRelayCommand CollapseAllCommand { get; }
        public bool IsExpandEnabled
        {
            // With the flag true but both collections empty, this returns false, so Expand
            // commands are disabled for a report without differences.
            get => _isExpandEnabled && (HlcBaseCategories.Any() || FilesDifferences.Any());
            set
            {
                // Skipping unchanged values avoids redundant property and CanExecute
                // notifications.
                if (_isExpandEnabled == value)
                    return;

                _isExpandEnabled = value;
                OnPropertyChanged(nameof(IsExpandEnabled));
                // The commands' CanExecute reads this getter, so they must be told whenever it can
                // change.
                NotifyExpandCollapseChanged();
            }
        }
        public bool IsCollapseEnabled
        {
            get => _isCollapseEnabled && (HlcBaseCategories.Any() || FilesDifferences.Any());
            set
            {
                if (_isCollapseEnabled == value)
                    return;

                _isCollapseEnabled = value;
                OnPropertyChanged(nameof(IsCollapseEnabled));
                NotifyExpandCollapseChanged();
            }
        }
        public IReadOnlyCollection<ICategoryTreeNode> HlcBaseCategories
        {
            get => _hlcBaseCategories;
            set
            {
                _hlcBaseCategories = value;
                OnPropertyChanged(nameof(HlcBaseCategories));
                // HasDifferences is derived from both collections, so it is announced whenever
                // either one is replaced.
                OnPropertyChanged(nameof(HasDifferences));
                NotifyExpandCollapseChanged();
            }
        }
        public IReadOnlyCollection<ITreeNode> FilesDifferences
        {
            get => _filesDifferences;
            set
            {
                _filesDifferences = value;
                OnPropertyChanged(nameof(FilesDifferences));
                OnPropertyChanged(nameof(HasDifferences));
                NotifyExpandCollapseChanged();
            }
        }
        public IntersectionInfo SourceIntersectionInfo
        {
            get => _sourceIntersectionInfo;
            set
            {
                _sourceIntersectionInfo = value;
                OnPropertyChanged(nameof(SourceIntersectionInfo));
                NotifyExpandCollapseChanged();
            }
        }
        public IntersectionInfo TargetIntersectionInfo
        {
            get => _targetIntersectionInfo;
            set
            {
                _targetIntersectionInfo = value;
                OnPropertyChanged(nameof(TargetIntersectionInfo));
                NotifyExpandCollapseChanged();
            }
        }
        public ReportModel.Metadata.Metadata Metadata
        {
            get => _metadata;
            set
            {
                // Reference comparison makes reassigning the same instance, such as Metadata.Empty
                // in ClearReportData, a no-op without a notification.
                if (ReferenceEquals(_metadata, value))
                    return;

                _metadata = value;
                OnPropertyChanged(nameof(Metadata));
            }
        }

        /// <summary>
        /// True if either collection has at least one element; for example, zero HLC-base
        /// categories and three file nodes gives true.
        /// </summary>
        public bool HasDifferences => HlcBaseCategories.Any() || FilesDifferences.Any();

        public ReportViewModel(ILoadingDialogViewModel loadingDialogViewModel,
            IXmlDifferencesToReportModelConverter xmlDifferencesToReportModelConverter,
            IFilesCompareResultToReportModelConverter filesCompareResultToReportModelConverter,
            ILogService logService)
        {
            _logService = logService;
            LoadingDialogViewModel = loadingDialogViewModel;
            _xmlDifferencesToReportModelConverter = xmlDifferencesToReportModelConverter;
            _filesCompareResultToReportModelConverter = filesCompareResultToReportModelConverter;

            // Empty lists let the Any() calls in the getters work before any report data is set.
            _hlcBaseCategories = new List<ICategoryTreeNode>();
            _filesDifferences = new List<ITreeNode>();

            // The command lambdas read their own command properties only when they execute, which
            // is always after the constructor has finished.
            ExpandAllCommand = CreateExpandAllCommand();
            CollapseAllCommand = CreateCollapseAllCommand();
            ExpandChangedCommand = CreateExpandChangedCommand();
        }

        private IAsyncRelayCommand CreateExpandAllCommand() =>
            new AsyncRelayCommand(async cancellationToken =>
                {
                    _logService.Info("Expanding all items in report started");
                    // Setting both flags to false disables all three commands, so a second expand
                    // or collapse cannot start while this one runs.
                    SetCanExpandCollapseState(false);

                    try
                    {
                        // The loading dialog receives the running command together with a
                        // localized description of the action.
                        await LoadingDialogViewModel.SetActionInProgressAsync(ExpandAllCommand,
                            Resources.ReportView_ExpandAll_ActionDescription);

                        // Checked after the await so that a cancellation requested while the
                        // dialog was being shown stops the command before the tree is touched.
                        cancellationToken.ThrowIfCancellationRequested();

                        // Passing the token to Task.Run also cancels the task if it has not
                        // started yet; that case surfaces as TaskCanceledException and is handled
                        // by the filter below.
                        await Task.Run(() => { ChangeExpandStateForEntireModel(true, cancellationToken); }, cancellationToken);

                        _logService.Info("Expanding all items in report successfully finished ");
                    }
                    catch (Exception ex) when (ex is TaskCanceledException or OperationCanceledException)
                    {
                        _logService.Info("Expand all task canceled");
                    }
                    catch (Exception ex)
                    {
                        _logService.Error("Error during expanding all items in report", ex);
                    }
                    finally
                    {
                        // Runs after success, cancellation or error alike, so the commands are
                        // always re-enabled and the dialog is always closed.
                        SetCanExpandCollapseState(true);
                        LoadingDialogViewModel.SetActionCompleted();
                    }
                },
                () => IsExpandEnabled);

        private IAsyncRelayCommand CreateExpandChangedCommand() =>
            new AsyncRelayCommand(async cancellationToken =>
                {
                    _logService.Info("Expanding changed items in report started");
                    SetCanExpandCollapseState(false);

                    try
                    {
                        await LoadingDialogViewModel.SetActionInProgressAsync(ExpandChangedCommand,
                            Resources.ReportView_ExpandAll_ActionDescription);

                        cancellationToken.ThrowIfCancellationRequested();

                        // The walk runs off the calling thread so that large trees do not block it
                        // while the loading dialog is visible.
                        await Task.Run(() =>
                        {
                            ExpandChangedForEntireModel(cancellationToken);
                        }, cancellationToken);

                        _logService.Info("Expanding changed items in report successfully finished ");
                    }
                    catch (Exception ex) when (ex is TaskCanceledException or OperationCanceledException)
                    {
                        _logService.Info("Expand changed task canceled");
                    }
                    catch (Exception ex)
                    {
                        _logService.Error("Error during expanding changed items in report", ex);
                    }
                    finally
                    {
                        SetCanExpandCollapseState(true);
                        LoadingDialogViewModel.SetActionCompleted();
                    }
                },
                () => IsExpandEnabled);

        private IAsyncRelayCommand CreateCollapseAllCommand() =>
            new AsyncRelayCommand(async cancellationToken =>
                {
                    _logService.Info("Collapsing all items in report started");
                    SetCanExpandCollapseState(false);

                    try
                    {
                        await LoadingDialogViewModel.SetActionInProgressAsync(CollapseAllCommand,
                            Resources.ReportView_CollapseAll_ActionDescription);

                        cancellationToken.ThrowIfCancellationRequested();

                        await Task.Run(() => { ChangeExpandStateForEntireModel(false, cancellationToken); }, cancellationToken);

                        _logService.Info("Collapsing all items in report successfully finished ");
                    }
                    catch (Exception ex) when (ex is TaskCanceledException or OperationCanceledException)
                    {
                        _logService.Info("Collapse all task canceled");
                    }
                    catch (Exception ex)
                    {
                        _logService.Error("Error during collapsing all items in report", ex);
                    }
                    finally
                    {
                        SetCanExpandCollapseState(true);
                        LoadingDialogViewModel.SetActionCompleted();
                    }
                },
                () => IsCollapseEnabled);

        /// <summary>
        /// Processes file differences first, then HLC-base categories, then metadata categories.
        /// File nodes that are not categories are skipped. Cancellation is checked only after a
        /// whole top-level item has finished. The metadata loop has no check, so once reached it
        /// runs to the end.
        /// </summary>
        private void ChangeExpandStateForEntireModel(bool desiredExpandState, CancellationToken cancellationToken)
        {
            foreach (var item in FilesDifferences)
            {
                if (item is ICategoryTreeNode categoryTreeNode)
                    ChangeExpandedStateForCategory(categoryTreeNode, desiredExpandState);

                cancellationToken.ThrowIfCancellationRequested();
            }

            foreach (var category in HlcBaseCategories)
            {
                ChangeExpandedStateForCategory(category, desiredExpandState);
                cancellationToken.ThrowIfCancellationRequested();
            }

            foreach (var category in Metadata.Categories)
            {
                ChangeExpandedStateForCategory(category, desiredExpandState);
            }
        }

        /// <summary>
        /// Only expands and never collapses, so nodes that are already open stay open. Metadata
        /// categories are not touched here.
        /// </summary>
        private void ExpandChangedForEntireModel(CancellationToken cancellationToken)
        {
            foreach (var item in FilesDifferences)
            {
                if (item is ICategoryTreeNode categoryTreeNode)
                {
                    // Unchanged top-level categories are skipped entirely, including their
                    // subtrees.
                    if (categoryTreeNode.State != CompareState.Unchanged)
                        ChangeExpandedStateForCategory(categoryTreeNode, state: true, onlyChanged: true);
                }

                cancellationToken.ThrowIfCancellationRequested();
            }

            foreach (var category in HlcBaseCategories)
            {
                if (category.State != CompareState.Unchanged)
                    ChangeExpandedStateForCategory(category, state: true, onlyChanged: true);

                cancellationToken.ThrowIfCancellationRequested();
            }
        }

        /// <summary>
        /// Sets the node and then recurses into its nested categories. For example, with
        /// onlyChanged set, a changed root holding an Unchanged child A and an Added child B is
        /// expanded together with B, while A and everything under it are left as they were. Without
        /// onlyChanged, every node is set.
        /// </summary>
        private static void ChangeExpandedStateForCategory(ICategoryTreeNode category, bool state, bool onlyChanged = false)
        {
            category.IsExpanded = state;

            foreach (ICategoryTreeNode subCategory in category.NestedCategories)
            {
                if (!onlyChanged || subCategory.State != CompareState.Unchanged)
                    ChangeExpandedStateForCategory(subCategory, state, onlyChanged);
            }
        }

        /// <summary>
        /// This overload handles metadata categories, which use Expanded and Items. OfType skips
        /// items that are not categories.
        /// </summary>
        private static void ChangeExpandedStateForCategory(ICategory category, bool state)
        {
            category.Expanded = state;

            foreach (ICategory subCategory in category.Items.OfType<ICategory>())
            {
                ChangeExpandedStateForCategory(subCategory, state);
            }
        }

        public void SetFilesReportData(ISxaFileCompareResult compareResult, IntersectionInfo sourceInfo, IntersectionInfo targetInfo)
        {
            // ToList materializes the converter output once, so later enumerations, including
            // those on the background task, do not rerun the conversion.
            HlcBaseCategories = _xmlDifferencesToReportModelConverter.Convert(compareResult.HlcBaseCompareResult).ToList();
            FilesDifferences = _filesCompareResultToReportModelConverter.Convert(compareResult).ToList();
            SourceIntersectionInfo = sourceInfo;
            // Metadata is left unchanged by this method.
            TargetIntersectionInfo = targetInfo;
        }

        /// <summary>
        /// The source and target intersection info are kept; only the difference trees and the
        /// metadata are reset.
        /// </summary>
        public void ClearReportData()
        {
            HlcBaseCategories = Array.Empty<ICategoryTreeNode>();
            FilesDifferences = Array.Empty<ITreeNode>();
            Metadata = ReportModel.Metadata.Metadata.Empty;
        }

        private void SetCanExpandCollapseState(bool state)
        {
            // The chained assignment gives both flags the same value, and each setter raises its
            // own notifications.
            IsExpandEnabled = IsCollapseEnabled = state;
        }

        private void NotifyExpandCollapseChanged()
        {
            // All three commands are refreshed because any of their CanExecute inputs may have
            // changed.
            ExpandAllCommand.NotifyCanExecuteChanged();
            ExpandChangedCommand.NotifyCanExecuteChanged();
            CollapseAllCommand.NotifyCanExecuteChanged();
        }
    }
}
