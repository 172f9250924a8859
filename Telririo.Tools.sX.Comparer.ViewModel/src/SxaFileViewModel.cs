/*
 * Holds a user-entered .sxa path that can serve as either the source or the target of a
 * comparison. CanCompare runs the injected validator on every read, so it reflects the file system
 * at that moment. GetSxaSource throws unless that check passes.
 */
using Telririo.Tools.sX.Comparer.CompareModel.Converter.Model.SxaSource;
using Telririo.Tools.sX.Comparer.ViewModel.Exceptions;
using Telririo.Tools.sX.Comparer.Localization.Resources;
using Telririo.Tools.sX.Comparer.ViewModel.Interfaces;
using Telririo.Tools.sX.Comparer.ViewModel.Validators;
using System;
using System.ComponentModel;
using System.IO;

namespace Telririo.Tools.sX.Comparer.ViewModel
{
    public sealed class SxaFileViewModel : ISourceViewModel, ITargetViewModel, ISxaSourceProvider, IReportError
    {
        private readonly ISxaFileValidator _validator;

        public SxaFileViewModel(ISxaFileValidator validator)
        {
            _validator = validator;
            // Errors are not shown until a path has been assigned at least once, so the initial
            // empty path produces no message.
            CanReportError = false;
        }

        private string _filePath = "";
        public string FilePath 
        {
            get => _filePath;
            set
            {
                _filePath = value;
                // Once any path has been set, the flag stays true, even if the path is later set
                // to empty.
                CanReportError = true;
                OnPropertyChanged(nameof(FilePath));
                OnPropertyChanged(nameof(CanCompare));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public bool CanCompare => _validator.Validate(FilePath);

        public bool CanReportError { get; private set; }
        public string ErrorMessage => Resources.CouldNotLoadSxaFileErrorMessage;
        /// <summary>
        /// Dismisses only a message that is exactly equal to this view model's own error text.
        /// </summary>
        public Func<string, bool> ShouldDismissErrorMessage => errorMessage => errorMessage == ErrorMessage;

        public ISxaSource GetSxaSource()
        {
            if (CanCompare)
                return new SxaFileSource(new FileInfo(FilePath));
            
            // Callers must see CanCompare as true before asking for a source.
            throw new GetSxaSourceBeforeCanCompareException();
        }
    }
}
