/*
 * Carries an action outcome's caption, severity and text; both strings default to empty, not null.
 */
namespace Telririo.Tools.sX.Comparer.ViewModel.ActionResult;

public class ActionResultArgs
{
    public string Caption { get; set; } = string.Empty;

    public ActionResultType ActionResult { get; set; }

    public string Text { get; set; } = string.Empty;
}
