/*
 * Compares two file descriptions by passing them to the injected properties comparer. The type
 * argument is IFileInfo, so the property list comes from that interface and not from the runtime
 * class.
 */
using System.Collections.Generic;
using Telririo.Tools.sX.Comparer.CompareModel;
using Telririo.Tools.sX.Comparer.Comparison.Api;
using Telririo.Tools.sX.Comparer.Comparison.Result.Api;

namespace Telririo.Tools.sX.Comparer.Comparison.Comparers
{
    public class FileInfoComparer : IFileInfoComparer
    {
        private readonly IPropertiesComparer _propertiesComparer;

        public FileInfoComparer(IPropertiesComparer propertiesComparer)
        {
            _propertiesComparer = propertiesComparer;
        }

        public IEnumerable<ICompareResult> Compare(IFileInfo source, IFileInfo target)
        {
            // With PropertiesComparer the sequence is lazy, so no property is read until the
            // caller enumerates the results.
            return _propertiesComparer.Compare<IFileInfo>(source, target);
        }
    }
}
