/*
 * Contract for supplying the names of the par files that are parsable.
 */
using System.Collections.Generic;

namespace Telririo.Tools.sX.Comparer.CompareModel.Converter.Providers
{
    public interface IParsableParFilesNamesProvider
    {
        IReadOnlyCollection<string> Get();
    }
}
