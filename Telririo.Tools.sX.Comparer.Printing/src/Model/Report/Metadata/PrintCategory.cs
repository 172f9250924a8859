/*
 * Named node of the metadata print tree whose Items, empty at start, may hold nested categories or
 * properties.
 */
using System.Collections.Generic;

namespace Telririo.Tools.sX.Comparer.Printing.Model.Report.Metadata
{
    internal class PrintCategory : IPrintItem
    {
        public string Name { get; }
        public ICollection<IPrintItem> Items { get; } = new List<IPrintItem>();

        public PrintCategory(string name)
        {
            Name = name;
        }
    }
}
