/*
 * Holds the user name and password for a controller connection and turns them into a readout
 * source. The user identifier starts from the command-line value or, when that is null, from the
 * saved user settings. Both fields are bound to the view, and each change also announces
 * CanCompare. When a source is requested with valid input, the user role is saved to the settings
 * before the source is built, so the next start offers it again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Telririo.Tools.sX.Comparer.CompareModel.Converter.Model.SxaSource;
using Telririo.Tools.sX.Comparer.UserSettings.Service;
using Telririo.Tools.sX.Comparer.ViewModel.Exceptions;
using Telririo.Tools.sX.Comparer.ViewModel.Interfaces;

namespace Telririo.Tools.sX.Comparer.ViewModel
{
    public sealed class ControllerSimpleViewModel : INotifyPropertyChanged, ISimpleCredentialsViewModel
    {
        #region Construction

        public ControllerSimpleViewModel(IUserSettingsService userSettingsService, string sxTransferUserRoleFromCmdLine)
        {
            _userSettingsService = userSettingsService;
            // The ?? operator falls back only on null: an empty command-line value is kept, and
            // CanCompare stays false until a name is typed.
            _userIdentifier = sxTransferUserRoleFromCmdLine ?? _userSettingsService.Load().UserRole;
        }

        #endregion

        #region Bindable properties

        private string? _password = string.Empty;
        private string? _userIdentifier = string.Empty;

        // ReSharper disable once UnusedMember.Global (GUI)
        public string? UserIdentifier
        {
            get => _userIdentifier;
            set
            {
                _userIdentifier = value;
                OnPropertyChanged(nameof(UserIdentifier));
                OnPropertyChanged(nameof(CanCompare));
            }
        }

        // ReSharper disable once UnusedMember.Global (GUI)
        public string? Password
        {
            get => _password;
            set
            {
                _password = value;
                OnPropertyChanged(nameof(Password));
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

        private readonly IUserSettingsService _userSettingsService;

        #region ICredentialsViewModel

        /// <summary>
        /// Both values must be non-empty; for example, a user identifier "operator" with an empty
        /// password gives false.
        /// </summary>
        public bool CanCompare => !String.IsNullOrEmpty(Password) && !String.IsNullOrEmpty(UserIdentifier);

        public ISxaSource GetSxaSourceAccordingToCredentials(string hostIdentifier)
        {
            if (CanCompare)
            {
                // The role is saved before the source is created, so it is kept even if creating
                // the source or the later readout fails.
                _userSettingsService.SaveUserRole(UserIdentifier!);
                return new SxaReadoutSource(hostIdentifier, UserIdentifier!, Password!);
            }


            throw new GetSxaSourceBeforeCanCompareException();
        }

        #endregion
    }
}
