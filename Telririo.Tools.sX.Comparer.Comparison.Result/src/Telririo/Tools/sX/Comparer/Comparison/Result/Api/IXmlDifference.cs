namespace Telririo.Tools.sX.Comparer.Comparison.Result.Api;

/// <summary>
/// A difference found between two XML documents.
/// </summary>
public interface IXmlDifference
{
    ComparisonType ComparisonType { get; }
    IXmlDifferenceDetail Source { get; }
    IXmlDifferenceDetail Target { get; }
}
