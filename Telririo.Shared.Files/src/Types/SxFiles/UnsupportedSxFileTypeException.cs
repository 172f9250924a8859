/*
 * Thrown by SxMetaFile.FromInMemoryFile when the detected type is neither Sxs nor SxA.
 */
using Telririo.Common.ExceptionHandling;

namespace Telririo.Shared.Files.Types.SxFiles
{
    public class UnsupportedSxFileTypeException : TelririoException
    {
        public UnsupportedSxFileTypeException(string message) : base(message) { }
    }
}
