/*
 * Picks one of two configured values depending on whether a bound collection has any items, for
 * example Visible/Collapsed or true/false in subclasses; converting back always throws.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Telririo.Tools.sX.Comparer.Wpf.Converters
{
    /// <summary>
    /// Sets the value of the connected binding according to if the collection is empty or not
    /// </summary>
    public class GenericCollectionConverter<T> : IValueConverter
    {
        public T CollectionNonEmptyValue { get; set; }

        public T CollectionEmptyValue { get; set; }

        public GenericCollectionConverter(T collectionNonEmptyValue, T collectionEmptyValue) =>
            (CollectionNonEmptyValue, CollectionEmptyValue) = (collectionNonEmptyValue, collectionEmptyValue);

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null or a non-generic collection throws here. Covariance lets a List<string> pass as
            // IEnumerable<object>, but a List<int> fails because covariance does not apply to
            // value types.
            if (!(value is IEnumerable<object> collection)) throw new InvalidOperationException();
            // Any() stops at the first item, so at most one element is enumerated.
            return collection.Any() ? CollectionNonEmptyValue : CollectionEmptyValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
