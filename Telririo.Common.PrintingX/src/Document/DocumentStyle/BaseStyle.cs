/*
 * Base for Word style builders: a subclass builds the Style in GenerateStyle, and CreateStyle then
 * sets the stored id on it.
 */
using DocumentFormat.OpenXml.Wordprocessing;

namespace Telririo.Common.PrintingX.Document.DocumentStyle
{
internal abstract class BaseStyle
{
    protected string _styleId;

    protected BaseStyle(string styleId)
    {
        _styleId = styleId;
    }

    public Style CreateStyle()
    {
        var style = GenerateStyle();
        style.StyleId = _styleId;

        return style;
    }

    protected abstract Style GenerateStyle();
}
}
