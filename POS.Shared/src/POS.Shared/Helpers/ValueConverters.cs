/*
 * Holds two WPF binding converters for quantities; both work one way only, since neither
 * ConvertBack reverses its Convert.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace POS.Shared.Helpers;

public class QtyToVisibilityConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Expects a boxed decimal and a non-null parameter; -2 with "1" gives Visible, while -2
        // with "0" or 2 with "1" gives Collapsed.
        if ((decimal)value < 0 && parameter.ToString() == "1")
        {
            return Visibility.Visible;
        }
        return Visibility.Collapsed;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return null;
    }
}

public class QuantityToStringConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        string result = value.ToString();
        try
        {
            decimal qty = decimal.Parse(result);

            // 2.50 keeps its decimals as "2.50"; 3.00 becomes "3", and 1234 becomes "1,234" under
            // a culture that groups with commas.
            if ((qty - Math.Truncate(qty)) != 0)
            {
                result = qty.ToString();
            }
            else
            {
                result = string.Format("{0:n0}", qty);
            }

            return result;
        }
        catch
        {
        }
        return result;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return string.Format("{0:n2}", value);
    }
}
