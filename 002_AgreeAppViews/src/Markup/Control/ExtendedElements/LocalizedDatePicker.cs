/*
 * A DatePicker with localized dialog button texts.
 */
namespace AgreeApp.Views.Markup.Control.ExtendedElements;

/// <summary>
/// 日付選択ダイアログのボタンを現在の言語で表示する DatePicker
/// </summary>
public class LocalizedDatePicker : DatePicker
{
    /// <summary>
    /// Read from AppResources when the picker is created, so a later language change does not
    /// update an existing picker.
    /// </summary>
    public string PositiveActionText { get; set; } = AppResources.Done;
    public string NegativeActionText { get; set; } = AppResources.Cancel;
}
