using System.Collections.Generic;

namespace Telririo.Tools.sX.Comparer.ViewModel.Interfaces
{
    /// <summary>
    /// Abstracts error dialog display from the view model layer.
    /// </summary>
    public interface IErrorMessageProvider
    {
        /// <summary>
        /// Shows an error message dialog.
        /// </summary>
        /// <param name="title">title of the top of the dialog.</param>
        /// <param name="errorMessage">error message to be shown.</param>
        void ShowErrorDialog(string title, string errorMessage);
    }
}
