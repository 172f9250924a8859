/*
 * Holds a picture size in inches, built either from pixels and resolution or directly. It can
 * produce a scaled copy that keeps the aspect ratio, either to a given width or to fit a box. It
 * can also give the pixel counts needed at a given resolution.
 */
namespace Telririo.Common.PrintingX.Document
{
    public class PictureDimensions
    {
        public double WidthInInches => Width.Value;

        public double HeightInInches => Height.Value;

        public Inches Width { get; }

        public Inches Height { get; }

        /// <summary>
        /// A height of zero gives infinity, or NaN when the width is also zero.
        /// </summary>
        public double AspectRatio => WidthInInches / HeightInInches; // = Width/Height

        /// <summary>
        /// Example: 1920 x 1080 pixels at 96 ppi in both directions gives 20 x 11.25 inches.
        /// </summary>
        public PictureDimensions(int widthInPixels, int heightInPixels, float horizontalResolutionInPpi, float verticalResolutionInPpi)
                : this(Inches.FromPixels(widthInPixels, horizontalResolutionInPpi), Inches.FromPixels(heightInPixels, verticalResolutionInPpi))
        {
        }

        public PictureDimensions(Inches width, Inches height)
        {
            Width = width;
            Height = height;
        }

        public PictureDimensions CreateWithSameAspectRatio(Inches newWidth)
        {
            return new PictureDimensions(newWidth, GetHeightInAspect(newWidth));
        }

        /// <summary>
        /// Landscape and portrait pictures fit inside the box. A square picture uses the smaller
        /// limit for both sides.
        /// </summary>
        public PictureDimensions CreateWithSameAspectRatio(Inches maxWidth, Inches maxHeight)
        {
            if (AspectRatio > 1.0) // landscape
            {
                return CreateLandscapeWithSameAspectRatio(maxWidth, maxHeight);
            }
            if (AspectRatio < 1.0) // portrait
            {
                return CreatePortraitWithSameAspectRatio(maxWidth, maxHeight);
            }

            return CreateWithSameAspectRatio(maxWidth < maxHeight ? maxWidth : maxHeight);
        }

        /// <summary>
        /// Example: a 2 x 4 inch picture (ratio 0.5) in a 3 x 5 box is first scaled to width 3,
        /// which gives height 6. Since 6 is more than 5, the height becomes 5 and the width 2.5.
        /// </summary>
        private PictureDimensions CreatePortraitWithSameAspectRatio(Inches maxWidth, Inches maxHeight)
        {
            var thisWidth = maxWidth;
            var thisHeight = GetHeightInAspect(maxWidth);
            if (thisHeight > maxHeight)
            {
                thisHeight = maxHeight;
                thisWidth = GetWidthInAspect(thisHeight);
            }

            return new PictureDimensions(thisWidth, thisHeight);
        }

        /// <summary>
        /// Example: a 4 x 2 inch picture (ratio 2) in a 5 x 2 box is scaled to height 2, which
        /// gives width 4. That is within 5, so the result stays 4 x 2.
        /// </summary>
        private PictureDimensions CreateLandscapeWithSameAspectRatio(Inches maxWidth, Inches maxHeight)
        {
            var thisWidth = GetWidthInAspect(maxHeight);
            var thisHeight = maxHeight;
            if (thisWidth > maxWidth)
            {
                thisWidth = maxWidth;
                thisHeight = GetHeightInAspect(thisWidth);
            }

            return new PictureDimensions(thisWidth, thisHeight);
        }

        private Inches GetWidthInAspect(Inches height)
        {
            return height * AspectRatio;
        }

        private Inches GetHeightInAspect(Inches width)
        {
            return width / AspectRatio;
        }

        /// <summary>
        /// The pixel count is inches times ppi. Example: 2.5 inches at 300 ppi gives 750.
        /// </summary>
        public Size GetMinimumResolution(float horizontalResolutionInPpi, float verticalResolutionInPpi)
        {
            return new Size(InchesToPixels(WidthInInches, horizontalResolutionInPpi),
                            InchesToPixels(HeightInInches, verticalResolutionInPpi));
        }

        private static double InchesToPixels(double inches, float resolutionInPpi)
        {
            return inches * resolutionInPpi;
        }
    }
}
