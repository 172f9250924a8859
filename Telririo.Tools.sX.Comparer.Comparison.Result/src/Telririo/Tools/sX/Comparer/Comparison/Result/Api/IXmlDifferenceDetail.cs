using System.Xml;

namespace Telririo.Tools.sX.Comparer.Comparison.Result.Api;

/// <summary>
/// One side of an XML difference: the node, its XPath and its value.
/// </summary>
public interface IXmlDifferenceDetail
{
    XmlNode Target { get; }
    string XPath { get; }
    object Value { get; }
}
