/*
 * Builds the Open XML definition of a table style: grid borders, cell padding, single-spaced
 * paragraphs in a theme colour, and overrides for the first and last row and column. GenerateStyle
 * assembles these parts, and a separate helper builds each override. Callers supply the cell
 * properties for the first row and first column, and either may be null. The last row always gets
 * bold text and a double top border, and the last column gets only bold text.
 */
using System;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Wordprocessing;

namespace Telririo.Common.PrintingX.Document.DocumentStyle
{
    internal class TelririoTableStyle : BaseStyle
    {
        /// <summary>
        /// Cell properties placed into the first-column and first-row overrides; null for either
        /// leaves that override with its type only, so it adds no bold and no borders.
        /// </summary>
        readonly TableStyleConditionalFormattingTableCellProperties _firstColumnProperties;
        readonly TableStyleConditionalFormattingTableCellProperties _firstRowProperties;

        internal TelririoTableStyle(string styleId, TableStyleConditionalFormattingTableCellProperties firstColumnProperties, TableStyleConditionalFormattingTableCellProperties firstRowProperties) : base(styleId)
        {
            _firstColumnProperties = firstColumnProperties;
            _firstRowProperties = firstRowProperties;
        }

        protected override DocumentFormat.OpenXml.Wordprocessing.Style GenerateStyle()
        {
            // Default = true makes this the document's default table style, so tables that name no
            // style also take it; the style id doubles as the visible style name below.
            var style = new DocumentFormat.OpenXml.Wordprocessing.Style() { Type = StyleValues.Table, StyleId = _styleId, Default = true, CustomStyle = true };
            var styleName = new DocumentFormat.OpenXml.Wordprocessing.StyleName() { Val = _styleId };

            var styleTableProperties = new DocumentFormat.OpenXml.Wordprocessing.StyleTableProperties();
            var tableStyleRowBandSize = new DocumentFormat.OpenXml.Wordprocessing.TableStyleRowBandSize() { Val = 1 };
            var tableIndentation = new DocumentFormat.OpenXml.Wordprocessing.TableIndentation() { Width = 0, Type = TableWidthUnitValues.Dxa };

            // Widths are in dxa, twentieths of a point: 35 dxa gives 1.75 pt of left and right
            // cell padding, with none above or below.
            var tableCellMarginDefault = new DocumentFormat.OpenXml.Wordprocessing.TableCellMarginDefault(new OpenXmlElement[] { new DocumentFormat.OpenXml.Wordprocessing.TopMargin() { Width = "0", Type = TableWidthUnitValues.Dxa }, new DocumentFormat.OpenXml.Wordprocessing.TableCellLeftMargin() { Width = 35, Type = TableWidthValues.Dxa }, new DocumentFormat.OpenXml.Wordprocessing.BottomMargin() { Width = "0", Type = TableWidthUnitValues.Dxa }, new DocumentFormat.OpenXml.Wordprocessing.TableCellRightMargin() { Width = 35, Type = TableWidthValues.Dxa } });
            var tableStyleColumnBandSize = new DocumentFormat.OpenXml.Wordprocessing.TableStyleColumnBandSize() { Val = 1 };

            // All six edges, inside grid lines included, share one single border; Size counts
            // eighths of a point, so 4 is a half-point line, and the explicit Color is stored next
            // to the theme colour and tint.
            var tableBorders = new DocumentFormat.OpenXml.Wordprocessing.TableBorders(new OpenXmlElement[] { new DocumentFormat.OpenXml.Wordprocessing.TopBorder() { Val = BorderValues.Single, Color = TelririoPrintingStyle.TABLE_BORDER_COLOR, ThemeColor = ThemeColorValues.Accent1, ThemeTint = "99", Size = 4U, Space = 0U }, new DocumentFormat.OpenXml.Wordprocessing.LeftBorder() { Val = BorderValues.Single, Color = TelririoPrintingStyle.TABLE_BORDER_COLOR, ThemeColor = ThemeColorValues.Accent1, ThemeTint = "99", Size = 4U, Space = 0U }, new DocumentFormat.OpenXml.Wordprocessing.BottomBorder() { Val = BorderValues.Single, Color = TelririoPrintingStyle.TABLE_BORDER_COLOR, ThemeColor = ThemeColorValues.Accent1, ThemeTint = "99", Size = 4U, Space = 0U }, new DocumentFormat.OpenXml.Wordprocessing.RightBorder() { Val = BorderValues.Single, Color = TelririoPrintingStyle.TABLE_BORDER_COLOR, ThemeColor = ThemeColorValues.Accent1, ThemeTint = "99", Size = 4U, Space = 0U }, new DocumentFormat.OpenXml.Wordprocessing.InsideHorizontalBorder() { Val = BorderValues.Single, Color = TelririoPrintingStyle.TABLE_BORDER_COLOR, ThemeColor = ThemeColorValues.Accent1, ThemeTint = "99", Size = 4U, Space = 0U }, new DocumentFormat.OpenXml.Wordprocessing.InsideVerticalBorder() { Val = BorderValues.Single, Color = TelririoPrintingStyle.TABLE_BORDER_COLOR, ThemeColor = ThemeColorValues.Accent1, ThemeTint = "99", Size = 4U, Space = 0U } });

            // Children go in the order the WordprocessingML schema requires for table properties
            // (band sizes, indent, borders, cell margins); another order can make the document
            // fail validation.
            styleTableProperties.Append(tableStyleRowBandSize, tableStyleColumnBandSize, tableIndentation, tableBorders, tableCellMarginDefault);

            var styleParagraphProperties = new DocumentFormat.OpenXml.Wordprocessing.StyleParagraphProperties(new OpenXmlElement[] { new DocumentFormat.OpenXml.Wordprocessing.SpacingBetweenLines() { After = "0", Line = "240", LineRule = LineSpacingRuleValues.Auto } });
            var styleRunProperties = new DocumentFormat.OpenXml.Wordprocessing.StyleRunProperties(new OpenXmlElement[] { new DocumentFormat.OpenXml.Wordprocessing.Color() { Val = "2F5496", ThemeColor = ThemeColorValues.Accent1, ThemeShade = "BF" } });

            var firstRow = CreateFirstRowStyle();
            var lastRow = CreateLastRowStyleTable();
            var firstColumn = CreateFirstColumnStyle();
            var lastColumn = CreateLastColumnStyle();

            // The schema also fixes this order within a style: name, then paragraph, run and table
            // properties, then the conditional overrides.
            style.Append(
                    styleName,
                    styleParagraphProperties,
                    styleRunProperties,
                    styleTableProperties,
                    firstRow,
                    lastRow,
                    firstColumn,
                    lastColumn);

            return style;
        }

