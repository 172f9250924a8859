// Stand-in for the maker's file library (Telririo.Framework.Files): an in-memory file with its signature.
namespace Telririo.Framework.Files
{
    public class SignedMemoryFile : InMemoryFile
    {
        /// <summary>
        /// A file that is not present.
        /// </summary>
        public SignedMemoryFile() : base(null, null)
        {
        }

        public SignedMemoryFile(string fileName, byte[] data, byte[] signatureBytes) : base(fileName, data)
        {
            SignatureBytes = signatureBytes;
        }

        public byte[] SignatureBytes { get; }
    }
}
