/*
 * Identifies a PAR object instance by its runtime type, ObjectName and InstanceNumber, ignoring
 * any other content.
 */
using System.Collections.Generic;
using Telririo.Tools.sX.Comparer.CompareModel;

namespace Telririo.Tools.sX.Comparer.Comparison.Comparers.EqualityComparers
{
    internal sealed class ParObjectByObjectAndInstanceNumberEqualityComparer : IEqualityComparer<IParObjectInstance>
    {
        public bool Equals(IParObjectInstance x, IParObjectInstance y)
        {
            if (ReferenceEquals(x, y)) return true;
            if (ReferenceEquals(x, null)) return false;
            if (ReferenceEquals(y, null)) return false;
            if (x.GetType() != y.GetType()) return false;
            return x.ObjectName == y.ObjectName && x.InstanceNumber == y.InstanceNumber;
        }

        public int GetHashCode(IParObjectInstance obj)
        {
            unchecked
            {
                // The type is left out of the hash, so instances of different types with equal
                // name and number share a bucket, and only Equals tells them apart. unchecked lets
                // the multiply wrap on overflow.
                return (obj.ObjectName.GetHashCode() * 397) ^ obj.InstanceNumber;
            }
        }
    }
}
