/*
 * Opens the user manual for a requested language through an injected process starter, falling back
 * to the default culture's manual. The command's parameter is a language code. TryGetManualPath
 * tries that code first and then the default language. When no manual is found, or starting the
 * process throws, the error is logged and UserManualOpenFailed is raised so listeners can inform
 * the user.
 */
using Telririo.Common.Logging;
using Telririo.Tools.sX.Comparer.ViewModel.Interfaces;
using System;
using System.Windows.Input;
using Microsoft.Toolkit.Mvvm.Input;
using Telririo.Tools.sX.Comparer.Localization.Api.Cultures;
using Telririo.Tools.sX.Comparer.Extensions;

namespace Telririo.Tools.sX.Comparer.ViewModel
{
    public class UserManualViewModel : IUserManualViewModel
    {
        private readonly ILogService _logService;
        private readonly IProcessStarter _processStarter;
        private readonly IUserManualProvider _userManualProvider;
        private readonly IDefaultCultureProvider _defaultCultureProvider;
        public ICommand OpenUserManualCommand { get; }
        public event Action UserManualOpenFailed;

        public UserManualViewModel(IUserManualProvider userManualProvider, IDefaultCultureProvider defaultCultureProvider, IProcessStarter processStarter,
            ILogService logService)
        {
            _userManualProvider = userManualProvider;
            _defaultCultureProvider = defaultCultureProvider;
            _processStarter = processStarter;
            _logService = logService;

            // The command can always execute, and a null parameter is accepted.
            OpenUserManualCommand = new RelayCommand<string>(OpenUserManual, _ => true);
        }

        private void OpenUserManual(string languageCode)
        {
            if (!TryGetManualPath(languageCode, out var manualPath))
            {
                _logService.Error("User manual was not found");
                OnUserManualOpenFailed();
            }
            else
            {
                _logService.Info($"User manual was found => '{manualPath}'");

                try
                {
                    _processStarter.Start(manualPath);
                }
                catch (Exception e)
                {
                    _logService.Error("Error during opening user manual", e);
                    OnUserManualOpenFailed();
                }
            }
        }

        /// <summary>
        /// A null or empty code goes straight to the default language with a single lookup. An
        /// unknown code costs two lookups: the requested one and then the default. The result is
        /// false only if the default manual is missing as well.
        /// </summary>
        private bool TryGetManualPath(string languageCode, out string manualPath)
        {
            var defaultLanguageCode = _defaultCultureProvider.CultureInfo.ToLanguageName();

            if (string.IsNullOrEmpty(languageCode))
            {
                _logService.Info($"Manual language was not specified => loading manual for default language => '{defaultLanguageCode}'");
                return _userManualProvider.GetManualPath(defaultLanguageCode, out manualPath);
            }

            _logService.Info($"Loading user manual for language => '{languageCode}'");

            if (_userManualProvider.GetManualPath(languageCode, out manualPath))
                return true;

            _logService.Info($"User manual for language '{languageCode}' was not found => Loading manual for default culture => '{defaultLanguageCode}'");
            return _userManualProvider.GetManualPath(defaultLanguageCode, out manualPath);
        }

        /// <summary>
        /// Virtual so derived classes can change how the failure is signalled; with no subscribers,
        /// nothing happens.
        /// </summary>
        protected virtual void OnUserManualOpenFailed()
        {
            UserManualOpenFailed?.Invoke();
        }
    }
}
