// Stand-in for the maker's file library (Telririo.Framework.Files): a named file held in memory.
using System.IO;

namespace Telririo.Framework.Files
{
    public class InMemoryFile
    {
        /// <summary>
        /// Null data stands for a file that is not present.
        /// </summary>
        public InMemoryFile(string fileName, byte[] data)
        {
            FileName = fileName;
            Data = data;
        }

        /// <summary>
        /// Reads the file at once.
        /// </summary>
        public InMemoryFile(FileInfo fileInfo) : this(fileInfo.Name, File.ReadAllBytes(fileInfo.FullName))
        {
        }

        public string FileName { get; }

        public byte[] Data { get; }

        public bool IsAvailable => Data != null;
    }
}
