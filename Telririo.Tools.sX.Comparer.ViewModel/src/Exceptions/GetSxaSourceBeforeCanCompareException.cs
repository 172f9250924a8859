/*
 * Exception whose fixed message requires CanCompare to be true before GetSxaSource is called.
 */
using System;

namespace Telririo.Tools.sX.Comparer.ViewModel.Exceptions;

public class GetSxaSourceBeforeCanCompareException : Exception
{
    public GetSxaSourceBeforeCanCompareException()
        : base("Must be configured properly (CanCompare=true) before GetSxaSource is called")
    {
    }
}
