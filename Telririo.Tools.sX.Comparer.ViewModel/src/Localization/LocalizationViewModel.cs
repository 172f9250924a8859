/*
 * Manages the application's language choice. The constructor builds one LanguageViewModel per
 * available culture and selects the one matching the current culture handler's culture. If none
 * matches, it falls back to the first entry, or adds a new entry when the list is empty.
 * SetLanguageCommand works only while editable; it sets SelectedLanguage, which clears the old
 * entry's IsSelected flag, sets the new one's and raises LanguageChanged. The initial selection
 * writes fields directly, so no events fire during construction.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using Microsoft.Toolkit.Mvvm.Input;
using Telririo.Common.Logging;
using Telririo.Tools.sX.Comparer.Localization.Api.Common;
using Telririo.Tools.sX.Comparer.Localization.Api.Cultures;
using Telririo.Tools.sX.Comparer.ViewModel.Base;
using Telririo.Tools.sX.Comparer.ViewModel.Interfaces;

namespace Telririo.Tools.sX.Comparer.ViewModel.Localization
{
    public class LocalizationViewModel
        : ViewModelBase
        , ILocalizationViewModel
    {
        private readonly ILogService _logService;
        private readonly ICurrentCultureHandler _currentCultureHandler;
        private LanguageViewModel _selectedLanguage;

        public ICommand SetLanguageCommand { get; }

        public event Action<CultureInfo> LanguageChanged;

        #region Editability

        /// <summary>
        /// Defaults to true until the constructor copies the provider's value.
        /// </summary>
        private bool _isEditable = true;

        #endregion

        public LocalizationViewModel(IAvailableCultures availableCultures
            , ICurrentCultureHandler currentCultureHandler
            , ILocalizationEditabilityProvider editabilityProvider
            , ILogService logService)
        {
            _logService = logService;
            _currentCultureHandler = currentCultureHandler;
            // Temporary value that SelectLanguage replaces in every branch; this instance is not
            // in AvailableLanguages.
            _selectedLanguage = new LanguageViewModel(currentCultureHandler.CultureInfo);
            // ToList produces a mutable list, which the fallback in SelectLanguage relies on to
            // add a default entry.
            AvailableLanguages = availableCultures
                .Select(ci => new LanguageViewModel(ci))
                .ToList();
            // Runs before IsEditable is assigned; this is fine because SelectLanguage bypasses the
            // guarded SelectedLanguage setter.
            SelectLanguage();
            IsEditable = editabilityProvider.IsEditable;
            // CanExecute simply mirrors IsEditable, so the command is disabled whenever the
            // language is not editable.
            SetLanguageCommand = new RelayCommand<LanguageViewModel>(SetLanguage, 
                _ => IsEditable);
        }

        /// <summary>
        /// Used to enable / disable language selection. E.g. if the user is not authorized.
        /// </summary>
        public bool IsEditable
        {
            get => _isEditable;
            set
            {
                // No equality check, so every assignment raises PropertyChanged.
                _isEditable = value; 
                OnPropertyChanged();
            }
        }

        public LanguageViewModel SelectedLanguage
        {
            get => _selectedLanguage;
            set
            {
                // Throws even when the requested language equals the current one.
                if (!IsEditable)
                {
                    throw new InvalidOperationException("Language cannot be set in not editable mode");
                }

                // Equality is by culture. On a match, the existing instance is kept rather than
                // the one passed in, it is re-marked as selected, and no events are raised.
                if(_selectedLanguage.Equals(value))
                {
                    _selectedLanguage.IsSelected = true;
                    return;
                }
                DeselectPreviousLanguage();
                _selectedLanguage = value;
                _selectedLanguage.IsSelected = true;
                // LanguageChanged is raised before PropertyChanged, so listeners see the new
                // culture first.
                LanguageChanged?.Invoke(value.CultureInfo);
                OnPropertyChanged();
            }
        }

        private void DeselectPreviousLanguage()
        {
            _selectedLanguage.IsSelected = false;
        }

        public ICollection<LanguageViewModel> AvailableLanguages { get; }

        private void SetLanguage(LanguageViewModel languageVm)
        {
            // A null argument is dropped here because the SelectedLanguage setter would
            // dereference it.
            if(languageVm is null)
            {
                return;
            }

            SelectedLanguage = languageVm;
        }

        private void SelectLanguage()
        {
            var currentCulture = _currentCultureHandler.CultureInfo;
            // Matches by CultureInfo equality, as LanguageViewModel.Equals does.
            var initiallySelectedLanguageVm = AvailableLanguages.FirstOrDefault(languageVm => languageVm.CultureInfo.Equals(currentCulture));
            if (initiallySelectedLanguageVm != null)
            {
                SetInitLanguageVm(initiallySelectedLanguageVm);
                return;
            }

            _logService.Error($"Current application language was not found in available application languages!");

            if (AvailableLanguages.Any())
            {
                SetInitLanguageVm(AvailableLanguages.First());
                _logService.Info($"Setting first available language as selected => {_selectedLanguage.LanguageIdentifier}");
            }
            else
            {
                // Adds an entry for the current culture, so AvailableLanguages is never empty
                // after construction.
                var defaultLanguageVm = new LanguageViewModel(currentCulture);
                AvailableLanguages.Add(defaultLanguageVm);
                SetInitLanguageVm(defaultLanguageVm);
                _logService.Info($"No available language was found; Setting default one as selected / available => {_selectedLanguage.LanguageIdentifier}");
            }
        }

        private void SetInitLanguageVm(LanguageViewModel selectedLanguageVm)
        {
            _selectedLanguage = selectedLanguageVm;
            _selectedLanguage.IsSelected = true;
        }
    }
}
