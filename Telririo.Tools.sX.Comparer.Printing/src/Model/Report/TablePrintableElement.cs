/*
 * Holds a changes-detail table with three localized column headers for source, target and changes.
 * Its rows of cells are indented by the detail printer one step past NestedLevel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telririo.Tools.sX.Comparer.Localization.Resources;

namespace Telririo.Tools.sX.Comparer.Printing.Model.Report
{
    public class TablePrintableElement : IPrintableElement
    {
        public object[] ColumnNames { get; } =
            {
                Resources.Report_DataGrid_SourceHeader,
                Resources.Report_DataGrid_TargetHeader,
                Resources.Report_DataGrid_Changes
            };

        public int NestedLevel { get; }
        public IReadOnlyCollection<object[]> TableRows { get; }

        public TablePrintableElement(int nestedLevel, IReadOnlyCollection<object[]> tableRows)
        {
            NestedLevel = nestedLevel;

            // A row with two or four cells, for example, throws ArgumentException, so every stored
            // row matches the three ColumnNames.
            if (tableRows.Any(tableRow => tableRow.Length != ColumnNames.Length))
            {
                throw new ArgumentException(nameof(tableRows));
            }

            TableRows = tableRows;
        }
    }
}
