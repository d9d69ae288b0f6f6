/*
 * Shows "-" in place of empty text in one-way bindings.
 */
using System.Globalization;

namespace AgreeApp.Views.Converters;

/// <summary>
/// 空の文字列を「-」で表示するコンバーター
/// </summary>
public class StringIsNullOrEmptyDisplayConverter : IValueConverter
{
    public static StringIsNullOrEmptyDisplayConverter Instance { get; } = new();

    /// <summary>
    /// The check uses the value's text, so a non-string whose ToString is empty also shows "-". Any
    /// other value passes through as the original object, not as a string.
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        => string.IsNullOrEmpty(value?.ToString()) ? "-" : value;

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        => throw new NotSupportedException();
}
