/*
 * Contract for comparing two parsed XML documents, giving each difference with its comparison type
 * and the node details on both sides.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Telririo.Tools.sX.Comparer.Comparison.Result.Api;

namespace Telririo.Tools.sX.Comparer.Comparison.Api
{
    /// <summary>
    /// Compares two XML documents.
    /// </summary>
    public interface IXDocumentComparer
    {
        IEnumerable<IXmlDifference> Compare(XDocument source, XDocument target);
    }
}
