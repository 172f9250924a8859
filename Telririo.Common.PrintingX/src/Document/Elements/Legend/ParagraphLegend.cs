/*
 * Builds a Word paragraph of labelled legend entries. The constructor hands the groups made by
 * Partition(4) to ForEachWithInBetweenAction. Items within a group are separated by the
 * definition's Separator, and a Break goes between groups. Each item is a bold run holding the
 * label and ValueTextSeparator, followed by a plain run holding the value.
 */
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml.Wordprocessing;
using Telririo.Framework.EnumerableExtensions;

namespace Telririo.Common.PrintingX.Document.Elements.Legend
{
public sealed class ParagraphLegend<TLabel, TValue> : Paragraph
{
    private readonly ParagraphLegendDefinition<TLabel, TValue> _definition;

    public ParagraphLegend(ParagraphLegendDefinition<TLabel, TValue> definition)
    {
        _definition = definition;

        // With no values the paragraph stays empty, and no break or separator is written.
        if (!_definition.Values.Any())
        {
            return;
        }

        _definition.Values.Partition(4).ForEachWithInBetweenAction(InsertLegendItems, InsertBreak);
    }

    private void InsertBreak()
    {
        // The break goes into the last run appended, which is the previous group's value run, so
        // the next group starts on a new line.
        ChildElements.Last().AppendChild(new Break());
    }

    private void InsertLegendItems(IEnumerable<ParagraphLegendValueDefinition<TLabel, TValue>> legendItems)
    {
        // A List<T> binds to the IList overload, so this call hands off rather than recursing.
        InsertLegendItems(legendItems.ToList());
    }

    private void InsertLegendItems(IList<ParagraphLegendValueDefinition<TLabel, TValue>> legendItems)
    {
        legendItems.ForEachWithInBetweenAction(InsertLabelAndText, InsertSeparator);
    }

    private void InsertLabelAndText(ParagraphLegendValueDefinition<TLabel, TValue> legendItem)
    {
        InsertLabelWithSeparator(legendItem);
        InsertValue(legendItem.Value);
    }

    private void InsertLabelWithSeparator(ParagraphLegendValueDefinition<TLabel, TValue> legendItem)
    {
        var run = CreateRunWithBold();
        InsertLabel(legendItem.Label, run);
        // The separator shares the label's bold run, so label "Size" with the default separator
        // renders as bold "Size: " before the value.
        InsertValueTextSeparator(run);
        AppendChild(run);
    }

    private void InsertLabel(TLabel label, Run run)
    {
        _definition.LabelWriter.WriteToRun(label, run);
    }

    private void InsertValueTextSeparator(Run run)
    {
        run.AppendChild(new SpacePreservingText(new UnbreakableText(_definition.ValueTextSeparator)));
    }

    private void InsertValue(TValue value)
    {
        var run = new Run();
        _definition.ValueWriter.WriteToRun(value, run);
        AppendChild(run);
    }

    private void InsertSeparator()
    {
        InsertTextPreservingSpace(_definition.Separator);
    }

    private static Run CreateRunWithBold()
    {
        return new Run { RunProperties = new RunProperties { Bold = new Bold() } };
    }
}
}
