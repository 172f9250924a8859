/*
 * Lets a view model push an action's outcome to its subscribers.
 */
using System;
using System.Collections.Generic;

namespace Telririo.Tools.sX.Comparer.ViewModel.ActionResult
{
    public interface INotifyActionResultInfo
    {
        event Action<ActionResultArgs> OnActionResult;
    }
}
