/*
 * Makes sure an HlcBase document contains SpecialIntervention and a Calendar with
 * HolidaysFloating, adding empty elements where they are missing. A document lacking these then
 * compares like one that has them empty.
 */
using System;
using System.Xml.Linq;

namespace Telririo.Tools.sX.Comparer.Comparison.Preparers
{
    public class HlcBasePreparer : IDocumentPreparer
    {
        public void Prepare(XDocument hlcBase)
        {
            if (hlcBase == null)
            {
                throw new ArgumentNullException(nameof(hlcBase));
            }

            // Each lookup searches all descendants, so an existing element at any depth counts.
            EnsureSpecialInterventionNode(hlcBase);
            EnsureHolidaysFloatingNode(hlcBase);
        }

        public void EnsureSpecialInterventionNode(XDocument document)
        {
            XDocumentProcessor.AddEmptyNodeToParentNodeIfNotExists(document.Root, "SpecialIntervention");
        }

        public void EnsureHolidaysFloatingNode(XDocument document)
        {
            // Calendar is ensured first because HolidaysFloating is searched for and added under
            // it.
            var calendarNode = EnsureCalendarNode(document);
            XDocumentProcessor.AddEmptyNodeToParentNodeIfNotExists(calendarNode, "HolidaysFloating");
        }

        private static XElement EnsureCalendarNode(XDocument document)
        {
            return XDocumentProcessor.AddEmptyNodeToParentNodeIfNotExists(document.Root, "Calendar");
        }
    }
}
