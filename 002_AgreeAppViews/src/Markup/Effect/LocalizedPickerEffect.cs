namespace AgreeApp.Views.Markup.Effect;

/// <summary>
/// Picker の選択ダイアログのボタンを現在の言語で表示するエフェクト
/// </summary>
public class LocalizedPickerEffect : RoutingEffect
{
    /// <summary>ダイアログを閉じるボタンの文言</summary>
    public string ButtonTitle { get; set; } = AppResources.Cancel;
}
