/*
 * Builds a floating (anchored) picture for a WordprocessingML document. The constructor calls
 * CreateContent once and appends the returned Anchor as the drawing's only child. The picture is
 * aligned horizontally and vertically against the page margin, and text wraps around it on both
 * sides. Its size comes from the definition's UsedDimensions, converted from inches to EMU, and
 * the same size is written to the outer extent and to the inner shape transform. The image bytes
 * are not placed here: the Blip only points to an image part through the referenced picture's id.
 */
using System;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Drawing;
using DocumentFormat.OpenXml.Drawing.Pictures;
using DocumentFormat.OpenXml.Drawing.Wordprocessing;
using D = DocumentFormat.OpenXml.Drawing;
using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;
using P = DocumentFormat.OpenXml.Drawing.Pictures;
using Wp = DocumentFormat.OpenXml.Wordprocessing;

namespace Telririo.Common.PrintingX.Document.Elements.Picture
{
    /// <summary>
    /// Derives from the Wordprocessing Drawing element, so an instance can be placed in a run like
    /// any other drawing.
    /// </summary>
    public sealed class AnchorPicture : Wp.Drawing
    {
        /// <summary>
        /// Number of English Metric Units per inch, the unit DrawingML uses for sizes and offsets;
        /// for example 2.5 inches becomes 2286000 EMU.
        /// </summary>
        private const long SCALING_FACTOR = 914400L;

        /// <summary>
        /// The two alignment values are written into the position elements as their schema strings,
        /// for example Center becomes "center", by casting an EnumValue to string.
        /// </summary>
        public AnchorPicture(PictureDefinition definition, HorizontalAlignmentValues horizontalAlignment, VerticalAlignmentValues verticalAlignment)
        {
            AppendChild(CreateContent(definition, horizontalAlignment, verticalAlignment));
        }

        /// <summary>
        /// The child elements are passed in the order the anchor schema requires: simple position,
        /// horizontal and vertical position, extent, effect extent, wrap, properties, frame locks,
        /// then the graphic. Reordering them can produce a document that Word rejects.
        /// </summary>
        private DocumentFormat.OpenXml.Drawing.Wordprocessing.Anchor CreateContent(PictureDefinition definition, HorizontalAlignmentValues horizontalAlignment, VerticalAlignmentValues verticalAlignment)
        {
            // The generator is created per call, but its counter is static, so each picture still
            // gets a distinct id for the life of the process.
            PictureIdGenerator idGenerator = new PictureIdGenerator();

            // UsedDimensions may differ from the picture's original size, so the picture is
            // stretched to whatever this holds.
            PictureDimensions dimensions = definition.UsedDimensions;

            // The cast truncates any fractional EMU; 1.5 inches gives exactly 1371600, and a
            // negative size would pass through unchecked.
            long widthInEmu = (long)(dimensions.WidthInInches * SCALING_FACTOR);
            long heightInEmu = (long)(dimensions.HeightInInches * SCALING_FACTOR);

            return new DocumentFormat.OpenXml.Drawing.Wordprocessing.Anchor(
                    new DocumentFormat.OpenXml.OpenXmlElement[]
                    {
                        new SimplePosition() { X = 1958196L, Y = 3036498L },
                        new HorizontalPosition()
                        {
                            RelativeFrom = HorizontalRelativePositionValues.Margin,
                            HorizontalAlignment = new HorizontalAlignment { Text = (string)new EnumValue<HorizontalAlignmentValues>(horizontalAlignment) }
                        },
                        new VerticalPosition()
                        {
                            RelativeFrom = VerticalRelativePositionValues.Margin,
                            VerticalAlignment = new VerticalAlignment { Text = (string)new EnumValue<VerticalAlignmentValues>(verticalAlignment) }
                        },
                        new Extent()
                        {
                            Cx = widthInEmu,
                            Cy = heightInEmu
                        },
                        new EffectExtent()
                        {
                            LeftEdge = 0L,
                            TopEdge = 0L,
                            RightEdge = 0L,
                            BottomEdge = 0L
                        },
                        new WrapSquare() { WrapText = WrapTextValues.BothSides },
                        new DocProperties()
                        {
                            Id = idGenerator.GenerateId(),
                            Name = definition.PictureName
                        },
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
                                                            // Embed must equal the relationship id under which
                                                            // the image part was added to the document; if no
                                                            // such relationship exists, the picture shows as
                                                            // broken.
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
                                    // Marks the graphic data as a DrawingML picture, matching the
                                    // pic:Picture child it contains.
                                    Uri = "http://schemas.openxmlformats.org/drawingml/2006/picture"
                                }
                            })
                    })
            {
                // Distances are in EMU: 114300 is one eighth of an inch of gap to the left and
                // right of the picture, none above or below. Because SimplePos is false, the
                // SimplePosition coordinates above are ignored and the margin alignment decides
                // where the picture sits. BehindDoc false puts it in front of the text.
                DistanceFromTop = 0U,
                DistanceFromBottom = 0U,
                DistanceFromLeft = 114300U,
                DistanceFromRight = 114300U,
                SimplePos = false,
                RelativeHeight = 251660288U,
                BehindDoc = false,
                Locked = false,
                LayoutInCell = true,
                AllowOverlap = true
            };
        }

        /// <summary>
        /// A new instance is built on every call because an OpenXML element can belong to only one
        /// parent. It carries just the URI and no child content.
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
