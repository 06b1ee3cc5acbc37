using System;
using System.Globalization;
using Xamarin.Forms;

namespace ES.Converters
{
    /// <summary>
    /// Shortens a text to its first MaxLength characters followed by "..."; a shorter text is
    /// shown whole.
    /// </summary>
    public class SubstringConverter : IValueConverter
    {
        public const int MaxLength = 60;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string text = (string)value;
            if (text != null && text.Length > MaxLength)
            {
                return text.Substring(0, MaxLength) + "...";
            }
            return text;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
