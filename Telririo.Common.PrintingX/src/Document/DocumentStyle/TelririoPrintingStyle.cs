/*
 * Manages the Telririo styles inside a Word document's style definitions. Unless the caller keeps
 * the document's own styles, the constructor deletes existing styles whose ids match the Telririo
 * names and then builds the list of style objects. AddDefaultStylesToDocument must be called
 * afterwards to append the generated Style elements. The document must already have a style
 * definitions part, since the constructor reads its Styles directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;


namespace Telririo.Common.PrintingX.Document.DocumentStyle
{
    public class TelririoPrintingStyle
    {
        /// <summary>
        /// This hex RGB color is shared by the table borders built in the style classes.
        /// </summary>
        public const string TABLE_BORDER_COLOR = "8EAADB";

        public const string TABLE_STYLE_NAME = "Telririo-Table";
        public const string VERTICAL_TABLE_STYLE_NAME = "Telririo-VerticalTable";
        public const string MATRIX_STYLE_NAME = "Telririo-Matrix";
        public const string LEGEND_STYLE_NAME = "Telririo-Legend";
        public const string HEADING1 = "Telririo-Heading1";
        public const string HEADING2 = "Telririo-Heading2";
        public const string HEADING3 = "Telririo-Heading3";
        public const string HEADING4 = "Telririo-Heading4";
        public const string TABLE_LEGEND_STYLE_NAME = "TABLE_LEGEND_STYLE_NAME";
        public const string TABLE_SP_STYLE_NAME = "Telririo-Table-Sp";
        public const string TABLE_ST_STYLE_NAME = "Telririo-Table-St";

        private List<BaseStyle> _telririoStyles;
        private readonly Styles _style;
        private readonly Boolean _useDocumentDefinedStyles;

        /// <summary>
        /// By default the Telririo styles are replaced rather than keeping the document's own.
        /// </summary>
        public TelririoPrintingStyle(WordprocessingDocument document) : this(document, false)
        {
        }

        public TelririoPrintingStyle(WordprocessingDocument document, bool useDocumentDefinedStyles)
        {
            _style = document.MainDocumentPart.StyleDefinitionsPart.Styles;
            _useDocumentDefinedStyles = useDocumentDefinedStyles;
            if (!_useDocumentDefinedStyles)
            {
                RemoveTelririoStyles();
                RegisterStyles();
            }
        }

        /// <summary>
        /// Removing same-id styles first stops the appended ones from duplicating ids already
        /// present, for example from a template. Matches are copied into a list before removal,
        /// because removing elements while enumerating the live child sequence would break the
        /// enumeration. Only the nine ids listed here are matched.
        /// </summary>
        private void RemoveTelririoStyles()
        {
            List<string> telririoStyles = new List<string>() { VERTICAL_TABLE_STYLE_NAME, TABLE_STYLE_NAME, MATRIX_STYLE_NAME, LEGEND_STYLE_NAME, TABLE_LEGEND_STYLE_NAME, HEADING1, HEADING2, HEADING3, HEADING4 };
            IEnumerable<Style> styles = _style.Elements<Style>().Where(st => telririoStyles.Contains(st.StyleId)).ToList();
            foreach (Style s in styles)
            {
                s.Remove();
            }
        }

        /// <summary>
        /// This only builds the style objects, and nothing is written to the document until
        /// AddDefaultStylesToDocument runs.
        /// </summary>
        private void RegisterStyles()
        {
            _telririoStyles = new List<BaseStyle>()
            {
                new TelririoHorizontalTableStyleFactory().CreateTableStyle(TABLE_STYLE_NAME),
                new TelririoVerticalTableStyleFactory().CreateVerticalTableStyle(VERTICAL_TABLE_STYLE_NAME),
                new TelririoMatrixStyle(MATRIX_STYLE_NAME),
                new TelririoLegendStyle(LEGEND_STYLE_NAME),
                new TelririoHeading1(HEADING1),
                new TelririoHeading2(HEADING2),
                new TelririoHeading3(HEADING3),
                new TelririoHeading4(HEADING4),
                new TelririoTableLegendStyle(TABLE_LEGEND_STYLE_NAME)
            };
        }


        /// <summary>
        /// One generated Style is appended for each registered style object, in list order, after
        /// any styles already in the document.
        /// </summary>
        public void AddDefaultStylesToDocument()
        {
            // When the document's own styles are kept, _telririoStyles is never built, so this
            // guard and the null-conditional prevent a null dereference.
            if (!_useDocumentDefinedStyles)
            {
                _style.Append(_telririoStyles?.Select(s => s.CreateStyle()));
            }
        }


    }
}
