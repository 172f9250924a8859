/*
 * Describes one category line of the report, which printers indent by NestedLevel. ToString gives
 * the plain name unless ShouldPrintState is set, while ToStringWithState always prefixes a
 * checkmark or warning symbol chosen from CompareState. The change count is formatted separately
 * so printers can append it as its own bold run.
 */
using Telririo.Tools.sX.Comparer.ReportModel;

namespace Telririo.Tools.sX.Comparer.Printing.Model.Report
{
    public class CategoryPrintableElement : IPrintableElement
    {
        protected const string CheckmarkSymbol = "✔";
        protected const string WarningSymbol = "⚠\uFE0F";

        public string CategoryName { get; }
        public int? NumberOfChanges { get; }
        public int NestedLevel { get; }
        public CompareState CompareState { get; }
        public bool ShouldPrintState { get; }

        public CategoryPrintableElement(int nestedLevel, int? numberOfChanges, string categoryName, CompareState compareState, bool shouldPrintState = false)
        {
            NestedLevel = nestedLevel;
            NumberOfChanges = numberOfChanges;
            CategoryName = categoryName;
            CompareState = compareState;
            ShouldPrintState = shouldPrintState;
        }

        public override string ToString() => ShouldPrintState ? ToStringWithState() : CategoryName;

        public string ToStringWithState() => $"{GetSymbolAccordingToWarningState()} {CategoryName}";

        /// <summary>
        /// A count of 3 yields " (3)" with a leading space; a null count yields an empty string, so
        /// nothing visible is appended.
        /// </summary>
        public string GetNumberOfChangesString() => NumberOfChanges.HasValue ? $" ({NumberOfChanges})" : string.Empty;

        /// <summary>
        /// Any state other than Unchanged is marked with the warning symbol.
        /// </summary>
        protected string GetSymbolAccordingToWarningState() => CompareState == CompareState.Unchanged ? CheckmarkSymbol : WarningSymbol;
    }
}
