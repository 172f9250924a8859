/*
 * Immutable header record with eleven numeric fields and an Editor string. Custom equality
 * compares the eleven numeric fields and leaves out Editor, and the hash mixes the same eleven
 * fields. Two headers that differ only in Editor are therefore equal and hash alike.
 */
#nullable disable

namespace Telririo.Tools.sX.Comparer.CompareModel;

public record ParObjectHeader
{
    /// <summary>
    /// Editor starts empty so it is not null when an object initializer leaves it unset.
    /// </summary>
    public ParObjectHeader()
    {
        Editor = string.Empty;
    }

    public ushort StructLength { get; init; }

    public byte ModuleNr { get; init; }

    public byte GroupNr { get; init; }

    public byte InstanceNr { get; init; }

    public byte VersionCount { get; init; }

    public ushort VDFlags { get; init; }

    public ushort Checksums { get; init; }

    public ushort ToolInfo { get; init; }

    public uint LastChangeUTC { get; init; }

    public string Editor { get; init; }

    public byte Source { get; init; }

    public byte Status { get; init; }

    /// <summary>
    /// For records, == and != route through this method, so they also ignore Editor.
    /// </summary>
    public virtual bool Equals(ParObjectHeader other)
    {
        if (other is null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // Any field added here must also be added to GetHashCode, or equal headers could hash
        // differently.
        return StructLength == other.StructLength
            && ModuleNr == other.ModuleNr
            && GroupNr == other.GroupNr
            && InstanceNr == other.InstanceNr
            && VersionCount == other.VersionCount
            && VDFlags == other.VDFlags
            && Checksums == other.Checksums
            && ToolInfo == other.ToolInfo
            && LastChangeUTC == other.LastChangeUTC
            && Source == other.Source
            && Status == other.Status;
    }

    public override int GetHashCode()
    {
        // The multiply may overflow, and unchecked makes it wrap. For example, StructLength 2 and
        // ModuleNr 1 give 2 * 397 = 794, then 794 ^ 1 = 795, because a ushort or byte hashes to
        // its own value.
        unchecked
        {
            int hashCode = StructLength.GetHashCode();
            hashCode = (hashCode * 397) ^ ModuleNr.GetHashCode();
            hashCode = (hashCode * 397) ^ GroupNr.GetHashCode();
            hashCode = (hashCode * 397) ^ InstanceNr.GetHashCode();
            hashCode = (hashCode * 397) ^ VersionCount.GetHashCode();
            hashCode = (hashCode * 397) ^ VDFlags.GetHashCode();
            hashCode = (hashCode * 397) ^ Checksums.GetHashCode();
            hashCode = (hashCode * 397) ^ ToolInfo.GetHashCode();
            hashCode = (hashCode * 397) ^ LastChangeUTC.GetHashCode();
            hashCode = (hashCode * 397) ^ Source.GetHashCode();
            hashCode = (hashCode * 397) ^ Status.GetHashCode();
            return hashCode;
        }
    }
}
