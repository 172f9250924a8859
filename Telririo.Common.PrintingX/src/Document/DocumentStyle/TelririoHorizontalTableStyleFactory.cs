/*
 * Creates table styles by passing null and a first-row cell property set to TelririoTableStyle;
 * that set holds only a bottom border.
 */
namespace Telririo.Common.PrintingX.Document.DocumentStyle
{
    using System;

    using DocumentFormat.OpenXml;
    using DocumentFormat.OpenXml.Wordprocessing;

    internal class TelririoHorizontalTableStyleFactory
    {
        public TelririoTableStyle CreateTableStyle(string styleId)
        {
            return new TelririoTableStyle(styleId, null, CreateFirstRowStyleForHorizontalTable());
        }

        private static TableStyleConditionalFormattingTableCellProperties CreateFirstRowStyleForHorizontalTable()
        {
            // Border Size is in eighths of a point, so 12U gives a 1.5pt line with zero spacing.
            // The Accent5 theme tint is applied over TABLE_BORDER_COLOR.
            return new TableStyleConditionalFormattingTableCellProperties(new TableCellBorders(
                new BottomBorder()
                    {
                        Val = BorderValues.Single, Color = TelririoPrintingStyle.TABLE_BORDER_COLOR, ThemeColor = ThemeColorValues.Accent5, ThemeTint = "99", Size = 12U, Space = 0U
                    }));
        }
    }
}
