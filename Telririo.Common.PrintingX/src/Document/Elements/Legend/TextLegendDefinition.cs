/*
 * Legend definition whose labels and values are plain strings, each written by a
 * TextLegendItemWriter.
 */
namespace Telririo.Common.PrintingX.Document.Elements.Legend
{
public class TextLegendDefinition : ParagraphLegendDefinition<string, string>
{
    public TextLegendDefinition()
        : base(new TextLegendItemWriter(), new TextLegendItemWriter())
    {
    }
}
}
