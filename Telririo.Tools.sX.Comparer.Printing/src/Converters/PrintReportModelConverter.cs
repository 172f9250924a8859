/*
 * Flattens two difference trees into an ordered list of printable elements: file differences
 * first, then controller-configuration (Hlc base) categories, each section opened by a header only
 * when it has nodes. Each tree is walked depth first, emitting a category row before its children,
 * whose level is one deeper; levels start at 1 under the header. In the Hlc base tree a category's
 * leaf rows become a table placed one level above that category. A category with an empty name and
 * no children is printed only as its table. Node types not matched by the switches throw
 * NotImplementedException.
 */
using System.Collections.Generic;
using System.Linq;
using Telririo.Tools.sX.Comparer.Localization.Resources;
using Telririo.Tools.sX.Comparer.Printing.Model.Report;
using Telririo.Tools.sX.Comparer.ReportModel;
using Telririo.Tools.sX.Comparer.ReportModel.Files;
using Telririo.Tools.sX.Comparer.ReportModel.HlcBase;

namespace Telririo.Tools.sX.Comparer.Printing.Converters
{
    public class PrintReportModelConverter : IPrintReportModelConverter
    {
        /// <summary>
        /// Level of the top nodes in each section; the section header sits above them.
        /// </summary>
        private const int InitialNestedLevel = 1;

        /// <summary>
        /// Concat keeps every file-difference element ahead of every Hlc base element, and ToList
        /// hands the caller a materialized list.
        /// </summary>
        public IReadOnlyCollection<IPrintableElement> Convert(IReadOnlyCollection<ITreeNode> filesDifferences, IReadOnlyCollection<ICategoryTreeNode> hlcBaseCategories)
        {
            return ConvertFilesDifferences(filesDifferences)
                .Concat(ConvertHlcBaseDifferences(hlcBaseCategories)).ToList();
        }

        private IEnumerable<IPrintableElement> ConvertFilesDifferences(IReadOnlyCollection<ITreeNode> filesDifferences)
        {
            // An empty tree yields nothing at all, not even the header, so the report never shows
            // an empty section.
            if (filesDifferences.Any())
            {
                return new IPrintableElement[] { new HeaderPrintableElement(Resources.Report_TrafficActuationFiles) }
                    .Concat(ConvertFilesDifferences(filesDifferences, InitialNestedLevel));
            }

            return Enumerable.Empty<IPrintableElement>();
        }

        /// <summary>
        /// Pre-order walk: a node's row is added before the rows of its nested categories, so
        /// parents always precede their children in the output.
        /// </summary>
        private IEnumerable<IPrintableElement> ConvertFilesDifferences(IEnumerable<ITreeNode> filesDifferences, int nestedLevel)
        {
            var printableElements = new List<IPrintableElement>();
            foreach (ITreeNode node in filesDifferences)
            {
                switch (node)
                {
                    // Switch patterns are tested in order, so a node matching ParCategoryTreeNode
                    // never reaches the CategoryTreeNode case; its row has a null differences
                    // count and nothing below it is visited.
                    case ParCategoryTreeNode parCategoryNode:
                        printableElements.Add(new CategoryPrintableElement(nestedLevel, null, parCategoryNode.CategoryName, parCategoryNode.State));
                        break;
                    case CategoryTreeNode categoryNode:
                        printableElements.Add(new CategoryPrintableElement(nestedLevel, categoryNode.DifferencesCount, categoryNode.CategoryName, categoryNode.State));
                        // Example: a level 1 category with two nested categories gives its own row
                        // at 1, then each child at 2, each followed by its own descendants.
                        if (categoryNode.NestedCategories.Any())
                        {
                            printableElements.AddRange(ConvertFilesDifferences(categoryNode.NestedCategories, nestedLevel + 1));
                        }

                        break;
                    default:
                        // Any other node type aborts the whole conversion rather than being
                        // skipped.
                        throw new System.NotImplementedException($"File differences conversion to print model is not supported for type: {node.GetType()}");
                }
            }

            return printableElements;
        }

        private IEnumerable<IPrintableElement> ConvertHlcBaseDifferences(IReadOnlyCollection<ICategoryTreeNode> hlcBaseCategories)
        {
            if (hlcBaseCategories.Any())
            {
                return new IPrintableElement[] { new HeaderPrintableElement(Resources.Report_ControllerConfiguration) }
                    .Concat(ConvertHlcBaseDifferences(hlcBaseCategories, InitialNestedLevel));
            }

            return Enumerable.Empty<IPrintableElement>();
        }

