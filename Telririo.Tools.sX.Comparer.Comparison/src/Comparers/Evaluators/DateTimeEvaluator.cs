/*
 * Turns a reported text difference into equality when both values parse as DateTime and denote the
 * same moment. Its parameters follow XMLUnit's DifferenceEvaluator shape: the comparison and the
 * outcome so far.
 */
using System;
using Org.XmlUnit.Diff;

namespace Telririo.Tools.sX.Comparer.Comparison.Comparers.Evaluators
{
    public class DateTimeEvaluator
    {
        private const string TimeOfDayElementName = @"TimeOfDay";
        public ComparisonResult Evaluate(Org.XmlUnit.Diff.Comparison comparison, ComparisonResult outcome)
        {
            // Results that are already equal pass through untouched, so this evaluator only
            // relaxes differences.
            if (outcome == ComparisonResult.EQUAL) return outcome;
            var controlNode = comparison.ControlDetails.Target;
            var testNode = comparison.TestDetails.Target;
            if (comparison.Type == ComparisonType.TEXT_VALUE
                && DateTime.TryParse(controlNode.Value, out var expectedDateTime)
                && DateTime.TryParse(testNode.Value, out var actualDateTime))
            {
                var expectedDateTimeValue = DateTime.SpecifyKind(expectedDateTime, DateTimeKind.Utc);
                var actualDateTimeValue = DateTime.SpecifyKind(actualDateTime, DateTimeKind.Utc);
                if (expectedDateTimeValue.Equals(actualDateTimeValue))
                {
                    return ComparisonResult.EQUAL;
                }

                // Inside TimeOfDay elements only the clock time counts, so two values on different
                // days, both at 08:30:00, compare equal.
                if (controlNode.ParentNode?.LocalName.Equals(TimeOfDayElementName) == true 
                    && testNode.ParentNode?.LocalName.Equals(TimeOfDayElementName) == true 
                    && expectedDateTime.TimeOfDay == actualDateTime.TimeOfDay)
                {
                    return ComparisonResult.EQUAL;
                }
            }

            return outcome;
        }
    }
}
