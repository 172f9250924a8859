/*
 * Produces the list of cultures the application can offer by asking an available-cultures provider
 * which cultures have localized resources for the localization assembly under the application
 * folder. The folder and the assembly name come from their own providers and are logged before the
 * search. The result is never empty: when the search finds nothing, a one-element list holding the
 * default culture is returned instead, so consumers such as AvailableCultures always get at least
 * one entry.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Telririo.Tools.sX.Comparer.Localization.Api.Application.Cultures;
using Telririo.Common.Logging;
using Telririo.Tools.sX.Comparer.Extensions;
using Telririo.Tools.sX.Comparer.Localization.Api.Application;
using Telririo.Tools.sX.Comparer.Localization.Api.Cultures;
using Telririo.Tools.sX.Comparer.Localization.Api.Common;

namespace Telririo.Tools.sX.Comparer.Localization.Application.Cultures
{
    public class ApplicationCulturesProvider : IApplicationCulturesProvider
    {
        private readonly ILogService _logService;
        private readonly IAvailableCulturesProvider _availableCulturesProvider;
        private readonly IApplicationFolderProvider _applicationFolderProvider;
        private readonly ILocalizationAssemblyNameProvider _localizationAssemblyNameProvider;
        private readonly IDefaultCultureProvider _defaultCultureProvider;

        public ApplicationCulturesProvider(
            IAvailableCulturesProvider availableCulturesProvider,
            IApplicationFolderProvider applicationFolderProvider,
            ILocalizationAssemblyNameProvider localizationAssemblyNameProvider,
            IDefaultCultureProvider defaultCultureProvider,
            ILogService logService)
        {
            _availableCulturesProvider = availableCulturesProvider;
            _applicationFolderProvider = applicationFolderProvider;
            _localizationAssemblyNameProvider = localizationAssemblyNameProvider;
            _defaultCultureProvider = defaultCultureProvider;
            _logService = logService;
        }

        public IEnumerable<CultureInfo> GetAvailableCultures()
        {
            var localizationsFolder = GetLocalizationsFolder();
            _logService.Info($"Base folder where available localizations will be loaded from => '{localizationsFolder}'");

            var localizationsAssemblyName = _localizationAssemblyNameProvider.GetLocalizationAssemblyName();
            _logService.Info($"Assembly for which available cultures are being loaded => '{localizationsAssemblyName}'");

            // ToList runs the lazily filtered sequence once. The per-culture file checks and their
            // log lines therefore happen a single time, and the Any check and the return share
            // that result.
            var cultures = _availableCulturesProvider.GetAvailableCultures(localizationsFolder, localizationsAssemblyName).ToList();
            if (cultures.Any())
            {
                _logService.Info($"Found cultures => {string.Join(", ", cultures.Select(culture => culture.ToLanguageName()))}");
                return cultures;
            }

            var defaultCulture = _defaultCultureProvider.CultureInfo;
            _logService.Info($"Any culture was not found => default culture will be used => {defaultCulture.ToLanguageName()}");
            return new List<CultureInfo>() {defaultCulture};
        }

        /// <summary>
        /// Localizations are probed in the application folder itself, not in a subfolder of it.
        /// </summary>
        private string GetLocalizationsFolder()
        {
            return _applicationFolderProvider.Get();
        }
    }
}
