/*
 * Root container of metadata categories, with an empty list by default.
 */
using System.Collections.Generic;

namespace Telririo.Tools.sX.Comparer.ReportModel.Metadata
{
    public class Metadata
    {
        /// <summary>
        /// Builds a new instance on each access, so callers never share one.
        /// </summary>
        public static Metadata Empty => new Metadata();

        public IReadOnlyCollection<ICategory> Categories { get; set; } = new List<ICategory>();
    }
}
