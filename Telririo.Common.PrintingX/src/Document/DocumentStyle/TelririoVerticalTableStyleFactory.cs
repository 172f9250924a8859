/*
 * Builds the style for vertical tables: the first column gets bold text and a 1.5 pt right border
 * (12 eighths of a point), three times the grid line's width.
 */
using System;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Wordprocessing;

namespace Telririo.Common.PrintingX.Document.DocumentStyle
{
    internal class TelririoVerticalTableStyleFactory
    {
        public TelririoTableStyle CreateVerticalTableStyle(string styleId)
        {
            // Null for the first-row properties leaves the first row unstyled, with no bold and no
            // extra border.
            return new TelririoTableStyle(styleId, CreateFirstColumnStyleForVerticalTable(), null);
        }

        private static TableStyleConditionalFormattingTableCellProperties CreateFirstColumnStyleForVerticalTable()
        {
            return new TableStyleConditionalFormattingTableCellProperties(new OpenXmlElement[] { new TableCellBorders(new OpenXmlElement[] {
                    new RightBorder() { Val = BorderValues.Single, Color = TelririoPrintingStyle.TABLE_BORDER_COLOR, ThemeColor = ThemeColorValues.Accent1, ThemeTint = "99", Size = 12U, Space = 0U } }) });
        }
    }
}
