using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Validation;
using DocumentFormat.OpenXml.Wordprocessing;

using Telririo.Common.Logging;
using Telririo.Common.PrintingX.Document.CustomProperties;
using Telririo.Common.PrintingX.Document.DocumentStyle;
using Telririo.Common.PrintingX.Document.Elements.Legend;
using Telririo.Common.PrintingX.Document.Elements.Matrix;
using Telririo.Common.PrintingX.Document.Elements.Picture;
using Telririo.Common.PrintingX.Document.Elements.SimpleTable;
using Telririo.Common.PrintingX.Document.Elements.Table;
using Telririo.Common.PrintingX.Document.Elements.TableLegend;
using Telririo.Common.PrintingX.Model;

namespace Telririo.Common.PrintingX.Document
{
/// <summary>
/// This class represents a .Xml document generated from either a template or from another preexisting .Xml document with content already inserted.
/// This class contains information about the .Xml document itself, such as; target document, target paragraph and number of Rtfs generated etc.
/// </summary>
public sealed class ProcessingDocument : IPrintingDocument, IDisposable
{
    private const int MINIMAL_IMAGE_RESOLUTION_IN_PPI = 300;
    private const int MAX_INDENT_LEVEL = 7;
    private const int DEFAULT_TAB_STOP_WIDTH = 720;
    private const int DEFAULT_RIGHT_PAGE_MARGIN = 1440;
    private const int DEFAULT_LEFT_PAGE_MARGIN = 1440;

    private readonly Lazy<AttachedPicture> _invalidImageVisualization;
    private readonly WordprocessingDocument _document;
    private readonly bool _useDocumentDefinedStyles;
    private readonly PageSize _defaultPageSize = PageSize.Letter;

    internal WordprocessingDocument Document => _document;

    /// <summary>
    /// The body content of the document.
    /// </summary>
    internal Body Body => _document.MainDocumentPart.Document.Body;

    /// <summary>
    /// The paragraph after which all new content will be added.
    /// </summary>
    public OpenXmlElement TargetParagraph { get; set; }

    /// <summary>
    /// Custom styles defined in the document.
    /// </summary>
    public Styles DocumentStyles => _document.MainDocumentPart.StyleDefinitionsPart.Styles;

    public ProcessingDocument(WordprocessingDocument targetDocument)
        :this(targetDocument, false)
    {}

    public ProcessingDocument (WordprocessingDocument targetDocument, bool useDocumentDefinedStyles)
    {
        _document = targetDocument;
        _useDocumentDefinedStyles = useDocumentDefinedStyles;
        // Styles are added before the template tables are fixed. Both must run before content is
        // inserted.
        UpdateStyles();

        // Lazy is built with isThreadSafe set to false, so the placeholder may only be created
        // from one thread at a time.
        _invalidImageVisualization = new Lazy<AttachedPicture>(CreateInvalidImage, false);
        FixTemplateSchemaValidationErrors();
    }

    /// <summary>
    /// Draws a small 100 x 15 pixel bitmap with a warning text. It goes through the public
    /// AttachPicture, which does no resampling. The bitmap is disposed once it is written.
    /// </summary>
    private AttachedPicture CreateInvalidImage()
    {
        using (var bitmap = new Bitmap(100, 15))
        {
            using (var graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(System.Drawing.Color.Bisque);
                graphics.DrawString("Image missing", SystemFonts.DefaultFont, Brushes.Red, 10, 2);
            }

            return AttachPicture(bitmap);
        }
    }

    #region Methods used for finalizing the creation of the document
    /// <summary>
    /// Closes the document.
    /// </summary>
    public void Close() => _document.Close();

    /// <summary>
    /// Validates the document against the supplied file format version.
    /// </summary>
    public IEnumerable<ValidationErrorInfo> Validate(FileFormatVersions fileFormat) => new OpenXmlValidator(fileFormat).Validate(_document);
    #endregion

    #region Methods used for inserting elements into the document
    /// <summary>
    /// Generates a .Png file of the supplied input image, and inserts the .Png into the document
    /// </summary>
    public void InsertPicture(IPrintImageSource imageSource)
    {
        if (imageSource.IsEmpty)
            return;

        var attachedPicture = AttachPicture(imageSource);
        PictureDimensions dimensions = attachedPicture.OriginalDimensions;

        InsertPicture(attachedPicture, dimensions);
    }

