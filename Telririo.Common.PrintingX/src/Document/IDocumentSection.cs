/*
 * A document section pairs a printing section identifier with its target paragraph.
 */
using DocumentFormat.OpenXml.Wordprocessing;
using Telririo.Common.PrintingX.Identification;

namespace Telririo.Common.PrintingX.Document
{
    public interface IDocumentSection
    {
        IPrintingSectionIdentifier Identifier { get; }

        Paragraph TargetParagraph { get; }
    }
}
