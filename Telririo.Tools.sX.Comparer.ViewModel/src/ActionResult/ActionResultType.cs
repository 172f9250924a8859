/*
 * Severity levels for an action result: information, warning or error.
 */
namespace Telririo.Tools.sX.Comparer.ViewModel.ActionResult
{
    public enum ActionResultType
    {
        Info,
        Warning,
        Error
    }
}
