/*
 * Wraps one dialog content view model with a title. Change notifications are raised only when
 * Content or Title actually change. FinishCommand raises the Finished event so whoever owns the
 * dialog can react to it, for example by closing it.
 */
using System;
using System.Windows.Input;
using Microsoft.Toolkit.Mvvm.Input;
using Telririo.Tools.sX.Comparer.ViewModel.Base;

namespace Telririo.Tools.sX.Comparer.ViewModel.Dialogs;

public class DialogViewModel : ViewModelBase, IDialogViewModel
{
    public event Action Finished;

    public ICommand FinishCommand { get; set; }

    private IDialogContentViewModel _content = null;
    public IDialogContentViewModel Content
    {
        get => _content;
        set
        {
            // Interface-typed operands compare by reference, so assigning the same instance raises
            // no notification.
            if (_content == value)
            {
                return;
            }

            _content = value;
            OnPropertyChanged();
        }
    }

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


    public DialogViewModel(IDialogContentViewModel contentViewModel)
    {
        // Assigned through the property, so a notification is raised, though nothing can be
        // subscribed yet.
        Content = contentViewModel;
        FinishCommand = new RelayCommand(Finish);
    }

    private void Finish()
    {
        Finished?.Invoke();
    }
}
