/*
 * Declares one method that takes an XDocument and returns nothing.
 */
using System.Xml.Linq;

namespace Telririo.Tools.sX.Comparer.Comparison.Preparers
{
    public interface IDocumentPreparer
    {
        void Prepare(XDocument hlcBase);
    }
}
