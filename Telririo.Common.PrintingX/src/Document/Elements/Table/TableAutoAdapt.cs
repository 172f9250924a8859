/*
 * Two choices for what a table adapts to: page or content.
 */
namespace Telririo.Common.PrintingX.Document.Elements.Table
{
    public enum TableAutoAdapt
    {
        Page,
        Content
    }
}
