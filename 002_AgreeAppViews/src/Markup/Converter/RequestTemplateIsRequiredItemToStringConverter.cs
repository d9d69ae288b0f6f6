/*
 * Maps a template field's required flag to the localized "required" or "optional" label.
 */
using System.Globalization;
using AgreeApp.Logics.Enums;

namespace AgreeApp.Views.Markup.Converter;

/// <summary>
/// テンプレートの入力項目が必須かどうかを「必須」「任意」にするコンバーター
/// </summary>
public class RequestTemplateIsRequiredItemToStringConverter : IValueConverter
{
    public static RequestTemplateIsRequiredItemToStringConverter Instance { get; } = new();

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        => value is true or SignFieldRequried.Requried ? AppResources.TextRequired : AppResources.TextOptional;

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        => throw new NotSupportedException();
}
