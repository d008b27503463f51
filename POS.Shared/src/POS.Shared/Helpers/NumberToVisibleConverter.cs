/*
 * Shows an element only when a bound number meets a condition passed as the converter parameter in
 * the form "operator:number", such as "=:0" or ">:1". Every other outcome is Collapsed, so a
 * parameter that does not match hides the element.
 */
using System;
using System.Linq;
using System.Windows.Data;

namespace POS.Shared.Helpers
{
    public class NumberToVisibleConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType,
        object parameter, System.Globalization.CultureInfo culture)
        {

            Int32 boundNumber = 0;
            // A value that cannot be parsed counts as 0, so with "=:0" a blank or non-numeric
            // value is Visible.
            Int32.TryParse(value.ToString(), out boundNumber);
            string[] splitter = parameter.ToString().Split(":");
            // ">:1:2" splits into three parts and collapses. A null parameter throws before this
            // check.
            if (splitter.Count() == 2)
            {
                string operation = splitter[0];
                int comparisson = int.Parse(splitter[1]);

                if (operation.Equals(">"))
                {
                    // ">" includes equality: ">:1" shows for 1, 2 and higher, and collapses for 0.
                    if (boundNumber >= comparisson)
                    {
                        return System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        return System.Windows.Visibility.Collapsed;
                    }
                }
                else if (operation.Equals("="))
                {
                    if (boundNumber == comparisson)
                    {
                        return System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        return System.Windows.Visibility.Collapsed;
                    }
                }
                else
                {
                    return System.Windows.Visibility.Collapsed;
                }
            }
            else
            {
                return System.Windows.Visibility.Collapsed;
            }
        }

        public object ConvertBack(object value, Type targetType,
        object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
