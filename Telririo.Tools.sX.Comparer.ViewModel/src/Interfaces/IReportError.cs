using System;

namespace Telririo.Tools.sX.Comparer.ViewModel.Interfaces
{
    /// <summary>
    /// Communicates erros back to main window.
    /// </summary>
    public interface IReportError : ICanCompare
    {
        /// <summary>
        /// Is the <see cref="ErrorMessage"/> valid?
        /// </summary>
        bool CanReportError { get; }

        /// <summary>
        /// The error message that should be shown.
        /// </summary>
        string ErrorMessage { get; }
        
        /// <summary>
        /// Should the error message be dismissed after the given amount of time?
        /// </summary>
        Func<string,bool> ShouldDismissErrorMessage { get; }
        

    }
}
