/*
 * Pairs a text string with a picture definition. Both are set in the constructor and cannot be
 * changed afterwards.
 */
namespace Telririo.Common.PrintingX.Document.Elements.Picture
{
    public class TextWithPictureDefinition
    {
        public PictureDefinition Picture { get; }
        public string Text { get;  }

        public TextWithPictureDefinition(string text, PictureDefinition picture)
        {
            Text = text;
            Picture = picture;
        }
    }
}
