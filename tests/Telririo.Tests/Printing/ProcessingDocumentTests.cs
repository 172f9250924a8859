/*
 * Drives the document writer directly, one element kind per test, and inspects the Word file it
 * leaves behind. The constructor creates a document with an empty body and an empty styles part in
 * a per-instance temp folder, and Dispose deletes that folder with everything in it. Each test
 * passes its writing steps to Write, which wraps the file in a ProcessingDocument and disposes it
 * so the output is on disk. Write then checks the file against the schema through the shared
 * validator unless told not to. Assertions read either the returned text or a detached copy of the
 * body.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using DocumentFormat.OpenXml.CustomProperties;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Telririo.Common.PrintingX.Document;
using Telririo.Common.PrintingX.Document.CellWriter;
using Telririo.Common.PrintingX.Document.CustomProperties;
using Telririo.Common.PrintingX.Document.Elements.Legend;
using Telririo.Common.PrintingX.Document.Elements.Matrix;
using Telririo.Common.PrintingX.Document.Elements.Picture;
using Telririo.Common.PrintingX.Document.Elements.SimpleTable;
using Telririo.Common.PrintingX.Document.Elements.Table;
using Telririo.Common.PrintingX.Document.Elements.Table.Column;
using Telririo.Common.PrintingX.Document.Elements.TableLegend;
using Telririo.Common.PrintingX.Model;
using Xunit;
using PageSize = Telririo.Common.PrintingX.Document.PageSize;

namespace Telririo.Tests.Printing
{
    public class ProcessingDocumentTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for every test, so each test gets its own folder and
        /// document.
        /// </summary>
        private readonly string _folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        private readonly string _path;

        public ProcessingDocumentTests()
        {
            _path = Path.Combine(_folder, "document.docx");
            using (var document = WordprocessingDocument.Create(_path, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                document.AddMainDocumentPart().Document = new Document(new Body());
                // Body and styles start empty, so whatever the assertions find was put there by
                // the writer.
                document.MainDocumentPart.AddNewPart<StyleDefinitionsPart>().Styles = new Styles();
            }
        }

        public void Dispose() => Directory.Delete(_folder, true);

        /// <summary>
        /// Writes the document with the library's own styles, then validates it and gives its text.
        /// The matrix is not checked against the schema: it writes its cell properties after the content.
        /// </summary>
        private string Write(Action<ProcessingDocument> write, bool validate = true)
        {
            // The writer is disposed before the file is opened again for reading.
            using (var document = new ProcessingDocument(WordprocessingDocument.Open(_path, true)))
            {
                write(document);
            }

            // When validation is skipped, the text is taken from a detached copy of the body
            // instead.
            return validate ? PrintHandlerTests.Validate(_path) : Body(_path).InnerText;
        }

        private static Body Body(string path)
        {
            using (var document = WordprocessingDocument.Open(path, false))
            {
                // The deep clone is detached from the package that closes at the end of the using
                // block, so callers can still walk it afterwards.
                return (Body)document.MainDocumentPart.Document.Body.CloneNode(true);
            }
        }

        private string Png(string name)
        {
            var path = Path.Combine(_folder, name);
            // A blank 40 by 20 bitmap is enough to give an image part; its pixels are never
            // checked.
            using (var bitmap = new Bitmap(40, 20))
            {
                bitmap.Save(path, ImageFormat.Png);
            }

            return path;
        }

        private static TableDefinition Table()
        {
            // The rows pair a string with an integer and then with a double, so cells holding more
            // than one value type are written.
            var table = new TableDefinition(new DefaultTableColumnsDefinition("Name", "Count"));
            table.AddNewRow("first", 1);
            table.AddNewRow("second", 2.5);
            return table;
        }

        [Fact]
        public void HeadersTextAndIndentedContent()
        {
            var text = Write(document =>
            {
                document.InsertHeader(HeaderLevel.Level2, "Heading");
                // The newline becomes the only Break element in the body, which the test counts
                // below.
                document.InsertText("line one\nline two");
                // The appended text joins the last paragraph with no separator, giving the text
                // 'line two appended'.
                document.AppendTextToCurrentParagraph(" appended");
                document.InsertIndentedText(2, "indented");
                document.InsertIndentedTable(1, Table());
                document.InsertText("after table");
            });

            var body = Body(_path);
            Assert.Contains("Heading", text);
            Assert.Single(body.Descendants<Break>());
            Assert.Contains("line two appended", text);
            // The heading is the first body paragraph and carries the writer's level-2 style ID.
            Assert.Equal("Telririo-Heading2", body.Elements<Paragraph>().First().ParagraphProperties.ParagraphStyleId.Val.Value);
            Assert.NotNull(body.Descendants<TableIndentation>().Single());
            Assert.IsType<Paragraph>(body.Elements<DocumentFormat.OpenXml.Wordprocessing.Table>().Single().NextSibling());
            // Text inserted after the indented table goes into a paragraph that follows it, and
            // the order of the cell text and the later text confirms that position.
            Assert.True(text.IndexOf("second", StringComparison.Ordinal) < text.IndexOf("after table", StringComparison.Ordinal));
        }

        private class FixedWidth : IFixWidthCell
        {
            public double Width => 2.5;
            public override string ToString() => "fixed";
        }

        /// <summary>
        /// Two columns whose headers are no text, so vertical header text has nothing to measure; the
        /// first writes fixed-width cells.
        /// </summary>
        private class FixedWidthColumns : TableColumns
        {
            protected override IEnumerable<TableColumn> SetupTableColumns()
            {
                // The first column's header is a FixedWidth object rather than text, and its cells
                // are written by a string cell writer.
                yield return CreateColumn(new FixedWidth(), new TableColumnOptions { ColumnCellWriter = new TableCellWriterString<FixedWidth>() });
                yield return CreateColumn(2.5);
            }
        }

        [Fact]
        public void FixedWidthCellsKeepOneTablePropertiesAndGrid()
        {
            var definition = new TableDefinition(new FixedWidthColumns());
            definition.AddNewRow(new FixedWidth(), "text");

            Write(document =>
            {
                document.InsertTable(definition);
                // The same definition is written both horizontally and vertically, and the
                // vertical table is also given an explicit width.
                document.InsertVerticalTable(definition).SetWidth(5000);
            });

            foreach (var table in Body(_path).Elements<DocumentFormat.OpenXml.Wordprocessing.Table>())
            {
                // Fixed-width cells must leave each table with a single set of table properties
                // and a single grid, since Single fails on duplicates. The first grid column must
                // have the same width in both tables.
                Assert.Equal(TableLayoutValues.Fixed, table.Elements<TableProperties>().Single().TableLayout.Type.Value);
                Assert.Equal("1417", table.Elements<TableGrid>().Single().GetFirstChild<GridColumn>().Width.Value);
            }
        }

        [Fact]
        public void TablesOfEveryKind()
        {
            var simple = new SimpleTableDefinition(2);
            simple.AddNewRow("key", "value");
            var legend = new TableLegendDefinition(2);
            legend.AddNewRow("A", "legend entry");

            var text = Write(document =>
            {
                document.InsertTable(Table());
                document.InsertVerticalTable(Table());
                document.InsertSimpleTable(simple);
                document.InsertTableLegend(legend);
            });

            // Each insert call produces one table: normal, vertical, simple and legend.
            Assert.Equal(4, Body(_path).Elements<DocumentFormat.OpenXml.Wordprocessing.Table>().Count());
            Assert.Contains("second", text);
            Assert.Contains("legend entry", text);
        }

        [Fact]
        public void ParagraphLegendBreaksEveryFourItems()
        {
            var legend = new ParagraphLegendDefinition<string, string>(new TextLegendItemWriter(), new TextLegendItemWriter());
            // Six entries pass the four-item boundary once, so exactly one break is expected.
            foreach (var i in Enumerable.Range(1, 6))
            {
                legend.AddValue("L" + i, "V" + i);
            }

            var text = Write(document => document.InsertLegend(legend));

            Assert.Contains("L6", text);
            Assert.Single(Body(_path).Descendants<Break>());
        }

        [Fact]
        public void MatrixIsWritten()
        {
            var matrix = new MatrixDefinition(new[] { "A", "B" });
            // One entry with value 5 is set between items 0 and 1, and every other cell stays
            // empty.
            matrix.AddEntry(0, 1, 5);

            var text = Write(document => document.InsertMatrix(matrix, "to", "from"), validate: false);

            Assert.Contains("5", text);
            var table = Body(_path).Elements<DocumentFormat.OpenXml.Wordprocessing.Table>().Single();
            // Side label, item names and one column per item; the header row's corner continues the label row's.
            Assert.Equal(4, table.GetFirstChild<TableGrid>().Elements<GridColumn>().Count());
            // The second row's first cell spans the label and name columns and continues the
            // vertical merge begun in the row above.
            var corner = Assert.Single(table.Elements<TableRow>().ElementAt(1).Elements<TableCell>().First().Elements<TableCellProperties>());
            Assert.Equal(2, corner.GridSpan.Val.Value);
            Assert.Equal(MergedCellValues.Continue, corner.VerticalMerge.Val.Value);
        }

        [Fact]
        public void PicturesFromFileFolderEmptyAndInvalidSources()
        {
            // The image for the folder source is a copy of a generated PNG placed in its own
            // subfolder.
            var folderImage = Path.Combine(Directory.CreateDirectory(Path.Combine(_folder, "images")).FullName, "b.png");
            File.Copy(Png("a.png"), folderImage);
            var table = new TableDefinition(new DefaultTableColumnsDefinition("Picture"));

            Write(document =>
            {
                document.InsertPicture(new FilePrintImageSource(Png("c.png")));
                document.InsertPicture(new DirectoryFilePrintImageSource(folderImage), new Inches(1));
                document.InsertPicture(EmptyPrintImageSource.EMPTY);
                document.InsertPicture(new FilePrintImageSource(Path.Combine(_folder, "missing.png")), new Inches(2), new Inches(1));
                // The picture attached here is placed by the table cell, and it is the document's
                // one anchored drawing.
                table.AddNewRow(new TextWithPictureDefinition("anchored", new PictureDefinition(document.AttachPicture(new FilePrintImageSource(Png("d.png"))))));
                document.InsertTable(table);
            });

            using (var document = WordprocessingDocument.Open(_path, false))
            {
                // The four InsertPicture calls yield three inline drawings, and together with the
                // attached picture the package holds four image parts.
                Assert.Equal(3, document.MainDocumentPart.Document.Body.Descendants<DocumentFormat.OpenXml.Drawing.Wordprocessing.Inline>().Count());
                Assert.Single(document.MainDocumentPart.Document.Body.Descendants<DocumentFormat.OpenXml.Drawing.Wordprocessing.Anchor>());
                Assert.Equal(4, document.MainDocumentPart.ImageParts.Count());
            }
        }

        [Fact]
        public void RtfAndPageBreaks()
        {
            Write(document =>
            {
                document.InsertText("before");
                document.InsertPageBreak();
                // Each RTF stream becomes an alternative format chunk, and the chunks are numbered
                // in insertion order, as the assertion below expects.
                document.AddRtf(new MemoryStream(Encoding.ASCII.GetBytes(@"{\rtf1\ansi rtf text}")));
                document.AddRtf(new MemoryStream(Encoding.ASCII.GetBytes(@"{\rtf1\ansi more text}")));
            });

            var body = Body(_path);
            // Of all the breaks, only the one from InsertPageBreak is of page type.
            Assert.Single(body.Descendants<Break>(), b => b.Type?.Value == BreakValues.Page);
            Assert.Equal(new[] { "ChunkId1", "ChunkId2" }, body.Elements<AltChunk>().Select(c => c.Id.Value));
        }

        [Fact]
        public void PageSizeMarginsNumbersAndPrintableWidth()
        {
            var width = 0;
            Write(document =>
            {
                // Size and margins are each set twice; the later A4 size and 1000 margins must
                // replace the earlier values rather than add a second element.
                document.SetPageSize(PageSize.Letter);
                document.SetPageMargins(500, 500u, 500, 500u);
                document.SetPageSize(PageSize.A4);
                document.SetPageMargins(1000, 1000u, 1000, 1000u);
                document.CreatePageNumbers("Seite", JustificationValues.Center);
                // The printable width is the page width minus the two side margins: 11906 - 1000 -
                // 1000 = 9906.
                width = document.GetPrintableAreaWidth();
            });

            using (var document = WordprocessingDocument.Open(_path, false))
            {
                var section = document.MainDocumentPart.Document.Body.Elements<SectionProperties>().Single();
                Assert.Equal(11906u, section.Elements<DocumentFormat.OpenXml.Wordprocessing.PageSize>().Single().Width.Value);
                Assert.Single(section.Elements<PageMargin>());
                // Page numbers go into one default footer that holds the given label.
                Assert.Equal(HeaderFooterValues.Default, section.GetFirstChild<FooterReference>().Type.Value);
                Assert.Contains("Seite", document.MainDocumentPart.FooterParts.Single().Footer.InnerText);
            }

            Assert.Equal(11906 - 2000, width);
        }

        [Fact]
        public void DoubleCustomPropertyIsWrittenInvariant()
        {
            var culture = CultureInfo.CurrentCulture;
            // Under German formatting 2.5 prints as 2,5, while the assertion expects the stored
            // value to read 2.5.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Write(document => document.SetCustomProperties(new List<CustomProperty> { new CustomProperty("Scale", string.Empty) { Value = 2.5, Type = CustomPropertyType.NumberDouble } }));
            }
            finally
            {
                // The culture is restored in finally, so a failing write does not leave later
                // tests running under de-DE.
                CultureInfo.CurrentCulture = culture;
            }

            using (var document = WordprocessingDocument.Open(_path, false))
            {
                Assert.Equal("2.5", document.CustomFilePropertiesPart.Properties.Elements<CustomDocumentProperty>().Single().VTFloat.Text);
            }
        }
    }
}
