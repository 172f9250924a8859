/*
 * Serializable record of export and edit details, a file hash and a version string; all six
 * properties are DataMembers and take part in serialization.
 */
using System;
using System.Runtime.Serialization;

namespace Telririo.Shared.Files.Types.SxFiles.MetaFiles
{
    [DataContract]
    public class MetaData
    {
        [DataMember]
        public string ExportedBy { get; set; }

        [DataMember]
        public DateTime ExportedDate { get; set; }

        [DataMember]
        public string Editor { get; set; }

        [DataMember]
        public DateTime ModificationDate { get; set; }

        [DataMember]
        public string FileHash { get; set; }

        [DataMember]
        public string Version { get; set; }

        /// <summary>
        /// The data contract serializer does not run this constructor when deserializing; it fills
        /// the properties directly.
        /// </summary>
        public MetaData(string editor, DateTime modificationDate, string exportedBy,
          DateTime exportedDate, string fileHash, string version)
        {
            Editor = editor;
            ModificationDate = modificationDate;
            ExportedBy = exportedBy;
            ExportedDate = exportedDate;
            FileHash = fileHash;
            Version = version;
        }
    }
}
