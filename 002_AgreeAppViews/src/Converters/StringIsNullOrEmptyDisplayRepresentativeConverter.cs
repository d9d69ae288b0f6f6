/*
 * Shows the localized "not entered" text when a witness name is empty, in one-way bindings.
 */
using System.Globalization;

namespace AgreeApp.Views.Converters;

/// <summary>
/// 対面署名の立会人名が空のとき「未入力」と表示するコンバーター
/// </summary>
public class StringIsNullOrEmptyDisplayRepresentativeConverter : IValueConverter
{
    public static StringIsNullOrEmptyDisplayRepresentativeConverter Instance { get; } = new();

    /// <summary>
    /// The check uses the value's text, so a null or empty value gets the placeholder. Any other
    /// value passes through as the original object.
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        => string.IsNullOrEmpty(value?.ToString()) ? AppResources.NotEntered : value;

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        => throw new NotSupportedException();
}
