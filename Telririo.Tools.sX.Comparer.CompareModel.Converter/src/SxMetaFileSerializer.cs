using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using Telririo.Common.Logging;
using Telririo.Framework.Files;
using Telririo.Shared.Files.Types.SxFiles.MetaFiles;
using Telririo.Tools.sX.Comparer.CompareModel.Converter.Model;

namespace Telririo.Tools.sX.Comparer.CompareModel.Converter
{
    /// <summary>
    /// Serializes and deserializes metadata files from sxa-files zip-archive.
    /// As of January 2024 meta-files serialized with <see cref="DataContractJsonSerializer"/>, so some settings need to be set explicitly.
    /// </summary>
    internal static class SxMetaFileSerializer
    {
        private static readonly ILogService _logService = new LogService(nameof(SxMetaFileSerializer));

        /// <summary>
        /// Returns null for a null file or for any deserialization failure, and never throws.
        /// </summary>
        public static FileMetadata Deserialize(InMemoryFile metaFile)
        {
            if (metaFile == null)  
            {  
                return null;  
            }

            try
            {
                // The "o" round-trip format must match how the meta-files were written, or the
                // dates fail to read and the whole metadata becomes null.
                var jsonSerializerSettings = new DataContractJsonSerializerSettings()
                {
                    DateTimeFormat = new DateTimeFormat("o"),
                };
                var serializer = new DataContractJsonSerializer(typeof(MetaData), jsonSerializerSettings);
                var metaData = (MetaData)serializer.ReadObject(new MemoryStream(metaFile.Data));

                return new FileMetadata()
                {
                    Editor = metaData.Editor,
                    ModificationDate = metaData.ModificationDate,
                    Version = metaData.Version,
                };
            }
            catch (Exception e)
            {
                // The error is logged and swallowed, so callers have to handle a null result.
                _logService.Error("Error during deserialization of file metadata", e);
                // We compare versions only and versions are not mandatory in sx-files so it's totally OK if we can't deserialize meta files.
                return null;
            }
        }
    }
}
