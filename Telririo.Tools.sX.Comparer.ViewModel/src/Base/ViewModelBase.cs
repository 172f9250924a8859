/*
 * Base view model that raises PropertyChanged with the calling member's name by default, so
 * property setters can call OnPropertyChanged() with no argument; Dispose does nothing unless
 * overridden.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;

namespace Telririo.Tools.sX.Comparer.ViewModel.Base;

public class ViewModelBase : INotifyPropertyChanged
{
    public event PropertyChangedEventHandler PropertyChanged;

    [NotifyPropertyChangedInvocator]
    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = "")
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    public virtual void Dispose()
    {
    }
}
