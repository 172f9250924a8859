/*
 * Mutable struct mirroring one differences group in JSON. Its lists stay null when absent from the
 * file.
 */
using System.Collections.Generic;

namespace Telririo.Tools.sX.Comparer.Report.Configuration.Model.Json
{
    public struct DifferencesGroup
    {
        public string DescriptionLocalizationKey { get; set; }

        public List<string> DescriptionXPathSelectors { get; set; }

        public List<string> GroupRules { get; set; }
    }
}
