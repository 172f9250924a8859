/*
 * Translates keys through the Resources resource set for the culture reported by the culture
 * handler. Each key first goes through the optional normalizer and is then looked up with
 * ResourceManager, which falls back through parent cultures to the neutral resources. A missing or
 * empty translation, or an exception during lookup, is logged and the key itself is returned.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using Telririo.Tools.sX.Comparer.Localization.Api.Cultures;
using Telririo.Tools.sX.Comparer.Localization.Api.Common;
using Telririo.Tools.sX.Comparer.Localization.Resources;
using Telririo.Common.Logging;

namespace Telririo.Tools.sX.Comparer.Localization.Common
{
    public class TranslationProvider : ITranslationProvider
    {
        private readonly ITranslationKeyNormalizer _translationKeyNormalizer;
        private readonly ICurrentCultureHandler _cultureHandler;
        private readonly ResourceManager _resourceManager;
        private readonly ILogService _logService;

        public TranslationProvider(ITranslationKeyNormalizer translationKeyNormalizer, ICurrentCultureHandler cultureHandler)
        {
            _translationKeyNormalizer = translationKeyNormalizer;
            _cultureHandler = cultureHandler;
            _resourceManager = new ResourceManager(typeof(Resources.Resources));
            _logService = new LogService(nameof(TranslationProvider));
        }

        public string Translate(string key)
        {
            try
            {
                // The normalized key replaces the argument, so the warning and the fallback return
                // show it; with ParObjectsKeyNormalizer, "Label_3_12" returns "Label". If
                // normalization throws, the original key is returned.
                key = NormalizeTranslationKey(key);
                var translation = _resourceManager.GetString(key, _cultureHandler.CultureInfo);
                if (string.IsNullOrEmpty(translation))
                {
                    _logService.Warn($"Failed to find translation for the key: {key}");
                    return key;
                }

                return translation;
            }
            catch (Exception ex)
            {
                _logService.Error($"An exceptiuon occured while accessing translation for key: {key}", ex);
                return key;
            }
        }

        private string NormalizeTranslationKey(string key)
        {
            // A null normalizer, or one that returns null, leaves the key unchanged.
            return _translationKeyNormalizer?.Normalize(key) ?? key;
        }
    }
}
