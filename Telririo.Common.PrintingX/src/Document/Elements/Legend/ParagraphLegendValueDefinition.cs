/*
 * Immutable pair of one legend label and its value, as stored by
 * ParagraphLegendDefinition.AddValue.
 */
namespace Telririo.Common.PrintingX.Document.Elements.Legend
{
public class ParagraphLegendValueDefinition<TLabel, TValue>
{
    public TLabel Label { get; private set; }
    public TValue Value { get; private set; }

    public ParagraphLegendValueDefinition(TLabel label, TValue value)
    {
        Label = label;
        Value = value;
    }
}
}
