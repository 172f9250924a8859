/*
 * Supplies the fixed names of parameter files whose contents are parsed into instances.
 * ParFilesConverter compares these names ignoring case, and files not listed are only hashed.
 */
using System.Collections.Generic;

namespace Telririo.Tools.sX.Comparer.CompareModel.Converter.Providers
{
    public class ParsableParFilesNamesProvider : IParsableParFilesNamesProvider
    {
        private const string PDMX_PAR = "pdmx.par";
        private const string SL_PAR = "sl.par";
        private const string VS_PLUS_PAR = "vsplus.par";

        private readonly IReadOnlyCollection<string> _parsableParFilesNames = new List<string>
        {
            PDMX_PAR,
            SL_PAR,
            VS_PLUS_PAR,
        };
        
        public IReadOnlyCollection<string> Get() => _parsableParFilesNames;
    }
}
