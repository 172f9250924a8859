/*
 * Treats two text values as equal when both parse as decimals of the same value, so "1.50" and
 * "1.5" match. Parsing follows the current culture.
 */
using Org.XmlUnit.Diff;

namespace Telririo.Tools.sX.Comparer.Comparison.Comparers.Evaluators
{
    public class FractionValuesEvaluator
    {
        public ComparisonResult Evaluate(Org.XmlUnit.Diff.Comparison comparison, ComparisonResult outcome)
        {
            if (outcome == ComparisonResult.EQUAL) return outcome;

            var controlNode = comparison.ControlDetails.Target;
            var testNode = comparison.TestDetails.Target;

            // Text that fails to parse on either side leaves the outcome unchanged.
            if (comparison.Type == ComparisonType.TEXT_VALUE &&
                decimal.TryParse(controlNode.Value, out var expectedDecimal) &&
                decimal.TryParse(testNode.Value, out var actualDecimal) && expectedDecimal == actualDecimal)
            {
                return ComparisonResult.EQUAL;
            }

            return outcome;
        }
    }
}
