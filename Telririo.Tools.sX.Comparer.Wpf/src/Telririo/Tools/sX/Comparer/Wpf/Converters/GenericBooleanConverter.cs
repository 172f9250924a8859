/*
 * Maps a boolean to one of two configurable values of type T and back, with subclasses fixing the
 * pair through the constructor, as InverseBooleanConverter does with false and true.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

namespace Telririo.Tools.sX.Comparer.Wpf.Converters
{
    /// <summary>
    /// Switches between set values.
    /// </summary>
    public class GenericBooleanConverter<T> : IValueConverter
    {
        public GenericBooleanConverter(T trueValue, T falseValue)
        {
            True = trueValue;
            False = falseValue;
        }

        /// <summary>
        ///  The value of true.
        /// </summary>
        public T True { get; set; }

        /// <summary>
        /// The value of false.
        /// </summary>
        public T False { get; set; }

        public virtual object Convert(object? value, Type? targetType, object? parameter, CultureInfo? culture)
        {
            // Only a boxed true selects True; false, null or any non-bool value gives False.
            return value is bool b && b ? True : False;
        }

        public virtual object ConvertBack(object? value, Type? targetType, object? parameter, CultureInfo? culture)
        {
            // Gives true only for a T equal to True under the default comparer; with True=false
            // and False=true, a value of false converts back to true.
            return value is T t && EqualityComparer<T>.Default.Equals(t, True);
        }
    }
}
