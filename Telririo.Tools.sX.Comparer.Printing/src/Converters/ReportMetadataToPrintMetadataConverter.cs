/*
 * Turns the report model's metadata tree into the print-side tree that MainPagePrinter renders.
 * The public Convert walks the top-level categories. The private category overload copies the name
 * and converts each item in order: nested categories go back through itself and properties go to
 * the property overload. The output therefore keeps the input's nesting and item order.
 */
using System;
using Telririo.Tools.sX.Comparer.Printing.Model.Report.Metadata;
using Telririo.Tools.sX.Comparer.ReportModel.Metadata;

namespace Telririo.Tools.sX.Comparer.Printing.Converters
{
    public class ReportMetadataToPrintMetadataConverter
    {
        public PrintMetadata Convert(ReportModel.Metadata.Metadata reportPrintMetadata)
        {
            var printMetadata = new PrintMetadata();

            foreach (var reportModelCategory in reportPrintMetadata.Categories)
            {
                printMetadata.Categories.Add(Convert(reportModelCategory));
            }

            return printMetadata;
        }

        private static PrintCategory Convert(ICategory reportCategory)
        {
            PrintCategory printCategory = new PrintCategory(reportCategory.Name);
            foreach (var item in reportCategory.Items)
            {
                // Any item that is neither a category nor a property aborts the whole conversion
                // with an ArgumentException naming its runtime type.
                switch (item)
                {
                    case ReportModel.Metadata.Category category:
                        printCategory.Items.Add(Convert(category));
                        break;
                    case ReportModel.Metadata.Property property:
                        printCategory.Items.Add(Convert(property));
                        break;
                    default:
                        throw new ArgumentException("Invalid metadata type '" + item.GetType().FullName + "'");
                }
            }

            return printCategory;
        }

        private static PrintProperty Convert(ReportModel.Metadata.Property reportProperty)
        {
            return new PrintProperty(reportProperty.Name, reportProperty.Source, reportProperty.Target);
        }
    }
}