    public void InsertPicture(IPrintImageSource imageSource, Inches width)
    {
        if (imageSource.IsEmpty)
            return;

        // Upscaling uses the width requested for the page, not the image's own size, so a small
        // image printed large still gets enough pixels.
        var attachedPicture = AttachPicture(imageSource, width);
        // The size on the page is worked out again from the pixel size and resolution of the
        // original image. The upscaled copy is only used for its pixels, so the size on the page
        // does not change.
        PictureDimensions dimensions = attachedPicture.OriginalDimensions.CreateWithSameAspectRatio(width);

        InsertPicture(attachedPicture, dimensions);
    }

    public void InsertPicture(IPrintImageSource imageSource, Inches maxWidth, Inches maxHeight)
    {
        if (imageSource.IsEmpty)
            return;

        var attachedPicture = AttachPicture(imageSource, maxWidth, maxHeight);
        PictureDimensions dimensions = attachedPicture.OriginalDimensions.CreateWithSameAspectRatio(maxWidth, maxHeight);

        InsertPicture(attachedPicture, dimensions);
    }

    private void InsertPicture(AttachedPicture attachedPicture, PictureDimensions dimensions)
    {
        var picture = new PictureDefinition(attachedPicture, dimensions);
        var paragraph = InsertParagraph();
        paragraph.InsertPicture(picture);
    }

    /// <summary>
    /// Inserts an Rtf "MIME content" chunk element into the document
    /// </summary>
    public void AddRtf(Stream rtfDocument)
    {
        if (rtfDocument == null)
            return;

        // The stream is rewound so that a stream the caller has already written to is read from
        // the start.
        rtfDocument.Position = 0;
        var altChunk = CreateChunk(rtfDocument);

        // The chunk becomes the new TargetParagraph, so several RTF chunks keep the order of the
        // calls.
        Body.InsertAfter(altChunk, TargetParagraph);
        TargetParagraph = altChunk;
    }

    private AltChunk CreateChunk(Stream rtfDocument)
    {
        var chunkId = CreateChunkId();
        AlternativeFormatImportPart chunk = _document.MainDocumentPart.AddAlternativeFormatImportPart(AlternativeFormatImportPartType.Rtf, chunkId);

        chunk.FeedData(rtfDocument);
        return new AltChunk { Id = chunkId };
    }

    /// <summary>
    /// Starts at 1 and goes up with every RTF. This keeps chunk relationship ids unique within this
    /// document instance.
    /// </summary>
    private int _numberOfRtfs = 1;

    private string CreateChunkId()
    {
        string id = "ChunkId" + _numberOfRtfs;
        _numberOfRtfs++;

        return id;
    }

    /// <summary>
    /// Inserts custom document properties into the document
    /// </summary>
    public void SetCustomProperties(List<CustomProperty> documentProperties)
    {
        if (documentProperties == null)
            return;

        CustomFileProperties properties = new CustomFileProperties(_document);
        properties.AssignProperties(documentProperties);
    }

    /// <summary>
    /// Inserts supplied table matrix into the document
    /// </summary>
    public void InsertMatrix(MatrixDefinition matrixDefinition, string columnLabel, string rowLabel)
    {
        var boarderColor = GetMatrixFirstColumnBoarderColorFromStyles();
        Elements.Matrix.Matrix table = new Elements.Matrix.Matrix(matrixDefinition, columnLabel, rowLabel, boarderColor);

        // Each inserted element becomes the new TargetParagraph, so content is added in the order
        // of the calls.
        Body.InsertAfter(table, TargetParagraph);
        TargetParagraph = table;
    }

