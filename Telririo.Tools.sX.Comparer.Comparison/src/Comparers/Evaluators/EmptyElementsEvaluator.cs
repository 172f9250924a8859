/*
 * Relaxes XMLUnit differences that come only from empty or whitespace-only content, taking the
 * comparison and the outcome so far like a DifferenceEvaluator.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Org.XmlUnit.Diff;

namespace Telririo.Tools.sX.Comparer.Comparison.Comparers.Evaluators
{
    public class EmptyElementsEvaluator
    {
        public ComparisonResult Evaluate(Org.XmlUnit.Diff.Comparison comparison, ComparisonResult outcome)
        {
            if (outcome == ComparisonResult.EQUAL) return outcome;

            var controlNode = comparison.ControlDetails.Target;
            var testNode = comparison.TestDetails.Target;

            if (comparison.Type == ComparisonType.CHILD_NODELIST_LENGTH)
            {
                // Children whose InnerText is blank are dropped before counting. A control with
                // three children, one of them empty, therefore matches a test with two filled
                // children.
                var controlNodes = controlNode.ChildNodes.Cast<XmlNode>().Where(node => !string.IsNullOrWhiteSpace(node.InnerText))
                    .ToList();
                var testNodes = testNode.ChildNodes.Cast<XmlNode>().Where(node => !string.IsNullOrWhiteSpace(node.InnerText))
                    .ToList();
                if (testNodes.Count == controlNodes.Count)
                {
                    return ComparisonResult.EQUAL;
                }
            }

            // These checks cover a node present on one side only. The difference is ignored when
            // the node that does exist has blank text.
            if (testNode == null && controlNode == null) return ComparisonResult.EQUAL;
            if (testNode == null && string.IsNullOrWhiteSpace(controlNode?.InnerText)) return ComparisonResult.EQUAL;
            if (controlNode == null && string.IsNullOrWhiteSpace(testNode?.InnerText)) return ComparisonResult.EQUAL;

            return outcome;
        }
    }
}
