/*
 * Defines a custom table style named by _styleId and marked as the default table style. It has an
 * empty border set, a left cell margin and a run color taken from the theme.
 */
namespace Telririo.Common.PrintingX.Document.DocumentStyle
{
    using System;

    using DocumentFormat.OpenXml;
    using DocumentFormat.OpenXml.Wordprocessing;

    internal class TelririoLegendStyle : BaseStyle
    {
        public TelririoLegendStyle(string styleId)
            : base(styleId)
        {
        }

        protected override Style GenerateStyle()
        {
            var style = new Style() { Type = StyleValues.Table, Default = true, CustomStyle = true };

            var styleName = new StyleName() { Val = _styleId };
            var styleTableProperties = new StyleTableProperties();

            // Dxa units are twentieths of a point, so a width of 108 gives every cell a 5.4pt left
            // margin.
            var tableCellMarginDefault = new TableCellMarginDefault(new TableCellLeftMargin() { Width = 108, Type = TableWidthValues.Dxa });

            var tableBorders = new TableBorders();

            var styleRunProperties = new StyleRunProperties(new Color() { Val = "2F5496", ThemeColor = ThemeColorValues.Accent5, ThemeShade = "BF" });

            styleTableProperties.Append(tableBorders, tableCellMarginDefault);
            // Run properties must come before table properties inside a style element, so the
            // append order differs from the order of construction.
            style.Append(styleName, styleRunProperties, styleTableProperties);
            return style;
        }
    }
}
