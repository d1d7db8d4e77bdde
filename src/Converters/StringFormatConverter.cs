using System;
using System.Globalization;
using System.Windows.Data;

namespace SOLNEVEL.Converters
{
    /// <summary>
    /// Formats the bound value with the converter parameter as the format, e.g. "{0:dd MMM}".
    /// </summary>
    public class StringFormatConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.Format(culture, (string)parameter, value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
