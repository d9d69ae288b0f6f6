namespace AgreeApp.Views.Markup.Effect;

/// <summary>
/// ListView を先頭までスクロールさせるエフェクト
/// </summary>
public class ScrollToTopListViewEffect : RoutingEffect
{
    /// <summary>プラットフォーム側が先頭へスクロールする</summary>
    public event EventHandler ScrollToTop;
}
