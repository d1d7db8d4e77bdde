using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace SOLNEVEL.Converters
{
    /// <summary>
    /// Shows an element only when the bound text has something in it.
    /// </summary>
    public class StringToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.IsNullOrEmpty(value as string) ? Visibility.Collapsed : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
