/*
 * Appends a fixed title page to a document body. It adds a centered "Titel"-styled paragraph
 * reading "Title", a centered "Untertitel" paragraph reading "SubTitle", a paragraph holding only
 * a page break, and an empty paragraph. It then adds section properties with A4 page size and
 * fixed margins. All elements are built first and attached to the body at the end, so the section
 * properties are the body's last child.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Wordprocessing;
using System;

namespace Telririo.Common.PrintingX.Document
{
    //See https://msdn.microsoft.com/en-us/library/office/ff329520.aspx
    internal class TitlePage
    {
        public void AddTo(Body body)
        {
            // Rsid values are revision-save identifiers that Word uses to track editing sessions;
            // they do not affect layout.
            var p = new Paragraph
            {
                RsidParagraphAddition = new HexBinaryValue("0045297F"),
                RsidParagraphProperties = new HexBinaryValue("003E3798"),
                RsidRunAdditionDefault = new HexBinaryValue("003E3798")
            };
            var pp = new ParagraphProperties();
            // The style is referenced by id only, so it takes effect only if the document's styles
            // part defines that id.
            var ps = new ParagraphStyleId {Val = "Titel"};
            var j = new Justification { Val = JustificationValues.Center };

            pp.AppendChild(ps);
            pp.AppendChild(j);

            var r = new Run();
            r.AppendChild(new Text
            {
                Text = "Title"
            });

            // The schema requires ParagraphProperties to be the paragraph's first child, so it is
            // appended before the run.
            p.AppendChild(pp);
            p.AppendChild(r);

            var p1 = new Paragraph
            {
                RsidParagraphAddition = new HexBinaryValue("003E3798"),
                RsidParagraphProperties = new HexBinaryValue("003E3798"),
                RsidRunAdditionDefault = new HexBinaryValue("003E3798")
            };
            var pp1 = new ParagraphProperties();
            var ps1 = new ParagraphStyleId() { Val = "Untertitel" };
            var j1 = new Justification { Val = JustificationValues.Center };

            pp1.AppendChild(ps1);
            pp1.AppendChild(j1);

            // The SpellStart and SpellEnd markers around the run mark the subtitle text as a
            // spelling-error range.
            var pe1 = new ProofError() { Type = ProofingErrorValues.SpellStart };

            var r1 = new Run();
            r1.AppendChild(new Text()
            {
                Text = "SubTitle"
            });

            var pe2 = new ProofError() { Type = ProofingErrorValues.SpellEnd };

            p1.AppendChild(pp1);
            p1.AppendChild(pe1);
            p1.AppendChild(r1);
            p1.AppendChild(pe2);

            var p2 = new Paragraph
            {
                RsidParagraphAddition = new HexBinaryValue("003E3798"),
                RsidRunAdditionDefault = new HexBinaryValue("003E3798")
            };

            var r2 = new Run();
            var b = new Break
            {
                Type = BreakValues.Page
            };

            r2.AppendChild(b);

            p2.AppendChild(r2);

            var p3 = new Paragraph
            {
                RsidParagraphMarkRevision = new HexBinaryValue("003E3798"),
                RsidParagraphAddition = new HexBinaryValue("003E3798"),
                RsidParagraphProperties = new HexBinaryValue("003E3798"),
                RsidRunAdditionDefault = new HexBinaryValue("003E3798")
            };
            // The short name PageSize resolves to a type other than the Open XML element, so the
            // element is written with its full namespace.
            var pgz = new DocumentFormat.OpenXml.Wordprocessing.PageSize
            {
                Width = PageSize.A4.Width,
                Height = PageSize.A4.Height
            };

            // Values are in twentieths of a point: 1417 is about 2.5 cm and 1134 about 2 cm.
            var pgm = new PageMargin
            {
                Top = 1417,
                Right = 1417U,
                Bottom = 1134,
                Left = 1417U,
                Header = 708U,
                Footer = 708U,
                Gutter = 0U
            };

            var c = new Columns
            {
                Space = "708"
            };

            // LinePitch is in twentieths of a point: 360 gives 18 pt lines.
            var dg = new DocGrid
            {
                LinePitch = 360
            };

            var sp = new SectionProperties
            {
                RsidRPr = new HexBinaryValue("003E3798"),
                RsidR = new HexBinaryValue("003E3798")
            };



            // Children are appended in the order the schema fixes: page size, margins, columns,
            // grid.
            sp.AppendChild(pgz);
            sp.AppendChild(pgm);
            sp.AppendChild(c);
            sp.AppendChild(dg);

            body.AppendChild(p);
            body.AppendChild(p1);
            body.AppendChild(p2);
            body.AppendChild(p3);
            // As the body's last child, these section properties describe the body's final
            // section.
            body.AppendChild(sp);
        }
    }
}
