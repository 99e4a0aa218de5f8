/*
 * Maps a resource key to the matching ImageBrush in the application resources, or to null when the
 * key is absent. An entry of another type under that key makes the cast throw. ConvertBack returns
 * the value unchanged.
 */
using System;
using System.Linq;
using System.Windows.Data;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using CALVIVO.Common;

namespace CALVIVO.View
{
    public class DeviceIconListConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            ImageBrush imageBrush = null;
            if (Application.Current.Resources.Contains(value))
            {
                imageBrush = (ImageBrush)Application.Current.Resources[value];
            }
            return imageBrush;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
