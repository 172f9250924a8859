/*
 * Maps a CompareState to true only when it is Changed; any other state, null or a value of another
 * type gives false.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Telririo.Tools.sX.Comparer.ReportModel;

namespace Telririo.Tools.sX.Comparer.Wpf.Converters
{
    /// <summary>
    /// Converts a CompareState to a boolean
    /// </summary>
    public class CompareStateToBooleanConverter : IValueConverter
    {
        private readonly string _unchangedIconPath = "Icons\\Unchanged.png";
        private readonly string _changedIconPath = "Icons\\Changed.png";
        private readonly string _addedIconPath = "Icons\\Added.png";
        private readonly string _removedIconPath = "Icons\\Removed.png";
        private const string Extension = ".png";
        private const string IconsFolder = "Icons\\";

        /// <summary>
        /// Converts the CompareState to a boolean
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value is CompareState compareState && compareState == CompareState.Changed;

        /// <summary>
        /// Converting back always throws NotImplementedException, so bindings using this converter
        /// cannot push a value back to the source.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
