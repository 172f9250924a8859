namespace Telririo.Tools.sX.Comparer.ViewModel.Dialogs
{
    /// <summary>
    /// The content a dialog shows.
    /// </summary>
    public interface IDialogContentViewModel
    {
    }
}