    private string GetMatrixFirstColumnBoarderColorFromStyles()
    {
        // Falls back to "auto" when the matrix style is missing or has no borders.
        var boarderColor = "auto";
        // Retrieving the right border color from the document instead
        Style style = _document.MainDocumentPart.StyleDefinitionsPart.Styles.OfType<Style>().FirstOrDefault(s => s.StyleId == TelririoPrintingStyle.MATRIX_STYLE_NAME);
        if (style != null)
        {
            // Searching first for only the first column
            TableStyleProperties tableStyleProperty = style.ChildElements.OfType<TableStyleProperties>().FirstOrDefault(s => s.Type == TableStyleOverrideValues.FirstColumn);
            // The first-column right border is preferred. This is the line that separates row
            // labels from the values.
            TableCellBorders cellBorders = tableStyleProperty?.ChildElements.OfType<TableStyleConditionalFormattingTableCellProperties>().FirstOrDefault()?.ChildElements.OfType<TableCellBorders>().FirstOrDefault();
            if (cellBorders?.RightBorder != null)
            {
                boarderColor = cellBorders.RightBorder.Color;
            }
            else
            {
                // If no match, then searching for the table styles borders instead
                TableBorders tableBorders = style.ChildElements.OfType<StyleTableProperties>().FirstOrDefault()?.ChildElements.OfType<TableBorders>().FirstOrDefault();
                if (tableBorders != null)
                {
                    // Takes the first table border that is set, checked in the order left, top,
                    // right, bottom.
                    BorderType match = new BorderType[] { tableBorders.LeftBorder, tableBorders.TopBorder, tableBorders.RightBorder, tableBorders.BottomBorder }.FirstOrDefault(b => b != null);
                    if (match != null)
                    {
                        boarderColor = match.Color;
                    }
                }
            }
        }

        return boarderColor;
    }

    /// <summary>
    /// Inserts supplied table definition into the document as a table
    /// </summary>
    public Elements.Table.Table InsertTable(TableDefinition tableData)
    {
        Elements.Table.Table table = new Elements.Table.Table(tableData);

        Body.InsertAfter(table, TargetParagraph);
        TargetParagraph = table;

        return table;
    }

    public VerticalTable InsertVerticalTable(TableDefinition tableData)
    {
        VerticalTable table = new VerticalTable(tableData);

        Body.InsertAfter(table, TargetParagraph);
        TargetParagraph = table;

        return table;
    }

    public void InsertTableLegend(TableLegendDefinition legendTableDefinition)
    {
        Elements.TableLegend.TableLegend table = new Elements.TableLegend.TableLegend(legendTableDefinition);

        Body.InsertAfter(table, TargetParagraph);
        TargetParagraph = table;
    }

    public void InsertSimpleTable(SimpleTableDefinition simpleTableDefinition)
    {
        SimpleTable table = new SimpleTable(simpleTableDefinition);

        Body.InsertAfter(table, TargetParagraph);
        TargetParagraph = table;
    }

    /// <summary>
    /// Inserts supplied paragraph legend definition into the document
    /// </summary>
    public void InsertLegend<TLabel, TValue>(ParagraphLegendDefinition<TLabel, TValue> paragraphLegendTableDefinition)
    {
        ParagraphLegend<TLabel, TValue> table = new ParagraphLegend<TLabel, TValue>(paragraphLegendTableDefinition);

        Body.InsertAfter(table, TargetParagraph);
        TargetParagraph = table;
    }

    /// <summary>
    /// Inserts supplied header text into the document for supplied header level
    /// </summary>
    public void InsertHeader(HeaderLevel level, string header)
    {
        var headerParagraph = CreateHeader(level, header);

        Body.InsertAfter(headerParagraph, TargetParagraph);
        TargetParagraph = headerParagraph;
    }

    /// <summary>
    /// Inserts supplied text into the document
    /// </summary>
    public void InsertText(string text)
    {
        var paragraph = InsertParagraph();
        paragraph.InsertText(text);
        TargetParagraph = paragraph;
    }

    /// <summary>
    /// Appends supplied text to the current target paragraph
    /// </summary>
    public Run AppendTextToCurrentParagraph(string text)
    {
        Run newText = new Run(new Text(text) { Space = SpaceProcessingModeValues.Preserve });
        // Throws when TargetParagraph is null. The text is added to whatever the target currently
        // is, which may be a table.
        TargetParagraph.AppendChild(newText);
        return newText;
    }

    /// <summary>
    /// Inserts an temp empty paragraph into the document. This can be used prior to inserting a fragment at a specific position
    /// </summary>
    public Elements.Paragraph InsertParagraph()
    {
        var paragraph = new Elements.Paragraph();

        Body.InsertAfter(paragraph, TargetParagraph);
        TargetParagraph = paragraph;

        return paragraph;
    }

    public void InsertPageBreak()
    {
        var hardBreak = new Break { Type = BreakValues.Page };
        var paragraph = InsertParagraph();

        paragraph.AppendChild(new Run(hardBreak));
    }

    public AttachedPicture AttachPicture(IPrintImageSource imageSource)
    {
        return AttachPicture(imageSource, img => img);
    }

