// Stand-ins for the Silverlight types that the app's code uses (System.Windows): content files,
// the message box, visibility, list selection, value converters and brushes. The OK/Cancel message
// box writes its message and takes the user's answer from standard input: OK, or else Cancel.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Windows.Resources;

namespace System.Windows
{
    public class Application
    {
        /// <summary>
        /// Reads the app's content file at that relative path.
        /// </summary>
        public static StreamResourceInfo GetResourceStream(Uri uriResource)
        {
            // A missing file makes File.OpenRead throw FileNotFoundException here, whereas
            // Silverlight's GetResourceStream returns null for a resource it cannot find.
            return new StreamResourceInfo(File.OpenRead(Path.Combine(AppContext.BaseDirectory, uriResource.OriginalString)));
        }
    }

    public enum MessageBoxButton
    {
        /// <summary>
        /// Only OKCancel is defined here, while Silverlight's MessageBoxButton also has OK.
        /// </summary>
        OKCancel
    }

    public enum MessageBoxResult
    {
        OK,
        Cancel
    }

    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            Console.WriteLine("{0}: {1} (OK/Cancel)", caption, messageBoxText);
            string answer = Console.ReadLine();
            return string.Equals(answer?.Trim(), "OK", StringComparison.OrdinalIgnoreCase) ? MessageBoxResult.OK : MessageBoxResult.Cancel;
        }
    }

    public enum Visibility
    {
        Visible,
        Collapsed
    }
}

namespace System.Windows.Resources
{
    public class StreamResourceInfo
    {
        public StreamResourceInfo(Stream stream)
        {
            Stream = stream;
        }

        public Stream Stream { get; private set; }
    }
}

namespace System.Windows.Controls
{
    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs(IList removedItems, IList addedItems)
        {
            RemovedItems = removedItems;
            AddedItems = addedItems;
        }

        public IList AddedItems { get; private set; }
        public IList RemovedItems { get; private set; }
    }

    public class ListBoxItem
    {
        public string Name { get; set; }
    }
}

namespace System.Windows.Data
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }
}

namespace System.Windows.Media
{
    public struct Color
    {
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }

        public static Color FromArgb(byte a, byte r, byte g, byte b)
        {
            return new Color { A = a, R = r, G = g, B = b };
        }
    }

    public static class Colors
    {
        public static Color Blue
        {
            get { return Color.FromArgb(255, 0, 0, 255); }
        }

        public static Color DarkGray
        {
            get { return Color.FromArgb(255, 169, 169, 169); }
        }
    }

    public class SolidColorBrush
    {
        public SolidColorBrush(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }
    }
}
