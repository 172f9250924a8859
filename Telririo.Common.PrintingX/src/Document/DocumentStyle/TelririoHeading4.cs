/*
 * Builds a paragraph style for a fourth-level heading. It keeps the layout of the other heading
 * styles, with its own outline level, size and rsid.
 */
namespace Telririo.Common.PrintingX.Document.DocumentStyle
{
    using DocumentFormat.OpenXml;
    using DocumentFormat.OpenXml.Wordprocessing;

    internal class TelririoHeading4 : BaseStyle
    {
        public TelririoHeading4(string styleId)
            : base(styleId)
        {
        }

        /// <summary>
        /// Builds and returns a fresh Style named by _styleId each time it is called.
        /// </summary>
        protected override Style GenerateStyle()
        {
            var style = new Style() { Type = StyleValues.Paragraph };

            var styleName = new StyleName() { Val = _styleId };
            var basedOn = new BasedOn() { Val = "Normal" };
            var nextParagraphStyle = new NextParagraphStyle() { Val = "Normal" };
            var linkedStyle = new LinkedStyle() { Val = "Heading4Char" };
            var uIPriority = new UIPriority() { Val = 9 };
            var primaryStyle = new PrimaryStyle();
            var rsid = new Rsid() { Val = "005F69C3" };

            var styleParagraphProperties = new StyleParagraphProperties(new KeepNext(), new KeepLines(),
                new SpacingBetweenLines() { Before = "40", Line = "240", LineRule = LineSpacingRuleValues.Auto }, new OutlineLevel() { Val = 3 });
            // The size is in half-points, so "20" is 10pt. The theme color with the BF shade is
            // applied over the Val hex.
            var styleRunProperties = new StyleRunProperties(new RunFonts() { AsciiTheme = ThemeFontValues.MajorHighAnsi, HighAnsiTheme = ThemeFontValues.MajorHighAnsi, EastAsiaTheme = ThemeFontValues.MajorEastAsia, ComplexScriptTheme = ThemeFontValues.MajorBidi }, new Color() { Val = "2E74B5", ThemeColor = ThemeColorValues.Accent1, ThemeShade = "BF" }, new FontSize() { Val = "20" }, new FontSizeComplexScript() { Val = "20" });
            
            // The children must stay in schema order, with rsid before the paragraph and run
            // properties.
            style.Append(styleName, basedOn, nextParagraphStyle, linkedStyle, uIPriority, primaryStyle, rsid, styleParagraphProperties, styleRunProperties);
            return style;
        }
    }
}
