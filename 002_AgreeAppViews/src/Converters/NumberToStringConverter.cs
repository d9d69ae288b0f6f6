/*
 * Shows counts with thousands separators.
 */
using System.Globalization;

namespace AgreeApp.Views.Converters;

/// <summary>
/// 件数を桁区切りの文字列にするコンバーター
/// </summary>
public class NumberToStringConverter : IValueConverter
{
    public static NumberToStringConverter Instance { get; } = new();

    /// <summary>
    /// N0 uses invariant grouping with no decimals, e.g. 1234567 becomes "1,234,567". A value that
    /// is not IFormattable falls back to ToString, and null stays null.
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        => value is IFormattable number ? number.ToString("N0", CultureInfo.InvariantCulture) : value?.ToString();

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        => throw new NotSupportedException();
}
