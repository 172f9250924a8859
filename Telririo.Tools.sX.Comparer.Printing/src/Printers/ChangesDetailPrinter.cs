/*
 * Prints the changes-in-detail section after the main page. Under a level-2 heading it walks the
 * report elements in order and dispatches on their runtime type. Headers become level-3 headings,
 * categories become indented lines with a bold change count, and tables are built from their rows
 * and inserted one indent deeper than their nesting.
 */
using System;
using System.Collections.Generic;
using Telririo.Common.PrintingX.Document;
using Telririo.Common.PrintingX.Document.Elements.Table;
using Telririo.Common.PrintingX.Document.Elements.Table.Column;
using Telririo.Tools.sX.Comparer.Localization.Resources;
using Telririo.Tools.sX.Comparer.Printing.Model.Report;
using Bold = DocumentFormat.OpenXml.Wordprocessing.Bold;
using RunProperties = DocumentFormat.OpenXml.Wordprocessing.RunProperties;

namespace Telririo.Tools.sX.Comparer.Printing.Printers
{
    public class ChangesDetailPrinter : IChangesDetailPrinter
    {
        public void Print(IPrintingDocument printingDocument, IEnumerable<IPrintableElement> printElements)
        {
            printingDocument.InsertHeader(HeaderLevel.Level2, Resources.Print_Changes_in_detail);

            foreach (var printableElement in printElements)
            {
                switch (printableElement)
                {
                    case HeaderPrintableElement headerPrintableElement:
                        printingDocument.InsertHeader(HeaderLevel.Level3, headerPrintableElement.Text);
                        break;
                    case CategoryPrintableElement categoryPrintableElement:
                        // ToString honours ShouldPrintState here, unlike the overview, which
                        // always shows the state symbol.
                        printingDocument.InsertIndentedText(categoryPrintableElement.NestedLevel, categoryPrintableElement.ToString());
                        // The count is appended as a separate bold run in the same paragraph; for
                        // a null count the appended text is empty.
                        printingDocument.AppendTextToCurrentParagraph(categoryPrintableElement.GetNumberOfChangesString()).RunProperties =
                            new RunProperties(new Bold());
                        break;
                    case TablePrintableElement tablePrintableElement:
                        InsertTable(printingDocument, tablePrintableElement);
                        break;
                    default:
                        // Any element type other than these three stops the printout.
                        throw new NotImplementedException($"Printing is not implemented for {printableElement.GetType()}");
                }
            }
        }

        private static void InsertTable(IPrintingDocument printingDocument, TablePrintableElement table)
        {
            var definition = CreateTableDefinition(table);
            // For a table at NestedLevel 1 the indent is 2, placing it one step inside a category
            // line at level 1.
            printingDocument.InsertIndentedTable(table.NestedLevel + 1, definition).SetWidth(0);
        }

        private static TableDefinition CreateTableDefinition(TablePrintableElement table)
        {
            var columnsDefinition = new DefaultTableColumnsDefinition(table.ColumnNames)
                {
                    UseVerticalHeaderText = false
                };

            // Column widths adapt to cell content.
            var definition = new TableDefinition(columnsDefinition)
                {
                    AutoAdapt = TableAutoAdapt.Content
                };

            foreach (var tableRow in table.TableRows)
            {
                definition.AddNewRow(tableRow);
            }

            return definition;
        }
    }
}
