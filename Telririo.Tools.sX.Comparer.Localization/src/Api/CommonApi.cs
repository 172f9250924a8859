/*
 * Contracts for localization: finding the cultures available in a probe folder for an assembly,
 * looking up localized and translated text by key, and locating the configured localization path.
 */
using System.Collections.Generic;
using System.Globalization;

namespace Telririo.Tools.sX.Comparer.Localization.Api.Common
{
    public interface IAvailableCultures : IEnumerable<CultureInfo>
    {
    }

    public interface IAvailableCulturesProvider
    {
        IEnumerable<CultureInfo> GetAvailableCultures(string probeFolder, string assemblyName);
    }

    public interface ILocalizationProvider
    {
        string GetLocalization(string key);
    }

    public interface ILocalizationPathProvider
    {
        string GetConfigurationLocalizationPath();
    }

    public interface ITranslationProvider
    {
        string Translate(string key);
    }
}
