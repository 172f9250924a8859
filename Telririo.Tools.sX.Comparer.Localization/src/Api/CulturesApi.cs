/*
 * Contracts for culture handling: a read-only culture source with a default variant, a handler
 * whose culture can be set, and a source of supported cultures.
 */
using System.Collections.Generic;
using System.Globalization;

namespace Telririo.Tools.sX.Comparer.Localization.Api.Cultures
{
    public interface ICultureProvider
    {
        CultureInfo CultureInfo { get; }
    }

    public interface IDefaultCultureProvider : ICultureProvider
    {
    }

    public interface ICurrentCultureHandler
    {
        CultureInfo CultureInfo { get; set; }
    }

    public interface ISupportedCulturesProvider
    {
        IEnumerable<CultureInfo> Get();
    }
}