    public void InsertIndentedText(int indentLevel, string text)
    {
        var paragraph = InsertParagraph();
        var indentedText = new Run();

        // Levels above 7 are capped at 7. Zero or negative values add no tabs, because the loop
        // does not run.
        indentLevel = Math.Min(indentLevel, MAX_INDENT_LEVEL);

        for (int i = 0; i < indentLevel; i++)
        {
            indentedText.AppendChild(new TabChar());
        }

        indentedText.AppendChild(new Text(text) { Space = SpaceProcessingModeValues.Preserve });
        paragraph.AppendChild(indentedText);

        TargetParagraph = paragraph;
    }

    public Elements.Table.Table InsertIndentedTable(int indentLevel, TableDefinition tableData)
    {
        var paragraph = InsertParagraph();
        var table = new Elements.Table.Table(tableData);

        indentLevel = Math.Min(indentLevel, MAX_INDENT_LEVEL);
        var tableProperties = table.GetFirstChild<TableProperties>();

        table.SetWidth(GetTableWidth(paragraph, indentLevel));
        // The indent is applied through TableIndentation, one 720 twip tab stop per level. The
        // table width above has already been made smaller by the same amount so that it still fits
        // within the margins.
        if (indentLevel > 0)
        {
            // Indent the table the supplied indentation level from the Left hand side
            TableIndentation tableIndentation = new TableIndentation
            {
                Type = TableWidthUnitValues.Dxa,
                Width = DEFAULT_TAB_STOP_WIDTH * indentLevel
            };

            // The schema wants the indentation right after the table width.
            tableProperties.InsertAfter(tableIndentation, tableProperties.GetFirstChild<TableWidth>());
        }

        // The table follows the new paragraph in the body and becomes the target, so later content
        // follows the table.
        Body.InsertAfter(table, paragraph);
        TargetParagraph = table;
        return table;
    }

    private int GetTableWidth(Paragraph paragraph, int indentLevel)
    {
        // A new section is only created when the paragraph sits directly in the body. Otherwise
        // First() below needs a section that already exists.
        if (paragraph.Parent is Body)
        {
            EnsureAtLeastOneSectionExists();
        }

        var firstSection = GetBodySectionProperties().First();
        // When the section has no size or margins, Letter size and one-inch side margins are used
        // as defaults.
        var pagesize = firstSection.GetFirstChild<DocumentFormat.OpenXml.Wordprocessing.PageSize>() ?? PageSize.ToOpenXmlPageSize(_defaultPageSize);
        var margin = firstSection.GetFirstChild<PageMargin>() ?? new PageMargin { Right = DEFAULT_RIGHT_PAGE_MARGIN, Left = DEFAULT_LEFT_PAGE_MARGIN };

        return CalculateTableWidth(indentLevel, pagesize, margin);
    }

    /// <summary>
    /// All values are in twentieths of a point, so 1440 is one inch. Example: Letter width 12240
    /// minus margins of 1440 and 1440, at indent level 2 (2 x 720), gives 7920. The cast to int can
    /// give a negative width when the margins and indent are wider than the page.
    /// </summary>
    private static int CalculateTableWidth(int indentLevel, DocumentFormat.OpenXml.Wordprocessing.PageSize pagesize, PageMargin margin)
    {
        // The width of a table is defined as the parent container width (i.e., paper pagesize), minus (Left margin and Right margin). Also, if a indentation level is requested, subtract that with the Tab stop width
        var width = pagesize.Width - margin.Left - margin.Right - DEFAULT_TAB_STOP_WIDTH * indentLevel;

        return (int)width;
    }

    public void SetPageMargins(int top, uint right, int bottom, uint left)
    {
        EnsureAtLeastOneSectionExists();
        var sectionsProperties = GetBodySectionProperties();
        var margin = new PageMargin
        {
            Top = top,
            Right = right,
            Bottom = bottom,
            Left = left,
            Header = 720u, // Specify as per the template setup
            Footer = 720u, // Specify as per the template setup
            Gutter = 0u    // Specify as per the template setup
        };

        // The same PageMargin instance is given to every section. An existing PageMargin is
        // replaced in its place, so each section keeps one margin element.
        foreach (var sectionProperty in sectionsProperties)
        {
            ReplaceOrAppend(sectionProperty, margin);
        }
    }

