/*
 * Picks a navigation item's icon brush for WPF bindings: the bound value names the item and the
 * converter parameter gives its state. Both are turned into strings. The value is parsed as a
 * NavigationItemType and the parameter as an integer, then a nested switch looks the brush up in
 * the application resources. Any unmatched item or state, or a parameter that does not parse,
 * yields null.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace CALVIVO.Common
{
    public class NavigationItemIconConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            ImageBrush result = null;

            NavigationItemType itemType = NavigationItemType.None;

            // The parse result is ignored; a failed parse leaves itemType at the enum's zero
            // value, and only the four items listed below produce a brush.
            Enum.TryParse<NavigationItemType>(System.Convert.ToString(value), out itemType);
            int state = -1;
            // A null parameter becomes an empty string and fails to parse, so null is returned.
            // For example, value "MyDevices" with parameter "1" returns the MyDevices mouse-over
            // brush.
            if (int.TryParse(System.Convert.ToString(parameter), out state))
            {
                switch (itemType)
                {
                    case NavigationItemType.CALVIVO:
                        // State 0 selects the default look and 1 the mouse-over look; any other
                        // number leaves the result null.
                        switch (state)
                        {
                            case 0:
                                // A missing resource key gives null here, while a resource of
                                // another type makes the cast throw.
                                result = (ImageBrush)Application.Current.Resources["MainWindow_NavigationItemCALVIVO_Default"];
                                break;
                            case 1:
                                result = (ImageBrush)Application.Current.Resources["MainWindow_NavigationItemCALVIVO_MouseOver"];
                                break;
                        }
                        break;
                    case NavigationItemType.MyDevices:
                        switch (state)
                        {
                            case 0:
                                result = (ImageBrush)Application.Current.Resources["MainWindow_NavigationItemMyDevices_Default"];
                                break;
                            case 1:
                                result = (ImageBrush)Application.Current.Resources["MainWindow_NavigationItemMyDevices_MouseOver"];
                                break;
                        }
                        break;
                    case NavigationItemType.MySetting:
                        switch (state)
                        {
                            case 0:
                                result = (ImageBrush)Application.Current.Resources["MainWindow_NavigationItemMySetting_Default"];
                                break;
                            case 1:
                                result = (ImageBrush)Application.Current.Resources["MainWindow_NavigationItemMySetting_MouseOver"];
                                break;
                        }
                        break;
                    case NavigationItemType.About:
                        switch (state)
                        {
                            case 0:
                                result = (ImageBrush)Application.Current.Resources["MainWindow_NavigationItemAbout_Default"];
                                break;
                            case 1:
                                result = (ImageBrush)Application.Current.Resources["MainWindow_NavigationItemAbout_MouseOver"];
                                break;
                        }
                        break;
                }
            }

            return result;

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only one-way use is supported; converting back always throws.
            throw new NotImplementedException();
        }
    }
}
