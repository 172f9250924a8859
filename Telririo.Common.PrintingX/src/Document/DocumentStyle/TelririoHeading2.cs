/*
 * Builds a WordprocessingML paragraph style for a second-level heading. GenerateStyle fills the
 * style with fixed values, names it from the inherited _styleId, and returns the finished Style.
 */
namespace Telririo.Common.PrintingX.Document.DocumentStyle
{
    using System;

    using DocumentFormat.OpenXml;
    using DocumentFormat.OpenXml.Wordprocessing;

    internal class TelririoHeading2 : BaseStyle
    {
        public TelririoHeading2(String styleId)
            : base(styleId)
        {
        }

        /// <summary>
        /// A new element tree is created on every call, so no Style instance is shared between
        /// documents.
        /// </summary>
        protected override Style GenerateStyle()
        {
            var style = new Style() { Type = StyleValues.Paragraph };

            var styleName = new StyleName() { Val = _styleId };
            var basedOn = new BasedOn() { Val = "Normal" };
            var nextParagraphStyle = new NextParagraphStyle() { Val = "Normal" };
            var linkedStyle = new LinkedStyle() { Val = "Heading2Char" };
            var uIPriority = new UIPriority() { Val = 9 };
            var unhideWhenUsed = new UnhideWhenUsed();
            var primaryStyle = new PrimaryStyle();
            var rsid = new Rsid() { Val = "005F69C2" };

            var styleParagraphProperties = new StyleParagraphProperties(new KeepNext(), new KeepLines(),
                new SpacingBetweenLines() { Before = "40", Line = "240", LineRule = LineSpacingRuleValues.Auto }, new OutlineLevel() { Val = 1 });
            // Font sizes are in half-points, so "24" is 12pt. The Accent1 theme color with its
            // shade applies on top of the Val hex, which is the fallback.
            var styleRunProperties = new StyleRunProperties(new RunFonts() { AsciiTheme = ThemeFontValues.MajorHighAnsi, HighAnsiTheme = ThemeFontValues.MajorHighAnsi, EastAsiaTheme = ThemeFontValues.MajorEastAsia, ComplexScriptTheme = ThemeFontValues.MajorBidi }, new Color() { Val = "2E74B5", ThemeColor = ThemeColorValues.Accent1, ThemeShade = "BF" }, new FontSize() { Val = "24" }, new FontSizeComplexScript() { Val = "24" });
            
            // Children are appended in the order the schema fixes for a style element; a different
            // order can make the package fail validation.
            style.Append(styleName, basedOn, nextParagraphStyle, linkedStyle, uIPriority, unhideWhenUsed, primaryStyle, rsid, styleParagraphProperties, styleRunProperties);
            return style;
        }
    }
}
