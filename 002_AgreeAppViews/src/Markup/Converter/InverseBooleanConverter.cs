/*
 * Flips a bound bool in both directions, so it also works on two-way bindings.
 */
using System.Globalization;

namespace AgreeApp.Views.Markup.Converter;

/// <summary>
/// bool を反転するコンバーター
/// </summary>
public class InverseBooleanConverter : IValueConverter
{
    public static InverseBooleanConverter Instance { get; } = new();

    /// <summary>
    /// Anything that is not true, including null or a non-bool, becomes true.
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !(value is true);

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => !(value is true);
}
