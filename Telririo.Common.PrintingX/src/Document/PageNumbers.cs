/*
 * Builds a Word run that shows a localized label followed by the current page and the total page
 * count, as in "Page 3 / 10". Each number is a field made of a begin FieldChar, a FieldCode, and
 * an end FieldChar, which Word fills in.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Wordprocessing;

namespace Telririo.Common.PrintingX.Document
{
    internal class PageNumbers
    {
        /// <summary>
        /// Preserve keeps the trailing and surrounding spaces, which Word would otherwise trim.
        /// </summary>
        public static Run CreatePageNumberRun(string localizedPage)
        {
            return new Run(
                new Text(localizedPage + " ") {Space = SpaceProcessingModeValues.Preserve},
                new FieldChar {FieldCharType = FieldCharValues.Begin},
                new FieldCode("PAGE"),
                new FieldChar {FieldCharType = FieldCharValues.End},
                new Text(" / ") {Space = SpaceProcessingModeValues.Preserve},
                new FieldChar {FieldCharType = FieldCharValues.Begin},
                new FieldCode("NUMPAGES"),
                new FieldChar {FieldCharType = FieldCharValues.End});
        }
    }
}
