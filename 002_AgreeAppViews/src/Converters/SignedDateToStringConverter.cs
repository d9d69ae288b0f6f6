/*
 * Adds a trailing space to the formatted signing date so it sits apart from the status text that
 * follows.
 */
using System.Globalization;

namespace AgreeApp.Views.Converters;

/// <summary>
/// 署名日時を表示形式で文字列にするコンバーター（後ろに続く署名状態との間に空白を入れる）。
/// values[0] が署名日時、values[1] が書式。未署名なら空文字。
/// </summary>
public class SignedDateToStringConverter : IMultiValueConverter
{
    public static SignedDateToStringConverter Instance { get; } = new();

    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        // Delegates to the shared DateTimeFormatConverter, so the same format choice and stored
        // culture apply. The parameter is passed on unchanged.
        var text = DateTimeFormatConverter.Instance.Convert(values, targetType, parameter, culture) as string;
        // An empty result stays empty, so no stray space appears when nothing is signed.
        return string.IsNullOrEmpty(text) ? string.Empty : text + " ";
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        => throw new NotSupportedException();
}
