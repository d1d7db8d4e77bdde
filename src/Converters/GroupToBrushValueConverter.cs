using System;
using System.Globalization;
using System.Windows.Data;

namespace SOLNEVEL.Converters
{
    public partial class GroupToBrushValueConverter : IValueConverter
    {
        /// <summary>
        /// The brush mapping works one way only. Any binding that tries to write back gets an
        /// exception.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
