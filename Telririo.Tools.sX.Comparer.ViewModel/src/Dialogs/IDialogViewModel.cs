/*
 * Minimal dialog contract: a single Finished event that owners subscribe to.
 */
using System;

namespace Telririo.Tools.sX.Comparer.ViewModel.Dialogs
{
    public interface IDialogViewModel
    {
        event Action Finished;
    }
}
