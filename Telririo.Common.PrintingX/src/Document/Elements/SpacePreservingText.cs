using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Wordprocessing;

namespace Telririo.Common.PrintingX.Document.Elements
{
    internal class SpacePreservingText : Text
    {
        /// <summary>
        /// Without Preserve, consumers collapse or drop leading and trailing whitespace in the
        /// text.
        /// </summary>
        public SpacePreservingText(string text)
            : base(text)
        {
            // Enable space preserving, the default is false. Set it to true.
            Space = SpaceProcessingModeValues.Preserve;
        }
    }
}
