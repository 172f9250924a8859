/*
 * Builds a paragraph style for a third-level heading. It follows the second-level style, but the
 * text is smaller and the style has no UnhideWhenUsed element.
 */
namespace Telririo.Common.PrintingX.Document.DocumentStyle
{
    using System;

    using DocumentFormat.OpenXml;
    using DocumentFormat.OpenXml.Wordprocessing;

    internal class TelririoHeading3 : BaseStyle
    {
        public TelririoHeading3(String styleId)
            : base(styleId)
        {
        }

        /// <summary>
        /// Each call returns a newly built Style that takes its name from _styleId.
        /// </summary>
        protected override Style GenerateStyle()
        {
            var style = new Style() { Type = StyleValues.Paragraph };

            var styleName = new StyleName() { Val = _styleId };
            var basedOn = new BasedOn() { Val = "Normal" };
            var nextParagraphStyle = new NextParagraphStyle() { Val = "Normal" };
            var linkedStyle = new LinkedStyle() { Val = "Heading3Char" };
            var uIPriority = new UIPriority() { Val = 9 };
            var primaryStyle = new PrimaryStyle();
            var rsid = new Rsid() { Val = "005F69C2" };

            var styleParagraphProperties = new StyleParagraphProperties(new KeepNext(), new KeepLines(),
                new SpacingBetweenLines() { Before = "40", Line = "240", LineRule = LineSpacingRuleValues.Auto }, new OutlineLevel() { Val = 2 });
            // FontSize values are half-points, so "22" renders at 11pt. The shaded Accent1 theme
            // color is applied over the Val hex.
            var styleRunProperties = new StyleRunProperties(new RunFonts() {AsciiTheme = ThemeFontValues.MajorHighAnsi, HighAnsiTheme = ThemeFontValues.MajorHighAnsi, EastAsiaTheme = ThemeFontValues.MajorEastAsia, ComplexScriptTheme = ThemeFontValues.MajorBidi}, new Color() { Val = "2E74B5", ThemeColor = ThemeColorValues.Accent1, ThemeShade = "BF" }, new FontSize() { Val = "22" }, new FontSizeComplexScript() { Val = "22" });

            // The append order follows the schema sequence for style children, with paragraph
            // properties before run properties; reordering can break validation.
            style.Append(styleName, basedOn, nextParagraphStyle, linkedStyle, uIPriority, primaryStyle, rsid, styleParagraphProperties, styleRunProperties);
            return style;
        }
    }
}
