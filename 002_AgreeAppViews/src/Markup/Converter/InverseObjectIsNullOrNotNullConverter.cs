/*
 * Turns a value into whether it is present, for example to bind visibility.
 */
using System.Globalization;

namespace AgreeApp.Views.Markup.Converter;

/// <summary>
/// 値があれば true、null または空文字なら false にするコンバーター
/// </summary>
public class InverseObjectIsNullOrNotNullConverter : IValueConverter
{
    public static InverseObjectIsNullOrNotNullConverter Instance { get; } = new();

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        => value is string text ? !string.IsNullOrEmpty(text) : value != null;

    /// <summary>
    /// Works only as a one-way converter; converting back throws.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        => throw new NotSupportedException();
}
