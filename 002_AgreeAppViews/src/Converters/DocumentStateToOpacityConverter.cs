/*
 * Shows a state's frame only when that state is the selected one, by turning the match into an
 * opacity.
 */
using System.Globalization;

namespace AgreeApp.Views.Converters;

/// <summary>
/// 状態の枠が選択中の状態と同じなら 1、違えば 0 の不透明度にするコンバーター。
/// values[0] が枠の状態、values[1] が選択中の状態。
/// </summary>
public class DocumentStateToOpacityConverter : IMultiValueConverter
{
    public static DocumentStateToOpacityConverter Instance { get; } = new();

    /// <summary>
    /// Fewer than two values gives 0. Equals compares the boxed values, so equal enum states match
    /// and two nulls also count as a match.
    /// </summary>
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        => values?.Length > 1 && Equals(values[0], values[1]) ? 1d : 0d;

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        => throw new NotSupportedException();
}
