using Telririo.Tools.sX.Comparer.Comparison.Result.Api;

namespace Telririo.Tools.sX.Comparer.Comparison.Result;

/// <inheritdoc/>
public record XmlDifference(ComparisonType ComparisonType, IXmlDifferenceDetail Source, IXmlDifferenceDetail Target) : IXmlDifference;
