/*
 * Contract for printing a comparison report. It holds a PrintModel and an async print command.
 * SetPrintViewModelData supplies source and target intersection info, file and category difference
 * trees, and metadata; ResetPrintViewModelData clears them.
 */
using System.Collections.Generic;
using Microsoft.Toolkit.Mvvm.Input;
using Telririo.Tools.sX.Comparer.Printing.Model;
using Telririo.Tools.sX.Comparer.ReportModel.Metadata;
using Telririo.Tools.sX.Comparer.ReportModel;

namespace Telririo.Tools.sX.Comparer.ViewModel.Interfaces
{
    public interface IPrintViewModel
    {
        PrintModel PrintModel { get; }

        IAsyncRelayCommand PrintCommand { get; }

        void SetPrintViewModelData(IntersectionInfo sourceHlcBase, IntersectionInfo targetHlcBase,
            IReadOnlyCollection<ITreeNode> filesDifferences,
            IReadOnlyCollection<ICategoryTreeNode> hlcBaseDifferences, Metadata metadata);
        void ResetPrintViewModelData();
    }
}
