/*
 * Maps a translation key to the form used for resource lookup.
 */
using System.Collections.Generic;

namespace Telririo.Tools.sX.Comparer.Localization.Common
{
    public interface ITranslationKeyNormalizer
    {
        string Normalize(string translationKey);
    }
}
