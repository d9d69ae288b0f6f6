/*
 * Turns the three Japanese signing-state strings into localized text through MultiLanguage and
 * passes any other value through unchanged; one shared instance serves bindings.
 */
namespace AgreeApp.Views.Converters;

/// <summary>
/// SignedStateをstringに変換するコンバーター
/// </summary>
public class SignedStateToStringConverter : IValueConverter
{
#region シングルトン
    /// <summary>
    /// SignedStateをstringに変換するコンバーター
    /// </summary>
    public static SignedStateToStringConverter Instance => _instance ??= new SignedStateToStringConverter();

    /// <summary>
    /// Created on the first read of Instance and reused after that.
    /// </summary>
    private static SignedStateToStringConverter? _instance;
#endregion

#region IValueConverterの実装
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        // Matches on the raw value, so null, non-string or unrecognized values come back as given.
        return value switch {
            "未署名" => MultiLanguage.Instance.Value("unsigned"),
            "署名中" => MultiLanguage.Instance.Value("signingInProgress"),
            "署名済" => MultiLanguage.Instance.Value("signed"),
            _ => value
        };
    }

    /// <summary>
    /// Throws, so bindings using this converter must be one-way.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        => throw new NotSupportedException();
#endregion
}
