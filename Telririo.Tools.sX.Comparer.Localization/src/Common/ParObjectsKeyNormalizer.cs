/*
 * Strips a trailing pair of underscore-separated numbers from translation keys.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Telririo.Tools.sX.Comparer.Localization.Application;

namespace Telririo.Tools.sX.Comparer.Localization.Common
{
    public class ParObjectsKeyNormalizer : ITranslationKeyNormalizer
    {
        /// <summary>
        /// The pattern is unanchored and greedy. For example, "Label_3_12" becomes "Label" and
        /// "A_1_2_3_4" becomes "A_1_2".
        /// </summary>
        private static readonly Regex _keyReplaceRegex = new Regex("(.*)_\\d+_\\d+");

        public string Normalize(string translationKey)
        {            
            return _keyReplaceRegex.Replace(translationKey, "$1");
        }
    }
}
