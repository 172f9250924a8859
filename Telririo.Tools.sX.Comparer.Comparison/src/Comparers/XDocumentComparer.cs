/*
 * Compares two XML documents with XMLUnit and turns each reported difference into an
 * IXmlDifference. Elements are paired by a conditional element selector. Outcomes pass through a
 * chain that starts with XMLUnit's default evaluator and then applies the project's evaluators in
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Telririo.Tools.sX.Comparer.Comparison.Api;
using Telririo.Tools.sX.Comparer.Comparison.Comparers.Evaluators;
using Telririo.Tools.sX.Comparer.Comparison.Extensions;
using Telririo.Tools.sX.Comparer.Comparison.Result.Api;
using Org.XmlUnit.Builder;
using Org.XmlUnit.Diff;

namespace Telririo.Tools.sX.Comparer.Comparison.Comparers
{
    public class XDocumentComparer : IXDocumentComparer
    {

        public IEnumerable<IXmlDifference> Compare(XDocument source, XDocument target)
        {
            Diff documentDifference = CompareXDocuments(source, target);

            if (documentDifference == null || !documentDifference.HasDifferences())
            {
                return Enumerable.Empty<IXmlDifference>();
            }

            return documentDifference.Differences.Select(diff => diff.ToXmlDifference()).ToList();
        }

        private static Diff CompareXDocuments(XDocument sourceXDocument, XDocument targetXDocument)
        {
            // The source is the control and the target is the test, so ControlDetails in the
            // results describe the source and TestDetails describe the target.
            return DiffBuilder.Compare(Input.FromDocument(sourceXDocument))
                .WithTest(Input.FromDocument(targetXDocument))
                .WithAttributeFilter(GetAttributeFilter)
                .WithNodeMatcher(new DefaultNodeMatcher(GetElementSelector()))
                .WithDifferenceEvaluator(DifferenceEvaluators.Chain(DifferenceEvaluators.Default,
                    new EmptyElementsEvaluator().Evaluate,
                    new FractionValuesEvaluator().Evaluate,
                    new DateTimeEvaluator().Evaluate,
                    new ExcludeLineRouteZeroEvaluator().Evaluate))
                .CheckForSimilar()
                .Build();
        }

        /// <summary>
        /// The filter returns false for every attribute, so attributes are left out of the
        /// comparison entirely.
        /// </summary>
        private static bool GetAttributeFilter(XmlAttribute obj)
        {
            return false;
        }

        private static ElementSelector GetElementSelector()
        {
            // Conditions are tried in order and the first that holds decides. An element with a
            // direct child named No, in any case, is paired by that No child's name and text and
            // by its own name.
            return ElementSelectors.ConditionalBuilder()
                .When(HasNestedNodeWithName("No")).ThenUse(ElementSelectors.And(
                    ElementSelectors.ByXPath("./No", ElementSelectors.ByNameAndText),
                    ElementSelectors.ByName))
                .WhenElementIsNamed("SwitchingTimeList").ThenUse(
                    ElementSelectors.ByXPath("./SgRef/RefNo", ElementSelectors.ByNameAndText))
                .WhenElementIsNamed("SwitchingPointList").ThenUse(ByNameAndTextRecSelector.CanBeCompared)
                .ElseUse(ElementSelectors.ByName)
                .Build();
        }

        private static Predicate<XmlElement> HasNestedNodeWithName(string nestedNodeName)
        {
            // ChildNodes holds only direct children, so a No element deeper in the tree does not
            // count.
            return element => element.ChildNodes.Cast<XmlNode>().Any(node =>
                node.Name.Equals(nestedNodeName, StringComparison.OrdinalIgnoreCase));
        }
    }
}