    public void SetPageSize(PageSize pageSize)
    {
        EnsureAtLeastOneSectionExists();
        var sectionsProperties = GetBodySectionProperties();
        foreach (var sectionProperty in sectionsProperties)
        {
            // An existing PageSize is replaced in its place, so each section keeps one page size.
            var newPageSize = new DocumentFormat.OpenXml.Wordprocessing.PageSize
            {
                Height = pageSize.Height,
                Width = pageSize.Width
            };
            ReplaceOrAppend(sectionProperty, newPageSize);
        }
    }

    /// <summary>
    /// Puts the element in the place of the section's existing element of its type, or at the end
    /// when there is none.
    /// </summary>
    private static void ReplaceOrAppend<T>(SectionProperties sectionProperty, T element) where T : OpenXmlElement
    {
        var existing = sectionProperty.GetFirstChild<T>();
        if (existing != null)
            sectionProperty.ReplaceChild(element, existing);
        else
            sectionProperty.AppendChild(element);
    }

    public void CreatePageNumbers(string localizedPage, JustificationValues justification)
    {
        var (footer, footerPartId) = CreateFooter();

        // FirstChild is the paragraph that GenerateFooterPartContent creates, so the page number
        // run goes inside it.
        footer.FirstChild.AppendChild(PageNumbers.CreatePageNumberRun(localizedPage));
        AlignEntireMarginal(footer, justification);

        SetFooterForAllDocumentSections(footerPartId);
    }

    public int GetPrintableAreaWidth()
    {
        EnsureAtLeastOneSectionExists();
        var firstSection = GetBodySectionProperties().First();
        var pagesize = firstSection.GetFirstChild<DocumentFormat.OpenXml.Wordprocessing.PageSize>() ?? PageSize.ToOpenXmlPageSize(_defaultPageSize);
        var margin = firstSection.GetFirstChild<PageMargin>() ?? new PageMargin { Right = DEFAULT_RIGHT_PAGE_MARGIN, Left = DEFAULT_LEFT_PAGE_MARGIN };

        return CalculateTableWidth(0, pagesize, margin);
    }

    private void EnsureAtLeastOneSectionExists()
    {
        if (!GetBodySectionProperties().Any())
        {
            Body.AppendChild(new SectionProperties());
        }
    }

    /// <summary>
    /// Assigns the supplied footer marginal part to all sections of the document
    /// </summary>
    private void SetFooterForAllDocumentSections(string footerPartId)
    {
        EnsureAtLeastOneSectionExists();
        var sectionsProperties = GetBodySectionProperties();
        foreach (var sectionProperty in sectionsProperties)
        {
            // Prepended because the schema wants footer references at the start of
            // SectionProperties. Each call to CreatePageNumbers adds another footer part and
            // another reference.
            sectionProperty.PrependChild(new FooterReference { Type = HeaderFooterValues.Default, Id = footerPartId });
        }
    }

    private IEnumerable<SectionProperties> GetBodySectionProperties() => _document.MainDocumentPart.Document.Body.Elements<SectionProperties>();

    /// <summary>
    /// Aligns the contents of the marginal
    /// </summary>
    private void AlignEntireMarginal(OpenXmlPartRootElement marginal, JustificationValues justification)
    {
        if (marginal.FirstChild is Paragraph paragraphText)
        {
            // Properties are created only when they are missing, so a style already set on the
            // paragraph is kept.
            paragraphText.ParagraphProperties ??= new ParagraphProperties();
            paragraphText.ParagraphProperties.Justification = new Justification { Val = justification };
        }
    }

    private (Footer, string) CreateFooter()
    {
        var footerPart = _document.MainDocumentPart.AddNewPart<FooterPart>();
        var footerPartId = _document.MainDocumentPart.GetIdOfPart(footerPart);
        var footer = GenerateFooterPartContent(footerPart);
        return (footer, footerPartId);
    }

    private Footer GenerateFooterPartContent(FooterPart part)
    {
        Footer footer = new Footer();
        Paragraph paragraph = new Paragraph() { RsidParagraphAddition = "00164C17", RsidRunAdditionDefault = "00164C17" };

        ParagraphProperties paragraphProperties = new ParagraphProperties();
        ParagraphStyleId paragraphStyleId = new ParagraphStyleId() { Val = "Footer" };

        paragraphProperties.Append(paragraphStyleId);

        paragraph.Append(paragraphProperties);

        footer.Append(paragraph);

        part.Footer = footer;
        return footer;
    }
    #endregion

