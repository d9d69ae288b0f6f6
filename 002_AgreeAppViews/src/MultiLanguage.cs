namespace AgreeApp.Views;

/// <summary>
/// キーから現在の言語の文言を取得する
/// </summary>
public class MultiLanguage
{
    public static MultiLanguage Instance { get; } = new();

    /// <summary>
    /// AppResources のキーに対応する文言。キーが無ければキーをそのまま返す。
    /// </summary>
    public string Value(string key)
        => AppResources.ResourceManager.GetString(key, AppResources.Culture) ?? key;
}
