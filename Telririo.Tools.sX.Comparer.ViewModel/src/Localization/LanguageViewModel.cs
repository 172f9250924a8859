/*
 * Wraps a CultureInfo for language selection. The display name is the culture's native name with
 * its first character uppercased, and the identifier comes from ToLanguageName. IsSelected is
 * tracked with change notification. Equality and hashing depend only on CultureInfo, so two
 * instances for the same culture are equal whatever their selection state.
 */
using System.Globalization;
using Telririo.Tools.sX.Comparer.Extensions;
using Telririo.Tools.sX.Comparer.ViewModel.Base;

namespace Telririo.Tools.sX.Comparer.ViewModel.Localization
{
    public class LanguageViewModel : ViewModelBase
    {
        public CultureInfo CultureInfo { get; }
        public string LocalizedLanguageName { get; }
        public string LanguageIdentifier { get; }

        private bool _isSelected;

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (_isSelected == value)
                {
                    return;
                }

                _isSelected = value; 
                OnPropertyChanged();
            }
        }

        public LanguageViewModel(CultureInfo cultureInfo, bool isSelected = false)
        {
            CultureInfo = cultureInfo;
            LocalizedLanguageName = cultureInfo.NativeName.FirstCharToUpper();
            LanguageIdentifier = cultureInfo.ToLanguageName();
            // The field already defaults to false, so passing false raises no notification.
            IsSelected = isSelected;
        }

        /// <summary>
        /// Called only from Equals(object), after null and type checks, so other is never null
        /// here.
        /// </summary>
        protected bool Equals(LanguageViewModel other)
        {
            return CultureInfo.Equals(other.CultureInfo);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Requires an exact runtime type match, so an instance of a derived type never equals
            // a base instance.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((LanguageViewModel) obj);
        }

        public override int GetHashCode()
        {
            return CultureInfo.GetHashCode();
        }
    }
}
