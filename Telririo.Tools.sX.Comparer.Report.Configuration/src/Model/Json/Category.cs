/*
 * Mutable struct mirroring one category in configuration.json. Nested Categories allow any depth,
 * and properties missing from the JSON stay null or false.
 */
using System.Collections.Generic;

namespace Telririo.Tools.sX.Comparer.Report.Configuration.Model.Json
{
    public struct Category
    {
        public string NameLocalizationKey { get; set; }

        public List<Category> Categories { get; set; }

        public List<DifferencesGroup> DifferencesGroups { get; set; }

        public bool HideDetails { get; set; }
    }
}