    #region Image related methods
    private AttachedPicture AttachPicture(IPrintImageSource imageSource, Inches width)
    {
        return AttachPicture(imageSource, img => EnsureMinimalResolution(img, width));
    }

    private AttachedPicture AttachPicture(IPrintImageSource imageSource, Inches maxWidth, Inches maxHeight)
    {
        return AttachPicture(imageSource, img => EnsureMinimalResolution(img, maxWidth, maxHeight));
    }

    /// <summary>
    /// Generates a .Png file of the supplied input image, and inserts the .Png into the supplied main document part
    /// </summary>
    private AttachedPicture AttachPicture(IPrintImageSource imageSource, Func<Image, Image> ensureDefinedResolution)
    {
        using (var originalImage = imageSource?.RetrieveImage())
        {
            // A missing image is shown as one shared placeholder picture. It is created lazily, so
            // its image part is added to the package at most once, and every missing image refers
            // to that same part.
            if (originalImage == null)
            {
                // If the image does not exist, an invalid image if returned instead
                return _invalidImageVisualization.Value;
            }

            // The delegate returns either the original image or a new upscaled copy. Both are
            // disposed by the using blocks here.
            using (var image = ensureDefinedResolution(originalImage))
            {
                // Get a new reference to the image after giving it a defined resolution
                return AttachPicture(image);
            }
        }
    }

    private static Image EnsureMinimalResolution(Image originalImage, Inches width)
    {
        var dimensions = GetDimensions(originalImage).CreateWithSameAspectRatio(width);

        return EnsureMinimalResolution(originalImage, dimensions);
    }

    private static Image EnsureMinimalResolution(Image originalImage, Inches maxWidth, Inches maxHeight)
    {
        var dimensions = GetDimensions(originalImage).CreateWithSameAspectRatio(maxWidth, maxHeight);
        return EnsureMinimalResolution(originalImage, dimensions);
    }

    private static PictureDimensions GetDimensions(Image originalImage)
    {
        return new PictureDimensions(
            originalImage.Width,
            originalImage.Height,
            originalImage.HorizontalResolution,
            originalImage.VerticalResolution);
    }

    /// <summary>
    /// Makes sure that the image has a minimum required resolution.
    /// This is an effort to avoid that images are printed with pixelated lines, that results in insufficient quality.
    /// </summary>
    private static Image EnsureMinimalResolution(Image originalImage, PictureDimensions targetDimensions)
    {
        // The minimum pixel size is whatever the target print size needs at 300 pixels per inch on
        // each axis.
        var minimumResolution = targetDimensions.GetMinimumResolution(MINIMAL_IMAGE_RESOLUTION_IN_PPI, MINIMAL_IMAGE_RESOLUTION_IN_PPI);

        var minimumPixelWidth = (int)minimumResolution.Width;
        var minimumPixelHeight = (int)minimumResolution.Height;

        // Returns the caller's own image when it already meets the minimum pixel size.
        // AttachPicture disposes whatever this returns and then disposes the original as well, so
        // the same image can be disposed twice on this path.
        if (originalImage.Width >= minimumPixelWidth && originalImage.Height >= minimumPixelHeight)
        {
            // No need to resample the image, as it has sufficient resolution.
            return originalImage;
        }

        // To avoid distortion, target image dimensions is set to match the aspect ratio of the original image
        // Ensuring that the original image is always part of the result, we only increase the dimensions if the minimum is higher than the original
        var targetImagePixelWidth = Math.Max(originalImage.Width, minimumPixelWidth);
        var targetImagePixelHeight = Math.Max(originalImage.Height, minimumPixelHeight);
        // The stored resolution is at least 300 PPI, and a higher resolution already on the
        // original is kept.
        var desiredResolutionX = Math.Max(originalImage.HorizontalResolution, MINIMAL_IMAGE_RESOLUTION_IN_PPI);
        var desiredResolutionY = Math.Max(originalImage.VerticalResolution, MINIMAL_IMAGE_RESOLUTION_IN_PPI);

        // The new bitmap is owned by the caller, and AttachPicture disposes it once it has been
        // written as a PNG.
        var targetImage = new Bitmap(targetImagePixelWidth, targetImagePixelHeight);
        targetImage.SetResolution(desiredResolutionX, desiredResolutionY);

        using (var graphics = Graphics.FromImage(targetImage))
        {
            graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            graphics.DrawImage(originalImage, 0, 0, targetImagePixelWidth, targetImagePixelHeight);
        }

        return targetImage;
    }

