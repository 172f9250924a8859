/*
 * Prints the first page of the report in a fixed order. It adds a centred title, a configuration
 * table comparing source and target intersections, the optional metadata tree, a changes overview
 * limited to shallow levels, and a signature line ending in a page break. The metadata is printed
 * by a recursive method that turns categories holding only properties into tables and categories
 * holding only categories into indented labels. It throws on any other mix.
 */
using System;
using System.Linq;
using Telririo.Common.PrintingX.Document;
using Telririo.Common.PrintingX.Document.DocumentStyle;
using Telririo.Common.PrintingX.Document.Elements.Table;
using Telririo.Common.PrintingX.Document.Elements.Table.Column;
using Telririo.Tools.sX.Comparer.Localization.Resources;
using Telririo.Tools.sX.Comparer.Printing.Model;
using Telririo.Tools.sX.Comparer.Printing.Model.Report;
using Telririo.Tools.sX.Comparer.Printing.Model.Report.Metadata;
using DocumentFormat.OpenXml.Wordprocessing;
using DocumentFormat.OpenXml;
using PrintingParagraph = Telririo.Common.PrintingX.Document.Elements.Paragraph;

namespace Telririo.Tools.sX.Comparer.Printing.Printers
{
    public class MainPagePrinter : IMainPagePrinter
    {
        private const string TelririoBorderlessTable = TelririoPrintingStyle.LEGEND_STYLE_NAME;

        public void Print(IPrintingDocument printingDocument, PrintModel printModel)
        {
            PrintPageTitle(printingDocument);
            PrintHeaderWithTable(printingDocument, printModel);
            PrintMetadata(printingDocument, printModel);
            PrintChangesOverview(printingDocument, printModel);
            PrintSignature(printingDocument);
        }

        private static void PrintPageTitle(IPrintingDocument printingDocument)
        {
            var paragraph = printingDocument.InsertParagraph() as PrintingParagraph;
            paragraph.ParagraphProperties = new ParagraphProperties { Justification = new Justification { Val = JustificationValues.Center } };
            var printedTextRun = printingDocument.AppendTextToCurrentParagraph(Resources.Print_Report_of_sX_compare_result);
            // Open XML font sizes count half-points, so 56 gives 28-point title text.
            printedTextRun.RunProperties = new RunProperties(new FontSize { Val = new StringValue("56") });
            // Empty text adds spacing below the title.
            printingDocument.InsertText(string.Empty);
        }

        private static void PrintHeaderWithTable(IPrintingDocument printingDocument, PrintModel printModel)
        {
            printingDocument.InsertHeader(HeaderLevel.Level2, Resources.Print_Configuration_info);
            printingDocument.InsertTable(CreateHeaderTable(printModel));
            printingDocument.InsertText(string.Empty);
        }

        private static TableDefinition CreateHeaderTable(PrintModel printModel)
        {
            var columnNames = new DefaultTableColumnsDefinition(string.Empty, Resources.Report_DataGrid_SourceHeader, Resources.Report_DataGrid_TargetHeader)
            {
                UseVerticalHeaderText = false
            };

            var headerTable = new TableDefinition(columnNames);
            // One row each for name, number and version, with source values in the middle column
            // and target values in the last.
            headerTable.AddNewRow(Resources.NameOfIntersection, printModel.SourceIntersection.Name, printModel.TargetIntersection.Name);
            headerTable.AddNewRow(Resources.Intersection_number, printModel.SourceIntersection.Number, printModel.TargetIntersection.Number);
            headerTable.AddNewRow(Resources.Version, printModel.SourceIntersection.Version.ToString(), printModel.TargetIntersection.Version.ToString());
            // Uses the printing library's legend style name as the table style.
            headerTable.TableStyle = TelririoBorderlessTable;

            return headerTable;
        }

        private static void PrintMetadata(IPrintingDocument printingDocument, PrintModel printModel)
        {
            var metadata = printModel.Metadata;

            // Null or empty metadata prints nothing at all, not even the metadata heading.
            if (metadata == null)
            {
                return;
            }
            if (!metadata.Categories.Any())
            {
                return;
            }

            printingDocument.InsertHeader(HeaderLevel.Level3, Resources.Report_MetadataHeader);

            foreach (var category in metadata.Categories)
            {
                // Each top-level category gets its own level-4 heading and starts at indent level
                // 1.
                printingDocument.InsertHeader(HeaderLevel.Level4, category.Name);
                PrintCategory(printingDocument, category, 1);
            }
        }

