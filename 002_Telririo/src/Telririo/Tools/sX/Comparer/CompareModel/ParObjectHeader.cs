#nullable disable

using System.Diagnostics;

namespace Telririo.Tools.sX.Comparer.CompareModel;

/// <summary>
/// Value record whose equality and hash deliberately skip Editor, so headers differing only by
/// editor compare equal.
/// </summary>
public record ParObjectHeader
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly ushort structLength;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly byte moduleNr;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly byte groupNr;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly byte instanceNr;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly byte versionCount;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly ushort vdFlags;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly ushort checksums;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly ushort toolInfo;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly uint lastChangeUTC;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly string editor;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly byte source;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly byte status;

    public ParObjectHeader()
    {
        // Keeps Editor non-null for instances built with the parameterless constructor; an init
        // may still set null.
        editor = string.Empty;
    }

    public ushort StructLength { get => structLength; init => structLength = value; }

    public byte ModuleNr { get => moduleNr; init => moduleNr = value; }

    public byte GroupNr { get => groupNr; init => groupNr = value; }

    public byte InstanceNr { get => instanceNr; init => instanceNr = value; }

    public byte VersionCount { get => versionCount; init => versionCount = value; }

    public ushort VDFlags { get => vdFlags; init => vdFlags = value; }

    public ushort Checksums { get => checksums; init => checksums = value; }

    public ushort ToolInfo { get => toolInfo; init => toolInfo = value; }

    public uint LastChangeUTC { get => lastChangeUTC; init => lastChangeUTC = value; }

    public string Editor { get => editor; init => editor = value; }

    public byte Source { get => source; init => source = value; }

    public byte Status { get => status; init => status = value; }

    /// <summary>
    /// Compares every header field except Editor; keep this list in step with GetHashCode or equal
    /// headers may hash differently.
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

        // Unlike the compiler-generated record equality, this skips the runtime type check, so a
        // derived header can equal a base one.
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
        // Overflow from the repeated multiply must wrap, not throw, if checked arithmetic is
        // enabled.
        unchecked
        {
            // Same field set as Equals, Editor excluded; adding a field here without Equals breaks
            // nothing, but the reverse breaks hashing.
            int hashCode = StructLength.GetHashCode();
            // Multiply-by-prime then XOR spreads each field; 397 is odd, so no bits are lost by
            // the multiply.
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
