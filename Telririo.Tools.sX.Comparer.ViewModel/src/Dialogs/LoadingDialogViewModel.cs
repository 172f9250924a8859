/*
 * Drives a busy overlay. SetActionInProgressAsync waits while a previous action is still shown, or
 * while the previous command is async and still running. It then fills in the title, step message
 * and command and makes the dialog visible; SetActionCompleted hides it again. Waiting is done by
 * polling once per second. ExecuteTaskOnUiContextAsync runs work on the SynchronizationContext
 * captured when the instance was constructed.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Toolkit.Mvvm.Input;
using Telririo.Tools.sX.Comparer.Localization.Resources;
using Telririo.Tools.sX.Comparer.ViewModel.Base;

namespace Telririo.Tools.sX.Comparer.ViewModel.Dialogs;

public class LoadingDialogViewModel : ViewModelBase, ILoadingDialogViewModel
{
    private bool _isVisible;

    private string _title = string.Empty;

    public string Title
    {
        get => _title;
        set
        {
            if (_title == value)
            {
                return;
            }

            _title = value;
            OnPropertyChanged();
        }
    }

    private string _stepMessage = string.Empty;
    public string StepMessage
    {
        get => _stepMessage;
        set
        {
            if (_stepMessage == value)
            {
                return;
            }

            _stepMessage = value;
            OnPropertyChanged();
        }
    }

    public bool IsVisible
    {
        get => _isVisible;
        set
        {
            if (_isVisible == value)
            {
                return;
            }

            _isVisible = value;
            OnPropertyChanged();
        }
    }

    private IRelayCommand _command;
    public IRelayCommand Command
    {
        get => _command;
        set
        {
            // Unlike the other setters, this one has no equality check, so every assignment raises
            // PropertyChanged.
            _command = value;
            OnPropertyChanged();
        }
    }

    public async Task SetActionInProgressAsync(IRelayCommand command, string title, string stepMessage, CancellationToken? ct)
    {
        // A null command neither waits nor shows the dialog.
        if (command is null)
        {
            return;
        }
        // The wait must finish first so a new action does not overwrite the state of one that is
        // still displayed.
        await WaitForPreviousTaskToBeCompletedOrCanceled(command, title, stepMessage, ct);
        InitTheDialog(command, title, stepMessage);
    }

    private void InitTheDialog(IRelayCommand command, string title, string stepMessage)
    {
        Title = title;
        // A null step message falls back to the localized default text.
        StepMessage = stepMessage ?? Resources.WaitControl_StepMessage;
        Command = command;
        IsVisible = true;
    }

    private async Task WaitForPreviousTaskToBeCompletedOrCanceled(IRelayCommand command, string title, string stepMessage, CancellationToken? ct)
    {
        // && binds tighter than ||, so the wait happens when the dialog is visible, or when the
        // hidden dialog's async command still reports IsRunning.
        if (IsVisible || Command is IAsyncRelayCommand asyncRelayCommand && asyncRelayCommand.IsRunning)
        {
            if (ct.HasValue)
            {
                // If the token is cancelled, Task.Delay throws TaskCanceledException, which
                // escapes SetActionInProgressAsync and leaves the dialog uninitialized; without a
                // token, polling continues until the condition clears.
                await Task.Delay(1000, (CancellationToken) ct);
            }
            else
            {
                await Task.Delay(1000);
            }
            
            // Re-enters the public method so the check repeats after each delay. Once it passes,
            // the inner call shows the dialog, and the outer InitTheDialog then sets the same
            // values again.
            await SetActionInProgressAsync(command, title, stepMessage, ct);
        }
    }

    public void SetActionCompleted()
    {
        IsVisible = false;
    }

    /// <summary>
    /// Captured during construction; it is null if the instance is created on a thread without a
    /// synchronization context.
    /// </summary>
    private readonly SynchronizationContext _uiContext = SynchronizationContext.Current;

    public Task ExecuteTaskOnUiContextAsync(Func<Task> action)
    {
        // With no captured context, or when already on it, the action runs directly and its own
        // task is returned.
        if (_uiContext == null || _uiContext == SynchronizationContext.Current)
        {
            return action();
        }

        var completion = new TaskCompletionSource<bool>();
        // Post returns immediately, so the TaskCompletionSource makes the returned task finish
        // only when the posted action does. The catch routes failures into it; a cancellation
        // exception therefore faults the task rather than cancelling it.
        _uiContext.Post(async _ =>
        {
            try
            {
                await action();
                completion.SetResult(true);
            }
            catch (Exception exception)
            {
                completion.SetException(exception);
            }
        }, null);
        return completion.Task;
    }
}
