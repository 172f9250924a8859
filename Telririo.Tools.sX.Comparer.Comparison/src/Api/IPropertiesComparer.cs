using System.Collections.Generic;
using Telririo.Tools.sX.Comparer.Comparison.Result.Api;

namespace Telririo.Tools.sX.Comparer.Comparison.Api
{
    /// <summary>
    /// Compares the comparable properties of two objects of the same type.
    /// </summary>
    public interface IPropertiesComparer
    {
        IEnumerable<IPropertyDifference> Compare<T>(T sourceObject, T targetObject);
    }
}
