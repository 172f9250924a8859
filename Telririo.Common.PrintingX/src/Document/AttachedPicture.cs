/*
 * Pairs a picture identifier with the picture's original size; both are set once in the
 * constructor and are read-only outside the class.
 */
namespace Telririo.Common.PrintingX.Document
{
    public class AttachedPicture
    {
        public string PictureId { get; private set; }
        public PictureDimensions OriginalDimensions { get; private set; }

        public AttachedPicture(string pictureId, PictureDimensions originalDimensions)
        {
            PictureId = pictureId;
            OriginalDimensions = originalDimensions;
        }
    }
}