        private IEnumerable<IPrintableElement> ConvertHlcBaseDifferences(IEnumerable<ICategoryTreeNode> hlcBaseCategories, int nestedLevel)
        {
            var printableElements = new List<IPrintableElement>();
            foreach (var node in hlcBaseCategories)
            {
                // Hidden categories get a row with the constructor that takes no state flag and
                // are not recursed into.
                switch (node)
                {
                    case HiddenCategoryTreeNode hiddenCategoryNode:
                        printableElements.Add(new CategoryPrintableElement(nestedLevel, hiddenCategoryNode.DifferencesCount, hiddenCategoryNode.CategoryName, hiddenCategoryNode.State));
                        break;
                    case CategoryTreeNode categoryNode:
                        // Appends straight into the shared list, since one category may add a
                        // table, its own row and a whole subtree.
                        ConvertCategoryNode(nestedLevel, categoryNode, printableElements);
                        break;
                    default:
                        throw new System.NotImplementedException($"Hlc base differences conversion to print model is not supported for type: {node.GetType()}");
                }
            }

            return printableElements;
        }

        private void ConvertCategoryNode(int nestedLevel, CategoryTreeNode categoryNode, List<IPrintableElement> printableElements)
        {
            // Each leaf becomes one table row of three cells in this order: source, target,
            // differences count.
            if (categoryNode.ParentCategoryLeafs.Any())
            {
                printableElements.Add(
                    new TablePrintableElement(
                        SetTableNestedLevelToSameValueAsParent(nestedLevel),
                        categoryNode.ParentCategoryLeafs.Select(leaf =>
                            new object[] { leaf.Source, leaf.Target, leaf.DifferencesCount }).ToList()));

                if (CategoryContainsOnlyTableData(categoryNode))
                {
                    // Table print is descended as 'sibling' of a category so all the other table data 
                    // are implicitly contained in the table data of the 'sibling' category.
                    return;
                }
            }

            // Example: a category at level 2 whose single child is table-only gets its row at 2;
            // the recursion puts the child at 3, and its table lands at max(1, 3 - 1) = 2, the
            // parent's level.
            if (CategoryContainsChildCategoryWithTableData(categoryNode))
            {
                printableElements.Add(CreateCategoryPrintableElement(categoryNode, nestedLevel, true));
                printableElements.AddRange(ConvertHlcBaseDifferences(categoryNode.NestedCategories, nestedLevel + 1));
            }
            else if (categoryNode.NestedCategories.Any())
            {
                printableElements.Add(CreateCategoryPrintableElement(categoryNode, nestedLevel, true));
                printableElements.AddRange(ConvertHlcBaseDifferences(categoryNode.NestedCategories, nestedLevel + 1));
            }
            else
            {
                // A category with no leaves and no nested categories still gets its own row with
                // the state shown.
                printableElements.Add(CreateCategoryPrintableElement(categoryNode, nestedLevel, true));
            }
        }

        /// <summary>
        /// True only when there is exactly one nested category and that one is table-only.
        /// </summary>
        private static bool CategoryContainsChildCategoryWithTableData(CategoryTreeNode categoryNode)
        {
            // Case for Table "C" - characteristic curves
            // CURVE 0
            //   |- TABLE 
            // Current category
            // CURVE 1
            //   |- TABLE 
            // Other category
            return categoryNode.NestedCategories.Count() == 1 && CategoryContainsOnlyTableData(categoryNode.NestedCategories.Single());
        }

        /// <summary>
        /// Example: level 1 gives max(1, 0) = 1, so the table never climbs to the header's level;
        /// level 3 gives 2.
        /// </summary>
        private static int SetTableNestedLevelToSameValueAsParent(int nestedLevel)
        {
            // First level is 1 because of Header. If Nested level is 1 table level stays at 1.
            return System.Math.Max(InitialNestedLevel, nestedLevel - 1);
        }

        /// <summary>
        /// Used both to skip the category row after its table and to detect the single table-only
        /// child.
        /// </summary>
        private static bool CategoryContainsOnlyTableData(ICategoryTreeNode categoryNode)
        {
            // Case for Table "X" - flexlist
            // FLEXLIST
            //   |- TABLE 
            return categoryNode.CategoryName == string.Empty && !categoryNode.NestedCategories.Any();
        }

        private static CategoryPrintableElement CreateCategoryPrintableElement(ICategoryTreeNode categoryNode, int nestedLevel, bool shouldPrintState)
        {
            // Forwards the caller's flag; every call in this class passes true.
            return new CategoryPrintableElement(nestedLevel, categoryNode.DifferencesCount, categoryNode.CategoryName, categoryNode.State, shouldPrintState);
        }
    }
}
