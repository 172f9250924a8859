/*
 * Lets the user pick a client certificate for a controller connection and turns that choice into a
 * readout source. The certificate list is read once from the provider at construction and can be
 * replaced through Certificates. SelectedCertificate drives CanCompare, and
 * GetSxaSourceAccordingToCredentials only succeeds once a certificate is selected. Every change is
 * announced through INotifyPropertyChanged so a bound view can refresh.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Telririo.Shared.Sx.Connection.Certificates;
using Telririo.Tools.sX.Comparer.CompareModel.Converter.Model.SxaSource;
using Telririo.Tools.sX.Comparer.ViewModel.Exceptions;
using Telririo.Tools.sX.Comparer.ViewModel.Interfaces;

namespace Telririo.Tools.sX.Comparer.ViewModel
{
    public sealed class ControllerCertificateViewModel : ICredentialsViewModel, INotifyPropertyChanged
    {
        #region Construction

        private IOrderedEnumerable<X509Certificate2> _certificates;
        private X509Certificate2? _selectedCertificate;

        public ControllerCertificateViewModel(ICertificatesProvider certificatesProvider)
        {
            // The provider is queried only here; the list stays as it is unless Certificates is
            // set later.
            _certificates = certificatesProvider.GetAllCertificates();
        }

        #endregion

        #region GUI Access

        // ReSharper disable once UnusedMember.Global (GUI)
        public IOrderedEnumerable<X509Certificate2> Certificates
        {
            get => _certificates;
            set
            {
                _certificates = value;
                OnPropertyChanged(nameof(Certificates));
            }
        }

        // ReSharper disable once UnusedMember.Global (GUI)
        public X509Certificate2? SelectedCertificate
        {
            get => _selectedCertificate;
            set
            {
                _selectedCertificate = value;
                OnPropertyChanged(nameof(SelectedCertificate));
                // CanCompare is derived from the selection, so its change is announced too;
                // without it a bound compare control would keep its old state.
                OnPropertyChanged(nameof(CanCompare));
            }
        }

        #endregion

        #region INofityPropertyChanged

        public event PropertyChangedEventHandler? PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region ICredentialsViewModel

        public bool CanCompare => SelectedCertificate != null;

        public ISxaSource GetSxaSourceAccordingToCredentials(string hostIdentifier)
        {
            if (CanCompare)
            {
                // The null-forgiving operator relies on the CanCompare check just above.
                return new SxaReadoutSource(hostIdentifier, SelectedCertificate!);
            }

            throw new GetSxaSourceBeforeCanCompareException();
        }

        #endregion
    }
}
