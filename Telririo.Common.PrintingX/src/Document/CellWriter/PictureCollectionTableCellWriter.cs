/*
 * Writes a collection of pictures into one cell. Each picture definition becomes an InlinePicture,
 * and all of them go into a single Run inside one Paragraph, in collection order.
 */
#region Using Directives

using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml.Wordprocessing;
using Telririo.Common.PrintingX.Document.Elements.Picture;
using Telririo.Common.PrintingX.Document.Elements.Table.Column;

#endregion

namespace Telririo.Common.PrintingX.Document.CellWriter
{
    public class PictureCollectionTableCellWriter : TableCellWriter<PictureDefinitionCollection>
    {
        public override Cell CreateCell(PictureDefinitionCollection pictureDefinitionCollection, TableColumnOptions options)
        {
            // Select is lazy, so the InlinePicture objects are built when the Run constructor
            // enumerates the sequence.
            IEnumerable<InlinePicture> pictures =
                pictureDefinitionCollection.PictureDefinitions.Select(CreatePicture);
            
            return new Cell(
                new Paragraph(
                    new Run(pictures)));
        }

        private static InlinePicture CreatePicture(PictureDefinition pictureDefinition)
        {
            return new InlinePicture(pictureDefinition);
        }
    }
}
