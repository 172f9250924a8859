/*
 * Exposes a command to open the user manual and a UserManualOpenFailed event for listeners.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Telririo.Tools.sX.Comparer.ViewModel.Interfaces
{
    public interface IUserManualViewModel
    {
        event Action UserManualOpenFailed;

        ICommand OpenUserManualCommand { get; }
    }
}
