/*
 * Groups an XML document exposed as HlcBase with three read-only IFileInfo collections, one each
 * for par, cod and map files.
 */
#nullable disable

using System.Collections.Generic;
using System.Xml.Linq;

namespace Telririo.Tools.sX.Comparer.CompareModel;

public interface ISxFileData
{
    XDocument HlcBase { get; }

    IReadOnlyCollection<IFileInfo> ParFiles { get; }

    IReadOnlyCollection<IFileInfo> CodFiles { get; }

    IReadOnlyCollection<IFileInfo> MapFiles { get; }
}
