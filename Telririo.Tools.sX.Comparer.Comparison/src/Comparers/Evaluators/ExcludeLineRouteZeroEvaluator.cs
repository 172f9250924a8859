/*
 * Ignores differences caused by an ExcludeLineRouteZero element holding its default value, false
 * or 0. A child-count mismatch on PublicTransport is recounted without such elements. A child
 * present on only one side is ignored when it is such an element.
 */
using System;
using System.Linq;
using System.Xml;
using Org.XmlUnit.Diff;

namespace Telririo.Tools.sX.Comparer.Comparison.Comparers.Evaluators
{
    internal class ExcludeLineRouteZeroEvaluator
    {
        private const string PublicTransport = "PublicTransport";
        private const string ExcludeLineRouteZero = "ExcludeLineRouteZero";

        public ComparisonResult Evaluate(Org.XmlUnit.Diff.Comparison comparison, ComparisonResult outcome)
        {
            if (outcome == ComparisonResult.EQUAL) return outcome;

            var controlNode = comparison.ControlDetails.Target;
            var testNode = comparison.TestDetails.Target;

            if (comparison.Type == ComparisonType.CHILD_NODELIST_LENGTH &&
                (controlNode.Name == PublicTransport || testNode.Name == PublicTransport))
            {
                var control = controlNode.ChildNodes.Cast<XmlNode>()
                                         .Where(node => !IsDefaultExcludeLineRouteZeroNode(node));

                var test = testNode.ChildNodes.Cast<XmlNode>()
                                   .Where(node => !IsDefaultExcludeLineRouteZeroNode(node));

                // Example: control PublicTransport has three children, one being
                // ExcludeLineRouteZero set to false, and test has the other two. The counts are 2
                // and 2, so the result is EQUAL.
                if (control.Count() == test.Count())
                    return ComparisonResult.EQUAL;
            }

            // The missing-node checks below apply only to child lookups; every other comparison
            // type keeps its outcome.
            if (comparison.Type != ComparisonType.CHILD_LOOKUP)
                return outcome;

            if (controlNode == null && IsDefaultExcludeLineRouteZeroNode(testNode)) return ComparisonResult.EQUAL;
            if (testNode == null && IsDefaultExcludeLineRouteZeroNode(controlNode)) return ComparisonResult.EQUAL;

            return outcome;
        }

        private static bool IsDefaultExcludeLineRouteZeroNode(XmlNode node)
        {
            if (!node.Name.Equals(ExcludeLineRouteZero))
                return false;

            // bool.TryParse ignores case, so "False" also counts as default. Any other text, such
            // as "1" or "yes", is not default.
            if (bool.TryParse(node.InnerText, out var boolValue))
                return !boolValue;

            if (int.TryParse(node.InnerText, out var intValue))
                return intValue == 0;

            return false;
        }
    }
}
