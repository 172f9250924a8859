namespace Telririo.Common.PrintingX.Document.Elements.Legend
{
/// <summary>
/// Text implicitly cast-able to string, which replaces spaces
/// by unbreakable spaces:
/// - unbreakable spaces are rendered as spaces in the PDF file
/// - but ignored when a line break needs to be added (thus
///     preventing a text from being split across lines)
/// </summary>
public class UnbreakableText
{
    /// <summary>
    /// A non-breaking space looks like a space but a line is never broken at it.
    /// </summary>
    private const char UNBREAKABLE_SPACE = '\u00A0';
    private const char SPACE = ' ';

    private readonly string _unbreakableText;

    #region Constructor

    /// <summary>
    /// Inject source string
    /// </summary>
    public UnbreakableText(string text)
    {
        _unbreakableText = ToUnbreakable(text);
    }

    /// <summary>
    /// Replace spaces by unbreakable spaces
    /// </summary>
    private string ToUnbreakable(string text)
    {
        // Null input stays null, so the string conversion yields null.
        if (text == null)
            return null;

        return text.Replace(SPACE, UNBREAKABLE_SPACE);
    }

    #endregion /Constructor

    /// <summary>
    /// Make text implicitly cast-able to string
    /// </summary>
    public static implicit operator string(UnbreakableText text)
    {
        // Converting a null UnbreakableText reference throws here.
        return text._unbreakableText;
    }
}
}
