/*
 * WPF binding converter that turns a Visibility into a bool, inverted on request, and turns null
 * or any non-Visibility value into a Visibility.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Globalization;

namespace POS.Shared.Helpers
{
    public class VisibilityToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null && value is Visibility)
            {
                bool isUsingAsCollapsed = false;
                // The parameter is compared in upper case, so "false" or "False" inverts the
                // result: then Visible gives false, and Hidden or Collapsed give true.
                if(parameter!=null && parameter.ToString().ToUpper()=="FALSE")
                {
                    isUsingAsCollapsed = true;
                }
                if (!isUsingAsCollapsed)
                {
                    if ((Visibility)value == Visibility.Visible)
                        return true;
                    return false;
                }
                else
                {
                    if ((Visibility)value == Visibility.Visible)
                        return false;
                    return true;
                }
                
            }
            else
            {
                // This branch returns a Visibility instead of a bool, and it is Collapsed only
                // when the parameter is "UseNullAsCollapsed" in any letter case.
                bool useNullAsCollapsed = false;
                if (parameter != null && parameter.ToString().ToUpper() == "UseNullAsCollapsed".ToUpper())
                {
                    useNullAsCollapsed = true;
                }

                if (useNullAsCollapsed)
                    return Visibility.Collapsed;

                return Visibility.Visible;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            // Conversion back to a Visibility is not supported, and null is always returned.
            return null;
        }

    }
}
