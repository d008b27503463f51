using System;
using System.Windows.Data;

namespace POS.Shared.Helpers
{
    /// <summary>
    /// Maps a bool to Visible or Collapsed. A ConverterParameter of "False", in any letter case,
    /// inverts the mapping.
    /// </summary>
    public class BooleanToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null && value is bool)
            {
                bool inverse = false;
                if (parameter != null && parameter.ToString().ToUpper() == "FALSE") inverse = true;

                if (!inverse)   // (default) true == Visible, false == Collapsed
                {
                    if ((bool)value) return System.Windows.Visibility.Visible;
                    else return System.Windows.Visibility.Collapsed;
                }
                else    // inverse     // false == Visible, true == Collapsed
                {
                    if ((bool)value) return System.Windows.Visibility.Collapsed;
                    else return System.Windows.Visibility.Visible;
                }
            }
            else    // if value is not a bool (or is null)
            {
                bool inverse = false;
                // For null or non-bool values the "False" parameter has no effect. Only
                // "UseNullAsCollapsed", in any letter case, turns the default Visible into
                // Collapsed.
                if (parameter != null && parameter.ToString().ToUpper() == "UseNullAsCollapsed".ToUpper()) inverse = true;

                if (inverse) return System.Windows.Visibility.Collapsed;    // non-bool types invert - null == collapsed (e.g. if you're binding to an Image and the ImageSource is null)
                else return System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// Only one-way bindings are supported.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
