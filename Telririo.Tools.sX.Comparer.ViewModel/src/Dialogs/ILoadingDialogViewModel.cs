using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Toolkit.Mvvm.Input;

namespace Telririo.Tools.sX.Comparer.ViewModel.Dialogs
{
    /// <summary>
    /// Shows a loading dialog while a command runs.
    /// </summary>
    public interface ILoadingDialogViewModel : INotifyPropertyChanged
    {
        string Title { get; set; }

        string StepMessage { get; set; }

        bool IsVisible { get; set; }

        IRelayCommand Command { get; set; }
        
        /// <summary>
        /// Waits for any running action before showing the dialog; a null step message uses the
        /// default text.
        /// </summary>
        Task SetActionInProgressAsync(IRelayCommand command, string title, string stepMessage = null, CancellationToken? ct = null);

        void SetActionCompleted();

        /// <summary>
        /// Runs the action on the context the dialog was created on (the UI), and completes when the action does.
        /// </summary>
        Task ExecuteTaskOnUiContextAsync(Func<Task> action);
    }
}
