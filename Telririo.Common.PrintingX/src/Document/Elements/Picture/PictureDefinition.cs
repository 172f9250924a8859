/*
 * Holds what one placed picture needs: the attached image, the size to draw it at, and a display
 * name numbered from a static counter.
 */
namespace Telririo.Common.PrintingX.Document.Elements.Picture
{
    public class PictureDefinition
    {
        /// <summary>
        /// The counter is shared by all definitions in the process, so names run "Picture 1",
        /// "Picture 2" and so on across every document, not per document.
        /// </summary>
        private static int _pictureNr = 1;

        public AttachedPicture ReferencedPicture { get; private set; }

        public PictureDimensions UsedDimensions { get; private set; }

        public string PictureName { get; private set; }

        /// <summary>
        /// Uses the picture's original dimensions as the drawn size.
        /// </summary>
        public PictureDefinition(AttachedPicture referencedPicture) : this(referencedPicture, referencedPicture.OriginalDimensions)
        {
        }

        public PictureDefinition(AttachedPicture referencedPicture, PictureDimensions usedDimensions)
        {
            ReferencedPicture = referencedPicture;
            UsedDimensions = usedDimensions;
            // Post-increment: the first definition gets "Picture 1", and the counter then moves to
            // 2.
            PictureName = $"Picture {_pictureNr++}";
        }
    }
}
