/*
 * Builds the Open XML table style for matrix tables. It is a default custom table style with thin
 * single borders on every edge and between cells, narrow side margins, single line spacing and a
 * theme-based text color. GenerateStyle assembles the Style element, and the private helpers add
 * conditional overrides that make the header row and first column bold with a heavier accent
 * border. Each call builds a fresh element tree.
 */
using System;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Wordprocessing;

namespace Telririo.Common.PrintingX.Document.DocumentStyle
{
    class TelririoMatrixStyle : BaseStyle
    {
        public TelririoMatrixStyle(string styleId) : base(styleId)
        {
        }

        /// <summary>
        /// Children are appended in the order the WordprocessingML schema sequences them: name,
        /// paragraph properties, run properties, table properties, then conditional overrides. Word
        /// can treat out-of-order elements as invalid.
        /// </summary>
        protected override Style GenerateStyle()
        {
            Style style = new Style()
            {
                Type = StyleValues.Table,
                Default = true,
                CustomStyle = true
            };

            StyleName styleName = new StyleName() { Val = _styleId };

            StyleTableProperties styleTableProperties = new StyleTableProperties();
            // A band size of 1 makes banded rows and columns alternate every single row or column.
            TableStyleRowBandSize tableStyleRowBandSize = new TableStyleRowBandSize() { Val = 1 };

            TableIndentation tableIndentation = new TableIndentation() { Width = 0, Type = TableWidthUnitValues.Dxa };

            // Widths are in dxa (twentieths of a point), so 35 gives 1.75 pt on each side of a
            // cell, with no top or bottom padding.
            TableCellMarginDefault tableCellMarginDefault = new TableCellMarginDefault(
                new TopMargin() { Width = "0", Type = TableWidthUnitValues.Dxa },
                new TableCellLeftMargin() { Width = 35, Type = TableWidthValues.Dxa },
                new BottomMargin() { Width = "0", Type = TableWidthUnitValues.Dxa },
                new TableCellRightMargin() { Width = 35, Type = TableWidthValues.Dxa });
            TableStyleColumnBandSize tableStyleColumnBandSize = new TableStyleColumnBandSize() { Val = 1 };

            // Border Size is in eighths of a point, so 4 gives half-point lines on the outer edges
            // and the inside grid.
            TableBorders tableBorders = new TableBorders(
            new TopBorder() { Val = BorderValues.Single, Color = TelririoPrintingStyle.TABLE_BORDER_COLOR, Size = 4U, Space = 0U },
            new LeftBorder() { Val = BorderValues.Single, Color = TelririoPrintingStyle.TABLE_BORDER_COLOR, Size = 4U, Space = 0U },
            new BottomBorder() { Val = BorderValues.Single, Color = TelririoPrintingStyle.TABLE_BORDER_COLOR, Size = 4U, Space = 0U },
            new RightBorder() { Val = BorderValues.Single, Color = TelririoPrintingStyle.TABLE_BORDER_COLOR, Size = 4U, Space = 0U },
            new InsideHorizontalBorder() { Val = BorderValues.Single, Color = TelririoPrintingStyle.TABLE_BORDER_COLOR, Size = 4U, Space = 0U },
            new InsideVerticalBorder() { Val = BorderValues.Single, Color = TelririoPrintingStyle.TABLE_BORDER_COLOR, Size = 4U, Space = 0U }
            );

            // The order follows the schema sequence for table properties: band sizes, indentation,
            // borders, then cell margins.
            styleTableProperties.Append(
               tableStyleRowBandSize,
               tableStyleColumnBandSize,
               tableIndentation,
               tableBorders,
               tableCellMarginDefault);
            StyleParagraphProperties styleParagraphProperties = new StyleParagraphProperties(new SpacingBetweenLines()
            {
                After = "0",
                Line = "240",
                LineRule = LineSpacingRuleValues.Auto
            });

            // The theme attributes let Word take the color from the theme's Accent1 with shade BF
            // applied, while Val holds a fixed RGB value.
            StyleRunProperties styleRunProperties = new StyleRunProperties(
              new Color() { Val = "2F5496", ThemeColor = ThemeColorValues.Accent1, ThemeShade = "BF" }
               );

            var firstRow = CreateFirstRowStyle();
            var firstCol = CreateFirstColumnStyle();

            style.Append(
            styleName,
            styleParagraphProperties,
            styleRunProperties,
            styleTableProperties,
            firstRow,
            firstCol
            );

            return style;
        }

        /// <summary>
        /// This formatting applies only when the table turns on first-column formatting. It makes
        /// the text bold and adds a 1.5 pt (12 eighths) right border in tinted Accent1. The empty
        /// table-properties element keeps the schema order before the cell properties.
        /// </summary>
        private static TableStyleProperties CreateFirstColumnStyle()
        {
            var firstColumn = new TableStyleProperties { Type = TableStyleOverrideValues.FirstColumn };
            var runProperties = CreateBasePropertyStyle();
            firstColumn.Append(runProperties,
                new TableStyleConditionalFormattingTableProperties(),
                new TableStyleConditionalFormattingTableCellProperties(
                    new TableCellBorders(
                        new RightBorder()
                        {
                            Val = BorderValues.Single,
                            Color = TelririoPrintingStyle.TABLE_BORDER_COLOR,
                            ThemeColor = ThemeColorValues.Accent1,
                            ThemeTint = "99",
                            Size = 12U,
                            Space = 0U
                        }
                    ))
                );

            return firstColumn;
        }
        /// <summary>
        /// This mirrors the first-column override for the header row, with the heavier border on
        /// the bottom of each header cell.
        /// </summary>
        private static TableStyleProperties CreateFirstRowStyle()
        {
            var firstRow = new TableStyleProperties { Type = TableStyleOverrideValues.FirstRow };
            var runProperties = CreateBasePropertyStyle();
            firstRow.Append(runProperties,
                new TableStyleConditionalFormattingTableProperties(),
                new TableStyleConditionalFormattingTableCellProperties(
                    new TableCellBorders(
                        new BottomBorder()
                        {
                            Val = BorderValues.Single,
                            Color = TelririoPrintingStyle.TABLE_BORDER_COLOR,
                            ThemeColor = ThemeColorValues.Accent1,
                            ThemeTint = "99",
                            Size = 12U,
                            Space = 0U
                        }
                    ))
                );
            return firstRow;
        }

        /// <summary>
        /// A new instance is returned on each call because an Open XML element can have only one
        /// parent, so sharing one between both overrides would throw.
        /// </summary>
        private static RunPropertiesBaseStyle CreateBasePropertyStyle()
        {
            return new RunPropertiesBaseStyle(
                new Bold(), new BoldComplexScript());
        }
    }
}
