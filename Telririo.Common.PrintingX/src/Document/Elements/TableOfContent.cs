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
            SdtBlock block = new SdtBlock();

            SdtProperties sdtProperties = new SdtProperties();
            // Fixed content control id, so every call produces a block with the same id.
            SdtId sdtId = new SdtId() { Val = -2007665654 };

            SdtContentDocPartObject sdtContentDocPartObject = new SdtContentDocPartObject();
            // Marks the control as a table of contents part, so Word treats the block as one
            // updatable table of contents.
            DocPartGallery docPartGallery = new DocPartGallery() { Val = "Table of Contents" };
            DocPartUnique docPartUnique = new DocPartUnique();

            sdtContentDocPartObject.AppendChild(docPartGallery);
            sdtContentDocPartObject.AppendChild(docPartUnique);

            sdtProperties.AppendChild(sdtId);
            sdtProperties.AppendChild(sdtContentDocPartObject);

            SdtEndCharProperties sdtEndCharProperties = new SdtEndCharProperties();

            RunProperties runProperties = new RunProperties();
            RunFonts runFonts = new RunFonts() { AsciiTheme = ThemeFontValues.MinorHighAnsi, HighAnsiTheme = ThemeFontValues.MinorHighAnsi, EastAsiaTheme = ThemeFontValues.MinorHighAnsi, ComplexScriptTheme = ThemeFontValues.MinorBidi };
            Bold bold = new Bold();
            BoldComplexScript boldComplexScript = new BoldComplexScript();
            // Font size values are in half-points, so 22 means 11 pt.
            Color color = new Color() { Val = "auto" };
            FontSize fontSize = new FontSize() { Val = "22" };
            FontSizeComplexScript fontSizeComplexScript = new FontSizeComplexScript() { Val = "22" };
            Languages languages = new Languages() { EastAsia = "en-US" };

            runProperties.AppendChild(runFonts);
            runProperties.AppendChild(bold);
            runProperties.AppendChild(boldComplexScript);
            runProperties.AppendChild(color);
            runProperties.AppendChild(fontSize);
            runProperties.AppendChild(fontSizeComplexScript);
            runProperties.AppendChild(languages);

            sdtEndCharProperties.AppendChild(runProperties);

            SdtContentBlock sdtContentBlock = new SdtContentBlock();

            Paragraph headingParagraph = new Paragraph() { RsidParagraphAddition = "009E324A", RsidRunAdditionDefault = "009E324A" };

            ParagraphProperties headingParagraphProperties = new ParagraphProperties();
            // Only takes effect if the document's styles define a style with this exact id;
            // otherwise Word falls back to the default paragraph style.
            ParagraphStyleId headingParagraphStyleId = new ParagraphStyleId() { Val = "Inhaltsverzeichnisberschrift" };
            headingParagraphProperties.AppendChild(headingParagraphStyleId);

            Run headingRun = new Run();
            Text headingText = new Text();
            headingText.Text = "Inhaltsverzeichnis";
            headingRun.AppendChild(headingText);

            headingParagraph.AppendChild(headingParagraphProperties);
            headingParagraph.AppendChild(headingRun);

            Paragraph toc = new Paragraph() { RsidParagraphAddition = "009E324A", RsidRunAdditionDefault = "009E324A" };

            // Field switches: outline levels 1 to 3, entries as hyperlinks, page numbers hidden in
            // web view, and paragraphs' outline levels used as well. The field result is only
            // computed when the document is updated in Word.
            SimpleField simpleField = new SimpleField() { Instruction = " TOC \\o \"1-3\" \\h \\z \\u " };

            Run placeholderRun = new Run();

            RunProperties placeholderRunProperties = new RunProperties();
            Bold placeholderBold = new Bold();
            BoldComplexScript placeholderBoldComplexScript = new BoldComplexScript();
            NoProof noProof = new NoProof();

            placeholderRunProperties.AppendChild(placeholderBold);
            placeholderRunProperties.AppendChild(placeholderBoldComplexScript);
            placeholderRunProperties.AppendChild(noProof);
            // Placeholder result shown until the field is updated.
            Text placeholderText = new Text("No entries found.");

            placeholderRun.AppendChild(placeholderRunProperties);
            placeholderRun.AppendChild(placeholderText);

            simpleField.AppendChild(placeholderRun);

            toc.AppendChild(simpleField);

            sdtContentBlock.AppendChild(headingParagraph);
            sdtContentBlock.AppendChild(toc);

            block.AppendChild(sdtProperties);
            block.AppendChild(sdtEndCharProperties);
            block.AppendChild(sdtContentBlock);

            Paragraph sectionBreakParagraph = new Paragraph() { RsidParagraphAddition = "0045297F", RsidRunAdditionDefault = "009E324A" };

            SectionProperties sectionProperties = new SectionProperties() { RsidR = "0045297F" };
            // Sizes are in twentieths of a point: 11906 by 16838 is A4 portrait.
            DocumentFormat.OpenXml.Wordprocessing.PageSize pageSize = new DocumentFormat.OpenXml.Wordprocessing.PageSize() { Width = PageSize.A4.Width, Height = PageSize.A4.Height };
            // 1417 twips is about 2.5 cm and 1134 is 2 cm; the bottom margin is narrower than the
            // others.
            PageMargin pageMargin = new PageMargin() { Top = 1417, Right = 1417U, Bottom = 1134, Left = 1417U, Header = 708U, Footer = 708U, Gutter = 0U };
            Columns columns = new Columns() { Space = "708" };
            DocGrid docGrid = new DocGrid() { LinePitch = 360 };

            sectionProperties.AppendChild(pageSize);
            sectionProperties.AppendChild(pageMargin);
            sectionProperties.AppendChild(columns);
            sectionProperties.AppendChild(docGrid);

            // The section properties sit in the empty paragraph after the content, so its section
            // break applies to everything before it. Both go before the body's own last section
            // properties, which must stay the body's last child.
            sectionBreakParagraph.AppendChild(new ParagraphProperties(sectionProperties));
            var bodySectionProperties = body.GetFirstChild<SectionProperties>();
            body.InsertBefore(block, bodySectionProperties);
            body.InsertBefore(sectionBreakParagraph, bodySectionProperties);

        }
    }
}
