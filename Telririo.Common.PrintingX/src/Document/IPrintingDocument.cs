using System.IO;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Wordprocessing;
using Telririo.Common.PrintingX.Document.Elements;
using Telririo.Common.PrintingX.Document.Elements.Legend;
using Telririo.Common.PrintingX.Document.Elements.Matrix;
using Telririo.Common.PrintingX.Document.Elements.SimpleTable;
using Telririo.Common.PrintingX.Document.Elements.Table;
using Telririo.Common.PrintingX.Document.Elements.TableLegend;
using Telririo.Common.PrintingX.Model;
using Paragraph = Telririo.Common.PrintingX.Document.Elements.Paragraph;
using Table = Telririo.Common.PrintingX.Document.Elements.Table.Table;

namespace Telririo.Common.PrintingX.Document
{
    public enum HeaderLevel
    {
        Level1,
        Level2,
        Level3,
        Level4,
    }

    /// <summary>
    /// Builds a Word document; insert methods place content at TargetParagraph.
    /// </summary>
    public interface IPrintingDocument
    {
        /// <summary>
        /// The paragraph that should be used add new ducument elements
        /// </summary>
        OpenXmlElement TargetParagraph { get; set; }

        void InsertPicture(IPrintImageSource imageSource);

        /// <summary>
        /// Width is given in inches.
        /// </summary>
        void InsertPicture(IPrintImageSource imageSource, Inches width);

        /// <summary>
        /// The picture is limited to both maximum sizes.
        /// </summary>
        void InsertPicture(IPrintImageSource imageSource, Inches maxWidth, Inches maxHeight);

        void AddRtf(Stream rtfDocument);

        void InsertMatrix(MatrixDefinition matrixDefinition, string columnLabel, string rowLabel);

        Table InsertTable(TableDefinition tableData);

        VerticalTable InsertVerticalTable(TableDefinition tableData);

        void InsertTableLegend(TableLegendDefinition legendTableDefinition);
      
        void InsertSimpleTable(SimpleTableDefinition simpleTableDefinition);

        /// <summary>
        /// Inserts a legend with pairs of labels and values into the document.
        /// </summary>
        void InsertLegend<TLabel, TValue>(ParagraphLegendDefinition<TLabel, TValue> paragraphLegendDefinition);

        void InsertHeader(HeaderLevel level, string header);

        void InsertText(string text);

        /// <summary>
        /// Appends the given text to the current paragraph as a new run.
        /// </summary>
        /// <param name="text">The text that should be appended to the current paragraph.</param>
        /// <returns>The created run, containing the text. Is also append to the paragraph.</returns>
        Run AppendTextToCurrentParagraph(string text);

        Paragraph InsertParagraph();

        void InsertPageBreak();

        AttachedPicture AttachPicture(IPrintImageSource imageSource);

        void InsertIndentedText(int indentLevel, string text);

        Table InsertIndentedTable(int indentLevel, TableDefinition tableData);

        /// <summary>
        /// Top and bottom are signed, while right and left are unsigned.
        /// </summary>
        void SetPageMargins(int top, uint right, int bottom, uint left);
        void SetPageSize(PageSize pageSize);

        void CreatePageNumbers(string localizedPage, JustificationValues justification);

        int GetPrintableAreaWidth();
    }
}
