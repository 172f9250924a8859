// Stand-in for the maker's exception library (Telririo.Common.ExceptionHandling).
using System;

namespace Telririo.Common.ExceptionHandling
{
    public class TelririoException : Exception
    {
        public TelririoException(string message) : base(message)
        {
        }
    }
}
