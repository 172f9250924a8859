/*
 * Wraps a sequence of picture definitions. The sequence is stored as given, so a lazy query is
 * evaluated again on each enumeration.
 */
using System.Collections.Generic;

namespace Telririo.Common.PrintingX.Document.Elements.Picture
{
    public class PictureDefinitionCollection
    {
        public IEnumerable<PictureDefinition> PictureDefinitions { get; private set; }

        public PictureDefinitionCollection(IEnumerable<PictureDefinition> pictureDefinitions)
        {
            PictureDefinitions = pictureDefinitions;
        }
    }
}
