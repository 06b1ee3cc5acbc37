/*
 * Used as a behaviour's Converter, so a command receives the row item rather than the event; it
 * converts one way only.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace ES.Converters
{
    /// <summary>
    /// Turns a ListView's ItemVisibilityEventArgs into the item that appeared.
    /// </summary>
    public class ItemVisibilityEventArgsItemConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value of any other type throws InvalidCastException.
            return ((ItemVisibilityEventArgs)value).Item;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
