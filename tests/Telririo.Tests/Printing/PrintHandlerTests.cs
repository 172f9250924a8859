/*
 * Runs a comparison report end to end into a Word file and checks the file against the Open XML
 * schema. The test converts two SXA packages, compares them, and turns the file differences, the
 * hlc base differences and the metadata into report models. It merges these into one print model
 * and prints it with the main page and change detail printers. Validate is shared with the
 * document-level tests: it opens the written file read-only, fails on any schema error and returns
 * the body text that the assertions search.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Validation;
using Telririo.Common.Logging;
using Telririo.Framework.Files;
using Telririo.Tests.Comparison;
using Telririo.Tests.Report;
using Telririo.Tools.sX.Comparer.Localization.Common;
using Telririo.Tools.sX.Comparer.Localization.Cultures;
using Telririo.Tools.sX.Comparer.Printing.Converters;
using Telririo.Tools.sX.Comparer.Printing.Handler;
using Telririo.Tools.sX.Comparer.Printing.Model;
using Telririo.Tools.sX.Comparer.Printing.Printers;
using Telririo.Tools.sX.Comparer.Report.Converter;
using Telririo.Tools.sX.Comparer.Report.Converter.Metadata;
using Telririo.Tools.sX.Comparer.ReportModel;
using Telririo.Tools.sX.Comparer.ReportModel.Metadata;
using Xunit;

namespace Telririo.Tests.Printing
{
    public class PrintHandlerTests
    {
        internal static string Validate(string path)
        {
            using (var document = WordprocessingDocument.Open(path, false))
            {
                // Each error becomes its description plus the XPath of the element at fault; the
                // null-conditional keeps an error without a path from throwing while the message
                // is built.
                var errors = new OpenXmlValidator().Validate(document).Select(e => e.Description + " at " + e.Path?.XPath).ToList();
                // The joined error list is the assertion message, so a failing run shows every
                // schema error at once rather than only the first.
                Assert.True(errors.Count == 0, string.Join(Environment.NewLine, errors));
                // Only the body text comes back, so callers can search for headings and values as
                // one string.
                return document.MainDocumentPart.Document.Body.InnerText;
            }
        }

        [Fact]
        public void ComparisonReportIsPrintedToAValidDocument()
        {
            var source = SxaComparisonTests.Convert(new InMemoryFile("a.sxa", SxaComparisonTests.SourceSxa()));
            var target = SxaComparisonTests.Convert(new InMemoryFile("b.sxa", SxaComparisonTests.TargetSxa()));
            // Both sides come from the shared comparison test data, so the headings and names
            // asserted below depend on those packages.
            var result = SxaComparisonTests.Compare(source, target);
            var files = new FilesCompareResultToReportModelConverter(new TranslationProvider(new ParObjectsKeyNormalizer(), new CurrentCultureHandler()), new LogService("test")).Convert(result).ToList();
            // The hlc base differences are sorted into categories using the configuration found in
            // the test output folder.
            var hlcBase = ReportTests.XmlConverter(AppDomain.CurrentDomain.BaseDirectory).Convert(result.HlcBaseCompareResult).ToList();
            var sourceInfo = new IntersectionInfoModelConverter().Convert(source.HlcBase);
            var targetInfo = new IntersectionInfoModelConverter().Convert(target.HlcBase);
            // One more category holds a category that itself holds only categories.
            var metadata = new MetadataToReportModelConverter().Convert((sourceInfo, source), (targetInfo, target));
            var file = new Category("a.sxa", 3, new List<INode> { new Property("Editor", 3) { Source = "alice", Target = "bob" } });
            // Levels 1, 2 and 3 nest the archive category, the archive contents category and the
            // file category, with one property whose source and target differ.
            metadata.Categories = metadata.Categories.Append(new Category("Archives", 1, new List<INode> { new Category("Archive contents", 2, new List<INode> { file }) })).ToList();
            var model = new PrintModel(sourceInfo, targetInfo, new PrintReportModelConverter().Convert(files, hlcBase))
            {
                Metadata = new ReportMetadataToPrintMetadataConverter().Convert(metadata)
            };
            // A random file name in the temp folder keeps runs from writing over each other's
            // output.
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".docx");

            new PrintHandler(new MainPagePrinter(), new ChangesDetailPrinter(), new LogService("test")).PerformPrintout(path, model);

            var text = Validate(path);
            File.Delete(path);
            // The expected headings are read from the localised resources at run time, so the
            // checks hold in whichever culture those resources resolve to.
            Assert.Contains(Tools.sX.Comparer.Localization.Resources.Resources.Print_Report_of_sX_compare_result, text);
            Assert.Contains("Main Street", text);
            Assert.Contains(Tools.sX.Comparer.Localization.Resources.Resources.Report_MetadataHeader, text);
            Assert.Contains("Archive contents", text);
            Assert.Contains(Tools.sX.Comparer.Localization.Resources.Resources.Print_Changes_overview, text);
            Assert.Contains(Tools.sX.Comparer.Localization.Resources.Resources.Print_Date_signature, text);
            Assert.Contains(Tools.sX.Comparer.Localization.Resources.Resources.Print_Changes_in_detail, text);
            Assert.Contains("Signalgruppe 1 K1", text);
        }
    }
}
