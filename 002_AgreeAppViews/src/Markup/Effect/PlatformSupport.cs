namespace AgreeApp.Views.Markup.Effect;

/// <summary>
/// エフェクトを有効にするプラットフォーム
/// </summary>
public enum PlatformSupport
{
    All,
}
