/*
 * Treats two file infos as the same file when their FileName strings are equal, compared ordinally
 * and case-sensitively. Two nulls are equal; one null is not.
 */
using System.Collections.Generic;
using Telririo.Tools.sX.Comparer.CompareModel;

namespace Telririo.Tools.sX.Comparer.Comparison.Comparers.EqualityComparers
{
    public class FileInfoByNameEqualityComparer : IEqualityComparer<IFileInfo>
    {
        public bool Equals(IFileInfo x, IFileInfo y)
        {
            if (ReferenceEquals(x, y)) return true;
            if (ReferenceEquals(x, null)) return false;
            if (ReferenceEquals(y, null)) return false;

            return x.FileName == y.FileName;
        }

        public int GetHashCode(IFileInfo obj)
        {
            return obj.FileName.GetHashCode();
        }
    }
}
