/*
 * Immutable record that holds the HlcBase XML document together with read-only file-info
 * collections for the par, cod and map files.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Telririo.Tools.sX.Comparer.CompareModel.Converter.Model
{
    public record SxFileData(
        XDocument HlcBase,
        IReadOnlyCollection<IFileInfo> ParFiles,
        IReadOnlyCollection<IFileInfo> CodFiles,
        IReadOnlyCollection<IFileInfo> MapFiles) : ISxFileData;
}
