/*
 * Contracts for choosing the culture the application starts with and for listing the cultures it
 * offers.
 */
using System.Collections.Generic;
using System.Globalization;

namespace Telririo.Tools.sX.Comparer.Localization.Api.Application.Cultures
{
    public interface IApplicationCultureResolver
    {
        CultureInfo ResolveAppCulture();
    }

    public interface IApplicationCulturesProvider
    {
        IEnumerable<CultureInfo> GetAvailableCultures();
    }
}
