/*
 * A mutable holder for a file's nullable modification date, its editor and its version.
 */
#nullable disable

using System;

namespace Telririo.Tools.sX.Comparer.CompareModel;

public class FileMetadata
{
    public DateTime? ModificationDate { get; set; }

    public string Editor { get; set; }

    public string Version { get; set; }
}
