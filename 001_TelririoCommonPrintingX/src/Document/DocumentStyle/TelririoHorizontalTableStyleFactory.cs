namespace Telririo.Common.PrintingX.Document.DocumentStyle
{
    using System;

    using DocumentFormat.OpenXml;
    using DocumentFormat.OpenXml.Wordprocessing;

    internal class TelririoHorizontalTableStyleFactory
    {
        public TelririoTableStyle CreateTableStyle(string styleId)
        {
            return new TelririoTableStyle(styleId, null, CreateFirstRowStyleForVerticalTable());
        }

        private static TableStyleConditionalFormattingTableCellProperties CreateFirstRowStyleForVerticalTable()
        {
            // Border size is in eighths of a point, so 12 gives a 1.5 pt rule. The RGB colour is
            // used only when Accent5 with tint 99 cannot be resolved.
            return new TableStyleConditionalFormattingTableCellProperties(new TableCellBorders(
                new BottomBorder()
                    {
                        Val = BorderValues.Single, Color = "8EAADB", ThemeColor = ThemeColorValues.Accent5, ThemeTint = "99", Size = (UInt32Value)12U, Space = (UInt32Value)0U
                    }));
        }
    }
}
