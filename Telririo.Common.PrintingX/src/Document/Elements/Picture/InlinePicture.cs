/*
 * Builds a picture that sits in the line of text like a single character, for a WordprocessingML
 * document. The constructor appends the Inline that CreateContent returns as the drawing's only
 * child. Unlike the anchored form, it has no position, wrapping or z-order settings. Its size is
 * UsedDimensions converted from inches to EMU and is used for both the outer extent and the shape
 * transform. The image itself is reached only through the relationship id stored in the Blip.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Drawing;
using DocumentFormat.OpenXml.Drawing.Pictures;
using DocumentFormat.OpenXml.Drawing.Wordprocessing;
using D = DocumentFormat.OpenXml.Drawing;
using P = DocumentFormat.OpenXml.Drawing.Pictures;
using Wp = DocumentFormat.OpenXml.Wordprocessing;

namespace Telririo.Common.PrintingX.Document.Elements.Picture
{
    /// <summary>
    /// Being a Drawing subclass lets the caller add it directly to a run, where it moves with the
    /// surrounding text.
    /// </summary>
    public sealed class InlinePicture : DocumentFormat.OpenXml.Wordprocessing.Drawing
    {
        /// <summary>
        /// DrawingML's EMU-per-inch constant; 1 inch is 914400 EMU, so 0.5 inch is 457200.
        /// </summary>
        private const long SCALING_FACTOR = 914400L;

        /// <summary>
        /// The definition must already hold a referenced picture whose id matches an image part in
        /// the package.
        /// </summary>
        public InlinePicture(PictureDefinition definition)
        {
            AppendChild(CreateContent(definition));
        }

        /// <summary>
        /// The inline schema takes its children in this fixed order: extent, effect extent,
        /// properties, frame locks, graphic.
        /// </summary>
        private DocumentFormat.OpenXml.Drawing.Wordprocessing.Inline CreateContent(PictureDefinition definition)
        {
            // Ids come from a static counter shared with anchored pictures, so inline and floating
            // pictures never receive the same id within one process.
            PictureIdGenerator idGenerator = new PictureIdGenerator();

            // These are the dimensions the caller chose, which default to the picture's original
            // size when the short PictureDefinition constructor was used.
            PictureDimensions dimensions = definition.UsedDimensions;

            // The values are truncated to whole EMU. The same two numbers are reused below so the
            // frame and the drawn shape stay the same size.
            long widthInEmu = (long)(dimensions.WidthInInches * SCALING_FACTOR);
            long heightInEmu = (long)(dimensions.HeightInInches * SCALING_FACTOR);

            return new DocumentFormat.OpenXml.Drawing.Wordprocessing.Inline(
                new DocumentFormat.OpenXml.OpenXmlElement[]
                {
                    new Extent() { Cx = widthInEmu, Cy = heightInEmu },
                    new EffectExtent()
                    {
                        LeftEdge = 0L, TopEdge = 0L, RightEdge = 0L, BottomEdge = 0L
                    },
                    new DocProperties() { Id = idGenerator.GenerateId(), Name = definition.PictureName },
                    new DocumentFormat.OpenXml.Drawing.Wordprocessing.NonVisualGraphicFrameDrawingProperties(
                        new DocumentFormat.OpenXml.OpenXmlElement[]
                        {
                            new D.GraphicFrameLocks() { NoChangeAspect = true }
                        }),
                    new D.Graphic(
                        new DocumentFormat.OpenXml.OpenXmlElement[]
                        {
                            new D.GraphicData(
                                new DocumentFormat.OpenXml.OpenXmlElement[]
                                {
                                    new P.Picture(
                                        new DocumentFormat.OpenXml.OpenXmlElement[]
                                        {
                                            new P.NonVisualPictureProperties(
                                                new DocumentFormat.OpenXml.OpenXmlElement[]{
                                                    new P.NonVisualDrawingProperties() { Id = 0U, Name = definition.PictureName },
                                                    new P.NonVisualPictureDrawingProperties() }),
                                            new P.BlipFill(
                                                new DocumentFormat.OpenXml.OpenXmlElement[]
                                                {
                                                    new D.Blip(
                                                        new DocumentFormat.OpenXml.OpenXmlElement[]
                                                        {
                                                            new D.BlipExtensionList(
                                                                new DocumentFormat.OpenXml.OpenXmlElement[]{ CreateUseLocalDpiBlipExtension() })
                                                        })
                                                    {
                                                        // This is a relationship id, not image data; the
                                                        // referenced part has to be added to the same
                                                        // document part for the picture to render.
                                                        Embed = definition.ReferencedPicture.PictureId,
                                                        CompressionState = BlipCompressionValues.Print
                                                    },
                                                    new D.Stretch(
                                                        new DocumentFormat.OpenXml.OpenXmlElement[]
                                                        {
                                                            new D.FillRectangle()
                                                        })
                                                }),
                                            new P.ShapeProperties(
                                                new DocumentFormat.OpenXml.OpenXmlElement[]
                                                {
                                                    new D.Transform2D(
                                                        new DocumentFormat.OpenXml.OpenXmlElement[]
                                                        {
                                                            new D.Offset() { X = 0L, Y = 0L },
                                                            new D.Extents() { Cx = widthInEmu, Cy = heightInEmu }
                                                        }),
                                                    new D.PresetGeometry(
                                                        new DocumentFormat.OpenXml.OpenXmlElement[]
                                                        {
                                                            new D.AdjustValueList()
                                                        })
                                                    { Preset = ShapeTypeValues.Rectangle }
                                                })
                                        })
                                })
                            {
                                // Declares that the graphic data holds a DrawingML picture.
                                Uri = "http://schemas.openxmlformats.org/drawingml/2006/picture"
                            }
                        })
                })
            {
                // All four gaps are zero, so surrounding text touches the picture's edges.
                DistanceFromTop = 0U,
                DistanceFromBottom = 0U,
                DistanceFromLeft = 0U,
                DistanceFromRight = 0U
            };
        }

        /// <summary>
        /// Builds a Blip extension that has only a URI. A fresh element is needed for each picture
        /// because an element cannot be attached to two parents.
        /// </summary>
        private static BlipExtension CreateUseLocalDpiBlipExtension()
        {
            return new BlipExtension()
            {
                Uri = "{28A0092B-C50C-407E-A947-70E740481C1C}"
            };
        }
    }
}
