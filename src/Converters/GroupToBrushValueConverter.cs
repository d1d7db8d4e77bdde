using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using SOLNEVEL.Model;
using SOLNEVEL.Objects;

namespace SOLNEVEL.Converters
{
    public partial class GroupToBrushValueConverter : IValueConverter
    {
        /// <summary>
        /// A group with apps, and an app itself, get the bright brush; an empty group gets a dimmer
        /// one, so the jump list shows which letters lead somewhere.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            GroupedObservableCollection<UserApp> group = value as GroupedObservableCollection<UserApp>;
            if (group != null && group.Count == 0)
            {
                return new SolidColorBrush(Colors.DarkGray);
            }

            return new SolidColorBrush(Colors.Blue);
        }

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
