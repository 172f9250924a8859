/*
 * Record wrapping a payload string. Equality is an ordinal comparison of Data, and the hash is
 * Data's string hash, so equal payloads hash alike.
 */
#nullable disable

namespace Telririo.Tools.sX.Comparer.CompareModel;

public record ParObjectPayload(string Data)
{
    public virtual bool Equals(ParObjectPayload other)
    {
        if (other is null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        return Data == other.Data;
    }

    public override int GetHashCode()
    {
        return Data.GetHashCode();
    }
}
