/*
 * Holds the settings and entries for a ParagraphLegend. The label and value writers are fixed at
 * construction. The separators default to ": " between label and value and to a run of spaces
 * between entries, and can be changed before the legend is built.
 */
using System.Collections.Generic;

namespace Telririo.Common.PrintingX.Document.Elements.Legend
{
public class ParagraphLegendDefinition<TLabel, TValue>
{
    private const string DEFAULT_VALUE_TEXT_SEPARATOR = ": ";
    private const string DEFAULT_SEPARATOR = "          ";
    private readonly IList<ParagraphLegendValueDefinition<TLabel, TValue>> _values;

    public string ValueTextSeparator { get; set; }
    public string Separator { get; set; }
    public ILegendItemWriter<TLabel> LabelWriter { get; private set; }
    public ILegendItemWriter<TValue> ValueWriter { get; private set; }

    public ParagraphLegendDefinition(ILegendItemWriter<TLabel> labelWriter, ILegendItemWriter<TValue> valueWriter)
    {
        LabelWriter = labelWriter;
        ValueWriter = valueWriter;
        _values = new List<ParagraphLegendValueDefinition<TLabel, TValue>>();

        ValueTextSeparator = DEFAULT_VALUE_TEXT_SEPARATOR;
        Separator = DEFAULT_SEPARATOR;
    }

    /// <summary>
    /// This is a live view of the internal list, so entries keep the order of the AddValue calls.
    /// </summary>
    public IEnumerable<ParagraphLegendValueDefinition<TLabel, TValue>> Values { get { return _values; } }

    public void AddValue(TLabel label, TValue value)
    {
        _values.Add(new ParagraphLegendValueDefinition<TLabel, TValue>(label, value));
    }
}
}
