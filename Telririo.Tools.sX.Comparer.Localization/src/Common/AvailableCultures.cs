/*
 * Holds the application's available cultures as a fixed snapshot, taken once at construction, and
 * exposes them for enumeration.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Telririo.Tools.sX.Comparer.Localization.Api.Application.Cultures;
using Telririo.Tools.sX.Comparer.Localization.Api.Common;

namespace Telririo.Tools.sX.Comparer.Localization.Common
{
    public class AvailableCultures : IAvailableCultures
    {
        private readonly IReadOnlyCollection<CultureInfo> _cultures;

        public AvailableCultures(IApplicationCulturesProvider applicationCulturesProvider)
        {
            // Copying to a list here means later enumerations, such as the resolver's dictionary
            // build, repeat no work from the provider.
            _cultures = applicationCulturesProvider.GetAvailableCultures().ToList();
        }

        public IEnumerator<CultureInfo> GetEnumerator()
        {
            return _cultures.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
