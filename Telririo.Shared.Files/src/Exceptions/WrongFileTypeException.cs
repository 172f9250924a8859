/*
 * Internal TelririoException subtype, thrown by CprInformation and CprMetaFile when input fails
 * their format checks.
 */
using Telririo.Common.ExceptionHandling;

namespace Telririo.Shared.Files.Exceptions
{
    class WrongFileTypeException : TelririoException
    {
        public WrongFileTypeException(string msg) : base(msg)
        {

        }       
    }
}
