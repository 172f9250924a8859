/*
 * Supplies the neutral English culture used when no other culture is chosen or available.
 */
using System.Collections.Generic;
using System.Globalization;
using Telririo.Tools.sX.Comparer.Localization.Api.Cultures;

namespace Telririo.Tools.sX.Comparer.Localization.Cultures
{
    public class DefaultCultureProvider : IDefaultCultureProvider
    {
        public CultureInfo CultureInfo { get; } = new CultureInfo("en");
    }
}
