namespace AgreeApp.Views.Markup.Effect;

/// <summary>
/// スクロール端の引っ張り表示を無効にするエフェクト
/// </summary>
public class DisableOverScrollEffect : RoutingEffect
{
}
