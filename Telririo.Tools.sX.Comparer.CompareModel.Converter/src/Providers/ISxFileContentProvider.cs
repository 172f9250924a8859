/*
 * Contract that exposes an sx's contents as in-memory files: the HlcBase as a single file, plus
 * par, cod and map files carrying metadata.
 */
using System.Collections.Generic;
using Telririo.Framework.Files;
using Telririo.Tools.sX.Comparer.CompareModel.Converter.Model;

namespace Telririo.Tools.sX.Comparer.CompareModel.Converter.Providers
{
    public interface ISxFileContentProvider
    {
        InMemoryFile GetHlcBase();
        IEnumerable<InMemoryFileWithMetadata> GetParFiles();
        IEnumerable<InMemoryFileWithMetadata> GetCodFiles();
        IEnumerable<InMemoryFileWithMetadata> GetMapFiles();
    }
}
