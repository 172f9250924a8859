/*
 * Root of the metadata print tree, holding its top-level categories.
 */
using System.Collections.Generic;

namespace Telririo.Tools.sX.Comparer.Printing.Model.Report.Metadata
{
    public class PrintMetadata
    {
        internal ICollection<PrintCategory> Categories { get; } = new List<PrintCategory>();
    }
}