    /// <summary>
    /// Writes the supplied image as a .Png into a new image part of the document.
    /// The reference id of the image part and the dimensions of the image are then supplied as output to the caller.
    /// </summary>
    private AttachedPicture AttachPicture(Image image)
    {
        var mainDocumentPart = _document.MainDocumentPart;
        // Every call adds a new image part. Pictures that are the same are not de-duplicated.
        var imagePart = mainDocumentPart.AddImagePart(ImagePartType.Png);

        // Open a stream to the new .png document
        using (var stream = new MemoryStream())
        {
            image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            // The stream has to be rewound after Save, or FeedData would read from the end and
            // write an empty part.
            stream.Position = 0;
            imagePart.FeedData(stream);
        }

        // Give the new .png document a relative ID, which must be supplied while inserting the picture in the document body of the Wordprocessing document
        string referenceId = mainDocumentPart.GetIdOfPart(imagePart);

        var dimensions = new PictureDimensions(image.Width, image.Height, image.HorizontalResolution, image.VerticalResolution);

        return new AttachedPicture(referenceId, dimensions);
    }
    #endregion

    /// <summary>
    /// Runs once in the constructor, before any content is added. Every TableLook in body, header
    /// and footer tables is removed, then one new TableLook is created under TableProperties, and
    /// then every ConditionalFormatStyle is removed. This order puts the element back where the
    /// schema expects it.
    /// </summary>
    private void FixTemplateSchemaValidationErrors()
    {
        // This is a workaround in order to fix a Wordprocessing Table schema validation issue caused by the template file.
        // Replacing the "InvalidTableLook" that was followed by "ConditionalFormatStyle" with a "TableLook" before "ConditionalFormatStyle".
        // Notes: This is likely caused by a bug in the Word version used when creating the template. This does not happen when the document is created in an later version of Word (^13).
        var tables = GetAllDocumentTables();

        foreach (var table in tables)
        {
            table.Descendants<TableLook>().ToList().ForEach(tl => tl.Remove());
            DocumentElement.CreateNodeHierarchy<TableProperties, TableLook>(table);
            table.Descendants<ConditionalFormatStyle>().ToList().ForEach(s => s.Remove());
        }
    }

    private IEnumerable<DocumentFormat.OpenXml.Wordprocessing.Table> GetAllDocumentTables()
    {
        // Headers and footers are separate parts, so their tables have to be gathered apart from
        // the main body.
        return _document.MainDocumentPart.Document.Descendants<DocumentFormat.OpenXml.Wordprocessing.Table>()
            .Concat(_document.MainDocumentPart.HeaderParts.SelectMany(h => h.Header.Descendants<DocumentFormat.OpenXml.Wordprocessing.Table>()))
            .Concat(_document.MainDocumentPart.FooterParts.SelectMany(h => h.Footer.Descendants<DocumentFormat.OpenXml.Wordprocessing.Table>()));
    }

    private static Paragraph CreateHeader(HeaderLevel level, string header)
    {
        var styleTag = GetHeaderStyleTag(level);
        var paragraphProperties = new ParagraphProperties(new ParagraphStyleId() { Val = styleTag });
        var headerText = new Run(new Text(header));

        return new Paragraph(paragraphProperties, headerText)
        {
            RsidParagraphAddition = "00F53366",
            RsidParagraphProperties = "00F53366",
            RsidRunAdditionDefault = "00F53366"
        };
    }

    private static string GetHeaderStyleTag(HeaderLevel level)
    {
        switch (level)
        {
            case HeaderLevel.Level1: return TelririoPrintingStyle.HEADING1;
            case HeaderLevel.Level2: return TelririoPrintingStyle.HEADING2;
            case HeaderLevel.Level3: return TelririoPrintingStyle.HEADING3;
            case HeaderLevel.Level4: return TelririoPrintingStyle.HEADING4;

            // Only levels 1 to 4 have a style. Any other value throws.
            default: throw new ArgumentException($"Supplied header level \"{level}\" not recognized.");
        }
    }

    /// <summary>
    /// Retrieves document styles from either the default style document or the document itself.
    /// </summary>
    private void UpdateStyles()
    {
        var documentStyle = new TelririoPrintingStyle(_document, _useDocumentDefinedStyles);
        documentStyle.AddDefaultStylesToDocument();
    }

    void IDisposable.Dispose() => _document.Dispose();
}
}
