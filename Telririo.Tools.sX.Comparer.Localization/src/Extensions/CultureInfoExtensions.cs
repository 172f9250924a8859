using System.Globalization;

namespace Telririo.Tools.sX.Comparer.Extensions
{
    public static class CultureInfoExtensions
    {
        /// <summary>
        /// The culture's full name ("de", "de-AT"): the language folder, the key of the available
        /// cultures and the saved setting, so that each installed language folder names exactly
        /// one culture.
        /// </summary>
        public static string ToLanguageName(this CultureInfo cultureInfo)
        {
            return cultureInfo.Name;
        }

        public static string FirstCharToUpper(this string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            return char.ToUpper(text[0]) + text.Substring(1);
        }
    }
}
