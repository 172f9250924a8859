/*
 * Represents an already exported intersection-version .sxa file as a comparison source. Its
 * display name is the file name without extension, and it always reports that it can compare,
 * without checking the path. Each GetSxaSource call wraps the stored path in a new file source.
 */
using Telririo.Tools.sX.Comparer.CompareModel.Converter.Model.SxaSource;
using Telririo.Tools.sX.Comparer.ViewModel.Interfaces;
using System.ComponentModel;
using System.IO;

namespace Telririo.Tools.sX.Comparer.ViewModel
{
    public sealed class SelectedIntersectionVersionViewModel : ISourceViewModel, ISxaSourceProvider
    {
        private readonly string _exportedIntersectionVersionSxaFullPath;

        public SelectedIntersectionVersionViewModel(string exportedIntersectionVersionSxaFullPath)
        {
            _exportedIntersectionVersionSxaFullPath = exportedIntersectionVersionSxaFullPath;
            SivName = Path.GetFileNameWithoutExtension(exportedIntersectionVersionSxaFullPath);
            OnPropertyChanged(nameof(CanCompare));
        }

        public string SivName { get; }

        /// <summary>
        /// Constant true, unlike SxaFileViewModel, which validates its path on every read.
        /// </summary>
        public bool CanCompare => true;

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public ISxaSource GetSxaSource()
        {
            return new SxaFileSource(new FileInfo(_exportedIntersectionVersionSxaFullPath));
        }
    }
}
