/*
 * Describes a controller as a comparison target: its address plus one of two credential view
 * models, chosen by the mutually exclusive Simple and Certificate flags. One uses a user name and
 * password, the other a certificate. Property changes raised by either credential view model are
 * re-raised here under the same name, so listeners on this object see, for example, the active
 * credentials' CanCompare change. GetSxaSource hands the controller address to whichever
 * credential view model is active, and Dispose detaches the forwarding handlers attached in the
 * constructor.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Telririo.Tools.sX.Comparer.CompareModel.Converter.Model.SxaSource;
using Telririo.Tools.sX.Comparer.ViewModel.Exceptions;
using Telririo.Tools.sX.Comparer.ViewModel.Interfaces;

namespace Telririo.Tools.sX.Comparer.ViewModel
{
    public sealed class ControllerViewModel :
        IControllerTargetViewModel, IDisposable
    {
        #region Construction

        public ControllerViewModel(ISimpleCredentialsViewModel simpleCredentialsViewModel,
            ICredentialsViewModel certificateCredentialsViewModel)
        {
            _simpleCredentialsViewModel = simpleCredentialsViewModel;
            _certificateCredentialsViewModel = certificateCredentialsViewModel;

            // Both are subscribed whatever the active mode, so edits in the hidden credentials
            // also raise events here.
            _simpleCredentialsViewModel.PropertyChanged += PropagatePropertyChangedHandler;
            _certificateCredentialsViewModel.PropertyChanged += PropagatePropertyChangedHandler;
        }

        #endregion

        #region GUI access

        // ReSharper disable once UnusedMember.Global (GUI)
        public string ControllerAddress
        {
            get => _controllerAddress;
            set
            {
                _controllerAddress = value;
                OnPropertyChanged(nameof(ControllerAddress));
                OnPropertyChanged(nameof(CanCompare));
            }
        }

        // ReSharper disable once UnusedMember.Global (GUI)
        public bool Certificate
        {
            get => _certificate;
            set
            {
                // Only true is applied; the two flags act as radio buttons, so this one is cleared
                // by setting Simple to true, and setting false does nothing.
                if (value)
                {
                    _certificate = value;
                    OnPropertyChanged(nameof(Certificate));
                    OnPropertyChanged(nameof(Simple));
                    // Switching mode swaps the object returned by CredentialsViewModel and can
                    // change CanCompare, so both are announced.
                    OnPropertyChanged(nameof(CredentialsViewModel));
                    OnPropertyChanged(nameof(CanCompare));
                }
            }
        }

        // ReSharper disable once UnusedMember.Global (GUI)
        public bool Simple
        {
            get => !_certificate;
            set
            {
                if (value)
                {
                    _certificate = !value;
                    OnPropertyChanged(nameof(Simple));
                    OnPropertyChanged(nameof(Certificate));
                    OnPropertyChanged(nameof(CredentialsViewModel));
                    OnPropertyChanged(nameof(CanCompare));
                }
            }
        }

        // ReSharper disable once UnusedMember.Global (GUI)
        public ICredentialsViewModel CredentialsViewModel => _certificate ? _certificateCredentialsViewModel : _simpleCredentialsViewModel;

        #endregion

        #region Propagate property changed events

        private void PropagatePropertyChangedHandler(object sender, PropertyChangedEventArgs args)
        {
            // The name is passed on unchanged, so a child's CanCompare arrives here as this
            // object's CanCompare.
            OnPropertyChanged(args.PropertyName);

        }
        #endregion


        #region INofityPropertyChanged

        public event PropertyChangedEventHandler? PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region ICompareMethodViewModel

        #region CanCompare

        /// <summary>
        /// Needs a non-empty address and valid active credentials; an address that is entered but
        /// no selected certificate in certificate mode gives false.
        /// </summary>
        public bool CanCompare => !String.IsNullOrEmpty(ControllerAddress) && CredentialsViewModel.CanCompare;

        #endregion

        #endregion

        #region ISxaSourceProvider

        public ISxaSource GetSxaSource()
        {
            if (CanCompare)
            {
                // The controller address becomes the host identifier of the readout source.
                return CredentialsViewModel.GetSxaSourceAccordingToCredentials(ControllerAddress);
            }

            throw new GetSxaSourceBeforeCanCompareException();
        }

        #endregion

        #region IDisposable

        public void Dispose()
        {
            _certificateCredentialsViewModel.PropertyChanged -= PropagatePropertyChangedHandler;
            _simpleCredentialsViewModel.PropertyChanged -= PropagatePropertyChangedHandler;
        }

        #endregion

        #region Fields

        private readonly ISimpleCredentialsViewModel _simpleCredentialsViewModel;
        private readonly ICredentialsViewModel _certificateCredentialsViewModel;

        /// <summary>
        /// False by default, so the user name and password credentials are active at first.
        /// </summary>
        private bool _certificate;
        #endregion

        private string _controllerAddress = "";
    }
}
