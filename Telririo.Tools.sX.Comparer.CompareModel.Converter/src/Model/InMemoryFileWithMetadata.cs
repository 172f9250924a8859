/*
 * Pairs a file's content with its optional companion meta file, which stays null when the caller
 * passes none, so consumers must check it before use.
 */
using System;
using Telririo.Framework.Files;

namespace Telririo.Tools.sX.Comparer.CompareModel.Converter.Model
{
    public class InMemoryFileWithMetadata
    {
        public InMemoryFile Data { get; }
        
        public InMemoryFile Metadata { get; }

        public InMemoryFileWithMetadata(InMemoryFile data, InMemoryFile metadata = null)
        {
            Data = data;
            Metadata = metadata;
        }
    }
}
