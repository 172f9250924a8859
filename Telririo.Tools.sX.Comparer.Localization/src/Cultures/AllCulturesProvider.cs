/*
 * Supplies every culture the runtime knows, neutral and specific, as the candidates that
 * availability checks then filter.
 */
using System.Collections.Generic;
using System.Globalization;
using Telririo.Tools.sX.Comparer.Localization.Api.Cultures;

namespace Telririo.Tools.sX.Comparer.Localization.Cultures
{
    public class AllCulturesProvider : ISupportedCulturesProvider
    {
        public IEnumerable<CultureInfo> Get()
        {
            return CultureInfo.GetCultures(CultureTypes.AllCultures);
        }
    }
}
