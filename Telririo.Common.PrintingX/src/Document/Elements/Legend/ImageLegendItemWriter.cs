/*
 * Writes an image legend item. The image is attached to the shared printing document, and the
 * reference AttachPicture returns is placed in the target run as an inline picture.
 */
using DocumentFormat.OpenXml.Wordprocessing;
using Telririo.Common.PrintingX.Document.Elements.Picture;
using Telririo.Common.PrintingX.Model;

namespace Telririo.Common.PrintingX.Document.Elements.Legend
{
public class ImageLegendItemWriter : ILegendItemWriter<IPrintImageSource>
{
    private readonly IPrintingDocument _printingDocument;

    public ImageLegendItemWriter(IPrintingDocument printingDocument)
    {
        _printingDocument = printingDocument;
    }

    public void WriteToRun(IPrintImageSource image, Run targetRun)
    {
        targetRun.AppendChild(new InlinePicture(new PictureDefinition(_printingDocument.AttachPicture(image))));
    }
}
}
