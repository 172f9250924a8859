/*
 * Combines several bound values into one boolean for a multi-binding, choosing AND or OR from the
 * string parameter; converting back always throws.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
namespace Telririo.Tools.sX.Comparer.Wpf.Converters
{
    /// <summary>
    /// Merges two boolean values
    /// </summary>
    public class BooleanConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var filter = parameter as string;

            if (filter == null) throw new ArgumentException("invalid type");

            // The parameter is matched with Contains, so "and" wins when both words appear. OfType
            // drops values that are not bool, so with "and" an empty or all-non-bool list gives
            // true, and with "or" it gives false.
            if (filter.Contains("and"))
            {
                return values.OfType<bool>().All(b => b);
            }

            if (filter.Contains("or"))
            {
                return values.OfType<bool>().Any(b => b);
            }

            throw new ArgumentException("invalid type");
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
