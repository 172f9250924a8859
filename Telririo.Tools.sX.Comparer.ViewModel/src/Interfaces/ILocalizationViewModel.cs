using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Input;
using Telririo.Tools.sX.Comparer.ViewModel.Localization;

namespace Telririo.Tools.sX.Comparer.ViewModel.Interfaces
{
    /// <summary>
    /// Setting SelectedLanguage while IsEditable is false throws InvalidOperationException.
    /// </summary>
    public interface ILocalizationViewModel
    {
        event Action<CultureInfo> LanguageChanged;

        ICommand SetLanguageCommand { get; }

        /// <summary>
        /// Used to enable / disable language selection. E.g. by the user is not authorized.
        /// </summary>
        bool IsEditable { get; }

        LanguageViewModel SelectedLanguage { get; set; }

        /// <summary>
        /// Never empty after construction; the current culture is added when no language is
        /// available.
        /// </summary>
        ICollection<LanguageViewModel> AvailableLanguages { get; }
    }
}
