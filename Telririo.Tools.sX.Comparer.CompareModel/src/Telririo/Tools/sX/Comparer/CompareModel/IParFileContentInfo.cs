/*
 * Extends IFileInfo with a read-only collection of IParObjectInstance entries.
 */
#nullable disable

using System.Collections.Generic;

namespace Telririo.Tools.sX.Comparer.CompareModel;

public interface IParFileContentInfo : IFileInfo
{
    IReadOnlyCollection<IParObjectInstance> Instances { get; }
}
