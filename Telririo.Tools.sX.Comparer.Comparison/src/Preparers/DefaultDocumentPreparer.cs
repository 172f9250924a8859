/*
 * A preparer that leaves the document unchanged.
 */
using System.Xml.Linq;

namespace Telririo.Tools.sX.Comparer.Comparison.Preparers
{
    class DefaultDocumentPreparer : IDocumentPreparer
    {
        public void Prepare(XDocument hlcBase)
        {
        }
    }
}
