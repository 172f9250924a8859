/*
 * Builds a Word paragraph style for top-level headings whose display name equals its style id. The
 * style is based on Normal, and Normal also follows it. It carries theme heading fonts, an
 * Accent1-shaded colour and paragraph spacing. BaseStyle.CreateStyle sets the id after
 * GenerateStyle returns.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Wordprocessing;

namespace Telririo.Common.PrintingX.Document.DocumentStyle
{
internal class TelririoHeading1 : BaseStyle
{
    public TelririoHeading1(string styleId)
        : base(styleId)
    {
    }

    protected override Style GenerateStyle()
    {
        var style = new Style { Type = StyleValues.Paragraph };
        var styleName = new StyleName { Val = _styleId };
        var basedOn = new BasedOn { Val = "Normal" };
        var nextParagraphStyle = new NextParagraphStyle { Val = "Normal" };
        var linkedStyle = new LinkedStyle { Val = "Heading1Char" };
        var uiPriority = new UIPriority { Val = 9 };
        var primaryStyle = new PrimaryStyle();
        var rsid = new Rsid { Val = "005F69C2" };

        var styleParagraphProperties = new StyleParagraphProperties(
            new KeepNext(),
            new KeepLines(),
            new SpacingBetweenLines { Before = "400", After = "40", Line = "240", LineRule = LineSpacingRuleValues.Auto },
            new OutlineLevel { Val = 0 });

        // FontSize is in half-points, so 36 gives 18 pt.
        var styleRunProperties = new StyleRunProperties(
            new RunFonts { AsciiTheme = ThemeFontValues.MajorHighAnsi, HighAnsiTheme = ThemeFontValues.MajorHighAnsi, EastAsiaTheme = ThemeFontValues.MajorEastAsia, ComplexScriptTheme = ThemeFontValues.MajorBidi },
            new Color { Val = "1F4E79", ThemeColor = ThemeColorValues.Accent1, ThemeShade = "80" },
            new FontSize { Val = "36" },
            new FontSizeComplexScript { Val = "36" });

        // The children are appended in the sequence the WordprocessingML schema defines for a
        // style element.
        style.Append(
            styleName,
            basedOn,
            nextParagraphStyle,
            linkedStyle,
            uiPriority,
            primaryStyle,
            rsid,
            styleParagraphProperties,
            styleRunProperties);

        return style;
    }
}
}