        private static TableStyleProperties CreateLastColumnStyle()
        {
            // The last column only gets bold text, with no table or cell formatting.
            var lastColumn = new TableStyleProperties(new OpenXmlElement[] { CreateBasePropertyStyle() })
            { Type = TableStyleOverrideValues.LastColumn };
            return lastColumn;
        }

        private TableStyleProperties CreateFirstColumnStyle()
        {
            var firstColumn = new TableStyleProperties()
            { Type = TableStyleOverrideValues.FirstColumn };

            if (_firstColumnProperties != null)
            {
                var runProperties = CreateBasePropertyStyle();
                // Run properties come before table and cell properties, as the override's schema
                // order requires.
                firstColumn.Append(runProperties, new TableStyleConditionalFormattingTableProperties(), _firstColumnProperties);
            }

            return firstColumn;
        }

        private TableStyleProperties CreateFirstRowStyle()
        {
            var firstRow = new TableStyleProperties()
            { Type = TableStyleOverrideValues.FirstRow };

            if (_firstRowProperties != null)
                firstRow.Append(
                    CreateBasePropertyStyle(),
                    new TableStyleConditionalFormattingTableProperties(),
                    _firstRowProperties);
            return firstRow;
        }

        private static TableStyleProperties CreateLastRowStyleTable()
        {
            var lastRow = new TableStyleProperties()
            { Type = TableStyleOverrideValues.LastRow };

            var runProperties = CreateBasePropertyStyle();

            // The last row is set off by a double top border with the same colour and half-point
            // size as the table grid.
            var cellProperties = new TableStyleConditionalFormattingTableCellProperties(new OpenXmlElement[] { new TableCellBorders(new OpenXmlElement[] {
                     new TopBorder() { Val = BorderValues.Double, Color = TelririoPrintingStyle.TABLE_BORDER_COLOR, ThemeColor = ThemeColorValues.Accent1, ThemeTint = "99", Size = 4U, Space = 0U } }) });
            lastRow.Append(
                runProperties,
                new TableStyleConditionalFormattingTableProperties(),
                cellProperties);
            return lastRow;
        }

        /// <summary>
        /// Returns a new bold element for normal and complex-script text on each call, because an
        /// Open XML element can have only one parent, so the overrides cannot share one instance.
        /// </summary>
        private static RunPropertiesBaseStyle CreateBasePropertyStyle()
        {
            return new RunPropertiesBaseStyle(
                        new OpenXmlElement[] {
                            new Bold(),
                            new BoldComplexScript()});
        }
    }
}
