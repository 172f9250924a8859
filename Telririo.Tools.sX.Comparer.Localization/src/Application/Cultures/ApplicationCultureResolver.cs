/*
 * Picks the culture the application starts in. It prefers a culture given on the command line,
 * then the language saved in user settings, then the default culture. A candidate is accepted only
 * if its language name, compared case-insensitively, is among the available cultures gathered once
 * in the constructor; otherwise the default culture is returned. A command-line culture that is
 * not available goes straight to the default, without consulting saved settings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Telririo.Tools.sX.Comparer.Localization.Api.Application.Cultures;
using Telririo.Common.Logging;
using Telririo.Tools.sX.Comparer.Extensions;
using Telririo.Tools.sX.Comparer.Localization.Api.Cultures;
using Telririo.Tools.sX.Comparer.Localization.Api.Common;
using Telririo.Tools.sX.Comparer.UserSettings.Service;

namespace Telririo.Tools.sX.Comparer.Localization.Application.Cultures
{
    public class ApplicationCultureResolver : IApplicationCultureResolver
    {
        private readonly CultureInfo _commandLineCulture;
        private readonly ICultureProvider _defaultCultureProvider;
        private readonly IUserSettingsService _userSettingsService;
        private readonly ILogService _logService;
        private readonly Dictionary<string, CultureInfo> _appCulturesCache;

        public ApplicationCultureResolver(
            CultureInfo commandLineCulture,
            ICultureProvider defaultCultureProvider,
            IUserSettingsService userSettingsService,
            IAvailableCultures availableCultures,
            ILogService logService)
        {
            _commandLineCulture = commandLineCulture;
            _defaultCultureProvider = defaultCultureProvider;
            _userSettingsService = userSettingsService;
            _logService = logService;
            // Keyed by the ToLanguageName text with ordinal case-insensitive comparison, so the
            // lookups below ignore letter case. Two available cultures that give the same name
            // would make ToDictionary throw here.
            _appCulturesCache = availableCultures.ToDictionary(ci => ci.ToLanguageName(), ci => ci, StringComparer.OrdinalIgnoreCase);
        }

        public CultureInfo ResolveAppCulture()
        {
            var defaultCulture = _defaultCultureProvider.CultureInfo;
            // A null command-line culture means none was given. A non-null one decides the result
            // alone: if it is unavailable, the default is returned even when settings hold a
            // usable language.
            if (_commandLineCulture != null)
            {
                _logService.Info($"Culture provided via command line => '{_commandLineCulture.ToLanguageName()}'");
                if (_appCulturesCache.ContainsKey(_commandLineCulture.ToLanguageName()))
                {
                    _logService.Info("Culture found in available cultures");
                    return _commandLineCulture;
                }
                
                _logService.Info($"Culture not found in available cultures => using default culture => '{defaultCulture.ToLanguageName()}'");
                return defaultCulture;
            }

            _logService.Info("Culture was not provided via command line => loading from user saved data");


            // Settings are loaded only on this path. A null or empty Language selects the default
            // culture.
            var language = _userSettingsService.Load().Language;
            if (string.IsNullOrEmpty(language))
            {
                _logService.Info($"No culture found in user saved data => using default culture => {defaultCulture.ToLanguageName()}");
                return defaultCulture;
            }
            // The CultureInfo constructor throws for a name the runtime does not recognize, and
            // nothing here catches it.
            var culture = new CultureInfo(language);
            _logService.Info($"Culture '{culture.ToLanguageName()}' found in user saved data");

            if (_appCulturesCache.ContainsKey(culture.ToLanguageName()))
            {
                _logService.Info("Culture found in available cultures");
                return culture;
            }
            
            _logService.Info($"Culture not found in available cultures => using default culture => '{defaultCulture.ToLanguageName()}'");
            return defaultCulture;
        }
    }
}
