/*
 * Contract for the report view. It exposes category and file difference trees with their metadata,
 * async commands to expand all, expand changed or collapse all nodes, and a loading dialog.
 * SetFilesReportData fills the report from a file comparison result plus source and target
 * intersection info, and ClearReportData empties it.
 */
using System.Collections.Generic;
using Microsoft.Toolkit.Mvvm.Input;
using Telririo.Tools.sX.Comparer.Comparison.Result.Api;
using Telririo.Tools.sX.Comparer.ReportModel;
using Telririo.Tools.sX.Comparer.ReportModel.Metadata;
using Telririo.Tools.sX.Comparer.ViewModel.Dialogs;

namespace Telririo.Tools.sX.Comparer.ViewModel.Interfaces
{
    public interface IReportViewModel
    {
        ILoadingDialogViewModel LoadingDialogViewModel { get; }

        IAsyncRelayCommand ExpandAllCommand { get; }

        IAsyncRelayCommand ExpandChangedCommand { get; }

        IAsyncRelayCommand CollapseAllCommand { get; }

        IReadOnlyCollection<ICategoryTreeNode> HlcBaseCategories { get; }

        IReadOnlyCollection<ITreeNode> FilesDifferences { get; }

        Metadata Metadata { get; set; }

        void SetFilesReportData(ISxaFileCompareResult compareResult, IntersectionInfo sourceInfo, IntersectionInfo targetInfo);

        void ClearReportData();
    }
}
