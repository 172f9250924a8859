/*
 * Describes a file by name, hash and metadata; only the name and the hash carry the Comparable
 * mark.
 */
#nullable disable

using Telririo.Tools.sX.Comparer.CompareModel.Attributes;

namespace Telririo.Tools.sX.Comparer.CompareModel;

public interface IFileInfo
{
    [Comparable]
    string FileName { get; }

    [Comparable]
    string FileHash { get; }

    FileMetadata Metadata { get; }
}