        /// <summary>
        /// Traced example from level 1: take a category whose children are B, holding only
        /// properties, and C, holding category D of properties. It prints B's table at level 1,
        /// then the label C at level 1 and D's table at level 2. A category with no items takes the
        /// first branch and prints nothing, because All is true for an empty list, and a mix of
        /// categories and properties throws.
        /// </summary>
        private static void PrintCategory(IPrintingDocument printingDocument, PrintCategory category, byte level)
        {
            // Check if category contains other categories then recursive call PrintCategory
            if (category.Items.All(item => item is PrintCategory))
            {
                foreach (var item in category.Items)
                {
                    var categoryItem = (PrintCategory)item;
                    // Nested calls keep the current level unless a label is printed for the child.
                    byte newlevel = level;
                    // In case we have other category inside table
                    var allPrintProperty = (categoryItem.Items.All(nestedItem => nestedItem is PrintProperty));
                    // A child holding only properties becomes a table directly; otherwise the
                    // child's name is printed as a label and its content is indented one level
                    // further.
                    if (!allPrintProperty)
                    {
                        printingDocument.InsertIndentedText(level, categoryItem.Name);
                        newlevel++;
                    }

                    PrintCategory(printingDocument, categoryItem, newlevel);
                }
            }
            // Create table with all items
            else if (category.Items.All(item => item is PrintProperty))
            {
                // The first column header carries the category's own name, so a properties-only
                // child needs no separate label.
                var columnNames = new DefaultTableColumnsDefinition(category.Name, Resources.Report_DataGrid_SourceHeader, Resources.Report_DataGrid_TargetHeader)
                {
                    UseVerticalHeaderText = false
                };

                var metadataTable = new TableDefinition(columnNames)
                {
                    AutoAdapt = TableAutoAdapt.Content
                };

                foreach (var item in category.Items)
                {
                    var propertyItem = (PrintProperty)item;
                    // A null source or target value prints as a dash.
                    metadataTable.AddNewRow(propertyItem.Name, propertyItem.SourceValue ?? "-", propertyItem.TargetValue ?? "-");
                }

                var table = printingDocument.InsertIndentedTable(level, metadataTable);
                table.SetWidth(0);
            }
            else
            {
                // Reached when the items are neither all categories nor all properties, such as a
                // mix of both.
                throw new InvalidOperationException("Unexpected items in print category.");
            }
        }

        private static void PrintChangesOverview(IPrintingDocument printingDocument, PrintModel printModel)
        {
            printingDocument.InsertHeader(HeaderLevel.Level2, Resources.Print_Changes_overview);
            printingDocument.InsertText(string.Empty);

            // Tables and deeper categories are filtered out first, so the switch only ever sees
            // headers and categories of level 2 or less.
            var overviewElements = printModel.ReportElements.Where(ShouldPrintInOverview).ToList();

            foreach (var printableElement in overviewElements)
            {
                switch (printableElement)
                {
                    case HeaderPrintableElement headerPrintableElement:
                        printingDocument.InsertHeader(HeaderLevel.Level3, headerPrintableElement.Text);
                        break;
                    case CategoryPrintableElement categoryPrintableElement:
                        // The state symbol is always shown here, regardless of ShouldPrintState.
                        printingDocument.InsertIndentedText(categoryPrintableElement.NestedLevel, categoryPrintableElement.ToStringWithState());
                        printingDocument.AppendTextToCurrentParagraph(categoryPrintableElement.GetNumberOfChangesString()).RunProperties =
                            new RunProperties(new Bold());
                        break;
                    default:
                        throw new NotImplementedException($"Printing of changes overview is not implemented for {printableElement.GetType()}");
                }
            }
        }

        private static void PrintSignature(IPrintingDocument printingDocument)
        {
            // Newline text before the signature line leaves room for a handwritten date and
            // signature.
            printingDocument.InsertText(RepeatNewLines(4));
            printingDocument.InsertText("____________________________________" + RepeatNewLines(1) + Resources.Print_Date_signature);
            // Ends the main page so the detail section, which PrintHandler prints next, starts on
            // a new page.
            printingDocument.InsertPageBreak();
        }

        /// <summary>
        /// For example, a count of 4 yields four consecutive Environment.NewLine strings, and 0
        /// yields an empty string.
        /// </summary>
        private static string RepeatNewLines(int count) => string.Concat(Enumerable.Repeat(Environment.NewLine, count));

        /// <summary>
        /// Headers always pass, a category at NestedLevel 2 passes while one at level 3 appears
        /// only in the detail section, and tables never pass.
        /// </summary>
        private static bool ShouldPrintInOverview(IPrintableElement reportElement) => (reportElement is HeaderPrintableElement) || ((reportElement is CategoryPrintableElement categoryPE) && (categoryPE.NestedLevel <= 2));
    }
}
