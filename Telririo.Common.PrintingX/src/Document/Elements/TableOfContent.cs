/*
 * Builds, element by element, the Open XML for a table of contents: a content control marked as a
 * Table of Contents doc part, holding a heading paragraph and a paragraph with a TOC field,
 * followed by a paragraph carrying A4 section properties. The field holds only a placeholder run;
 * Word fills in the entries when the field is updated. AddTo inserts the control and then the
 * section break paragraph in front of the body's first SectionProperties child.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Wordprocessing;

namespace Telririo.Common.PrintingX.Document.Elements
{
    /// <summary>
    /// Builds a table of contents content control followed by a section break with its own page
    /// setup, and adds both at the end of the given body's content.
    /// </summary>
    internal class TableOfContent
    {
        public void AddTo(Body body)
        {
            SdtBlock block1 = new SdtBlock();

            SdtProperties sdtProperties1 = new SdtProperties();
            // The id is a constant, so each call produces a control with the same id.
            SdtId sdtId1 = new SdtId() { Val = -2007665654 };

            SdtContentDocPartObject sdtContentDocPartObject1 = new SdtContentDocPartObject();
            // The gallery name together with DocPartUnique marks the control as Word's table of
            // contents building block, so Word can find and update it as one.
            DocPartGallery docPartGallery1 = new DocPartGallery() { Val = "Table of Contents" };
            DocPartUnique docPartUnique1 = new DocPartUnique();

            sdtContentDocPartObject1.AppendChild(docPartGallery1);
            sdtContentDocPartObject1.AppendChild(docPartUnique1);

            sdtProperties1.AppendChild(sdtId1);
            sdtProperties1.AppendChild(sdtContentDocPartObject1);

            // Formatting for the control's end mark: bold, theme minor fonts and automatic colour.
            SdtEndCharProperties sdtEndCharProperties1 = new SdtEndCharProperties();

            RunProperties runProperties1 = new RunProperties();
            RunFonts runFonts1 = new RunFonts() { AsciiTheme = ThemeFontValues.MinorHighAnsi, HighAnsiTheme = ThemeFontValues.MinorHighAnsi, EastAsiaTheme = ThemeFontValues.MinorHighAnsi, ComplexScriptTheme = ThemeFontValues.MinorBidi };
            Bold bold1 = new Bold();
            BoldComplexScript boldComplexScript1 = new BoldComplexScript();
            Color color1 = new Color() { Val = "auto" };
            // Font sizes are in half-points, so 22 means 11 pt.
            FontSize fontSize1 = new FontSize() { Val = "22" };
            FontSizeComplexScript fontSizeComplexScript1 = new FontSizeComplexScript() { Val = "22" };
            Languages languages1 = new Languages() { EastAsia = "en-US" };

            runProperties1.AppendChild(runFonts1);
            runProperties1.AppendChild(bold1);
            runProperties1.AppendChild(boldComplexScript1);
            runProperties1.AppendChild(color1);
            runProperties1.AppendChild(fontSize1);
            runProperties1.AppendChild(fontSizeComplexScript1);
            runProperties1.AppendChild(languages1);

            sdtEndCharProperties1.AppendChild(runProperties1);

            SdtContentBlock sdtContentBlock1 = new SdtContentBlock();

            Paragraph headingParagraph = new Paragraph() { RsidParagraphAddition = "009E324A", RsidRunAdditionDefault = "009E324A" };

            ParagraphProperties headingParagraphProperties = new ParagraphProperties();
            // The style is referenced by id; the heading takes that look only if the document's
            // styles part defines this id.
            ParagraphStyleId headingParagraphStyleId = new ParagraphStyleId() { Val = "Inhaltsverzeichnisberschrift" };
            headingParagraphProperties.AppendChild(headingParagraphStyleId);

            Run headingRun = new Run();
            Text headingText = new Text();
            headingText.Text = "Inhaltsverzeichnis";
            headingRun.AppendChild(headingText);

            headingParagraph.AppendChild(headingParagraphProperties);
            headingParagraph.AppendChild(headingRun);

            Paragraph toc = new Paragraph() { RsidParagraphAddition = "009E324A", RsidRunAdditionDefault = "009E324A" };

            SimpleField simpleField1 = new SimpleField() { Instruction = " TOC \\o \"1-3\" \\h \\z \\u " };

            Run run1 = new Run();

            RunProperties runProperties2 = new RunProperties();
            Bold bold2 = new Bold();
            BoldComplexScript boldComplexScript2 = new BoldComplexScript();
            // NoProof keeps spelling and grammar checks off this run.
            NoProof noProof1 = new NoProof();

            runProperties2.AppendChild(bold2);
            runProperties2.AppendChild(boldComplexScript2);
            runProperties2.AppendChild(noProof1);
            // Placeholder shown until the field is updated and replaced by generated entries.
            Text text1 = new Text("No entries found.");

            run1.AppendChild(runProperties2);
            run1.AppendChild(text1);

            simpleField1.AppendChild(run1);

            toc.AppendChild(simpleField1);

            sdtContentBlock1.AppendChild(headingParagraph);
            sdtContentBlock1.AppendChild(toc);

            block1.AppendChild(sdtProperties1);
            block1.AppendChild(sdtEndCharProperties1);
            block1.AppendChild(sdtContentBlock1);

            Paragraph sectionBreakParagraph = new Paragraph() { RsidParagraphAddition = "0045297F", RsidRunAdditionDefault = "009E324A" };

            SectionProperties sectionProperties1 = new SectionProperties() { RsidR = "0045297F" };
            DocumentFormat.OpenXml.Wordprocessing.PageSize pageSize1 = new DocumentFormat.OpenXml.Wordprocessing.PageSize() { Width = PageSize.A4.Width, Height = PageSize.A4.Height };
            // Margins are in twips: 1417 is about 2.5 cm, 1134 about 2 cm, and the 708 header and
            // footer distance about 1.25 cm.
            PageMargin pageMargin1 = new PageMargin() { Top = 1417, Right = 1417U, Bottom = 1134, Left = 1417U, Header = 708U, Footer = 708U, Gutter = 0U };
            Columns columns1 = new Columns() { Space = "708" };
            DocGrid docGrid1 = new DocGrid() { LinePitch = 360 };

            sectionProperties1.AppendChild(pageSize1);
            sectionProperties1.AppendChild(pageMargin1);
            sectionProperties1.AppendChild(columns1);
            sectionProperties1.AppendChild(docGrid1);

            // The section properties sit in the empty paragraph after the content, so its section
            // break applies to everything before it. Both go before the body's own last section
            // properties, which must stay the body's last child.
            sectionBreakParagraph.AppendChild(new ParagraphProperties(sectionProperties1));
            // When the body has no SectionProperties, the reference is null and InsertBefore
            // appends both elements at the end of the body; the control is inserted first so it
            // precedes the break.
            var bodySectionProperties = body.GetFirstChild<SectionProperties>();
            body.InsertBefore(block1, bodySectionProperties);
            body.InsertBefore(sectionBreakParagraph, bodySectionProperties);

        }
    }
}
