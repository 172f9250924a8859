/*
 * Reads the current culture. Setting it makes the value both the formatting culture and the UI
 * culture for the calling thread.
 */
using System.Collections.Generic;
using System.Globalization;
using Telririo.Tools.sX.Comparer.Localization.Api.Cultures;

namespace Telririo.Tools.sX.Comparer.Localization.Cultures
{
    public class CurrentCultureHandler : ICurrentCultureHandler
    {
        public CultureInfo CultureInfo
        {
            get => CultureInfo.CurrentCulture;
            set
            {
                CultureInfo.CurrentUICulture = CultureInfo.CurrentCulture = value;
            }
        }
    }
}
