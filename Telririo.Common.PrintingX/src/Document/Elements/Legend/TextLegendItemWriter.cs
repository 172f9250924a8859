/*
 * Writes a string legend item into a run as text whose spaces are made unbreakable.
 */
using DocumentFormat.OpenXml.Wordprocessing;

namespace Telririo.Common.PrintingX.Document.Elements.Legend
{
public class TextLegendItemWriter : ILegendItemWriter<string>
{
    public void WriteToRun(string text, Run targetRun)
    {
        targetRun.AppendChild(new Text(new UnbreakableText(text)));
    }
}
}
