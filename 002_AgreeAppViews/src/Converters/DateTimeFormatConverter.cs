/*
 * Formats dates for display using the signing-date style the user chose. The style is held on one
 * shared instance. Initialize reads the stored DateFormatType and maps it to a format and culture
 * through DateTimeUtil. It then raises PropertyChanged so that multi-bindings which use Format or
 * FormatTime as a source re-run Convert. Convert picks a format and hands the value to ToText.
 * ToText formats dates, and strings that parse as dates, with the stored culture.
 */
using System.ComponentModel;
using System.Globalization;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Service.Interfaces.Common;
using AgreeApp.Logics.Util;

namespace AgreeApp.Views.Converters;

/// <summary>
/// 日時を設定画面で選んだ署名日付の表示形式で文字列にするコンバーター。
/// values[0] が日時、values[1] が書式（Format または FormatTime を Source にしたバインディング）。
/// </summary>
public class DateTimeFormatConverter : IMultiValueConverter, INotifyPropertyChanged
{
    /// <summary>署名日付の表示形式（DateFormatType）を保存するストレージのキー</summary>
    public const string StorageKey = "SignerDateFormat";

    /// <summary>
    /// The single shared instance. Initialize updates it, and SignedDateToStringConverter also
    /// reads it, so a new format reaches both.
    /// </summary>
    public static DateTimeFormatConverter Instance { get; } = new();

    /// <summary>
    /// Culture used for output only; input strings are always parsed with the invariant culture.
    /// Initialize replaces it together with Format.
    /// </summary>
    private CultureInfo _culture = CultureInfo.InvariantCulture;

    /// <summary>日付の書式</summary>
    public string Format { get; private set; } = "yyyy/MM/dd";

    /// <summary>日付と時刻の書式</summary>
    public string FormatTime => Format + " HH:mm";

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// 保存された表示形式を読み込む（未設定なら yyyy/MM/dd）。変更後にも呼び直す。
    /// </summary>
    public async Task Initialize(IStorageService storageService)
    {
        // A null result from storage falls back to YearMonthDay.
        var type = await storageService.GetAsync<DateFormatType?>(StorageKey) ?? DateFormatType.YearMonthDay;
        (Format, _culture) = DateTimeUtil.GetFormatAndCultureInfoFromDateFormatType(type);
        // Both names are raised because FormatTime is computed from Format and raises nothing
        // itself.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Format)));
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(FormatTime)));
    }

    /// <summary>
    /// parameter が "true" なら書式の既定値を FormatTime にする。
    /// </summary>
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        // The order is: a non-empty string in values[1], then FormatTime if the parameter is
        // "true" (case ignored), then Format. For example, values = [date, ""] with the parameter
        // "True" uses FormatTime.
        var format = values?.Length > 1 && values[1] is string f && f.Length > 0 ? f
            : "true".Equals(parameter?.ToString(), StringComparison.OrdinalIgnoreCase) ? FormatTime : Format;
        // A null or empty array, or a null first value, makes ToText return null, so the result is
        // an empty string.
        return ToText(values?.Length > 0 ? values[0] : null, format) ?? string.Empty;
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        => throw new NotSupportedException();

    /// <summary>
    /// 日時（日時の文字列を含む）を書式で文字列にする。日時と読めない文字列はそのまま。
    /// </summary>
    private string ToText(object value, string format) => value switch
    {
        DateTime date => date.ToString(format, _culture),
        DateTimeOffset date => date.ToString(format, _culture),
        string text when DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) => date.ToString(format, _culture),
        string text => text,
        _ => null,
    };
}
