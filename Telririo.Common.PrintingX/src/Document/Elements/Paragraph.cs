/*
 * Extends the Open XML paragraph with helpers that append content at its end. Text is split into
 * lines, and each line becomes a Text element, with all the lines going into one new Run; a
 * picture goes into a Run of its own. Both text methods share the same null and empty checks and
 * the same line-joining step, and differ only in whether spaces are preserved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Wordprocessing;
using Telririo.Common.PrintingX.Document.Elements.Picture;
using Telririo.Framework.EnumerableExtensions;

namespace Telririo.Common.PrintingX.Document.Elements
{
    public class Paragraph : global::DocumentFormat.OpenXml.Wordprocessing.Paragraph
    {
        public Paragraph()
        {
        }

        public Paragraph(params OpenXmlElement[] childElements)
            : base(childElements)
        {
        }

        public void InsertText(string text)
        {
            if (IsTextEmpty(text))
            {
                return;
            }
            // Lines split on Environment.NewLine or a lone \n, so "a\nb" gives the Texts "a" and
            // "b".
            var textElements = text.GetLines().Select(line => new Text(line));
            InsertLines(textElements);
        }

        public void InsertTextPreservingSpace(string text)
        {
            if (IsTextEmpty(text))
            {
                return;
            }
            var textElements = text.GetLines().Select(line => new SpacePreservingText(line));
            InsertLines(textElements);
        }

        private static bool IsTextEmpty(string text)
        {
            if (text == null)
            {
                throw new ArgumentNullException("text");
            }
            // Null throws; an empty string makes callers return without appending an empty Run.
            return (text == string.Empty);
        }

        private void InsertLines(IEnumerable<Text> textElements)
        {
            // A factory is passed rather than a single Break, because an Open XML element can have
            // only one parent.
            var paragraphsWithBreaks = textElements.Interspace<OpenXmlElement>(() => new Break());
            AppendChild(new Run(paragraphsWithBreaks));
        }

        /// <summary>
        ///   Inserts a picture into the current position.
        /// </summary>
        public void InsertPicture(Picture.PictureDefinition pictureDefinition)
        {
            // Currently only inline pictures are supported.
            AppendChild(new Run(new InlinePicture(pictureDefinition)));
        }
    }
}
