using System.Reflection;

namespace Telririo.Tools.sX.Comparer.Comparison.Api
{
    /// <summary>
    /// Compares the values of one kind of property.
    /// </summary>
    public interface IValuesComparer
    {
        bool CanCompareProperty(PropertyInfo propertyInfo);

        bool AreEqual(object sourceValue, object targetValue);
    }
}
