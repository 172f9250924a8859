/*
 * Holds one parameter file's name, content hash and deserialized metadata, together with the
 * object instances parsed from its content.
 */
using System.Collections.Generic;

namespace Telririo.Tools.sX.Comparer.CompareModel.Converter.Model
{
    public class ParFileContentInfo : IParFileContentInfo
    {
        public ParFileContentInfo(string fileName, string fileHash, FileMetadata metadata)
        {
            FileName = fileName;
            FileHash = fileHash;
            Metadata = metadata;
        }

        public string FileName { get; }
        public string FileHash { get; }
        public FileMetadata Metadata { get; }
 
        /// <summary>
        /// Starts as an empty list, so a record built without parsing still exposes an empty
        /// collection; ParFilesConverter replaces it through an object initializer.
        /// </summary>
        public IReadOnlyCollection<IParObjectInstance> Instances { get; set; } = new List<IParObjectInstance>();
    }
}
