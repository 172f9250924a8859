/*
 * Mutable struct for the root of configuration.json, holding the top-level categories.
 */
using System.Collections.Generic;

namespace Telririo.Tools.sX.Comparer.Report.Configuration.Model.Json
{
    public struct Configuration
    {
        public List<Category> Categories { get; set; }
    }
}
