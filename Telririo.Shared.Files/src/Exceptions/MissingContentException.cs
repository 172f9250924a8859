/*
 * Derives from TelririoException and hands its message straight to the base constructor.
 */
using Telririo.Common.ExceptionHandling;

namespace Telririo.Shared.Files.Exceptions
{
    public class MissingContentException : TelririoException
    {
        public MissingContentException(string msg): base(msg)
        {
        }
    }
}
