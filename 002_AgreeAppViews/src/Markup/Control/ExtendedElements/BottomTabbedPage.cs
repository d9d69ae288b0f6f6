/*
 * A TabbedPage that adds a bindable notification dot, a tab bar hide switch and the bar height,
 * plus plain settings for the selected-tab indicator.
 */
namespace AgreeApp.Views.Markup.Control.ExtendedElements;

/// <summary>
/// 下部にタブを表示するホーム画面のタブページ
/// </summary>
public class BottomTabbedPage : TabbedPage
{
    /// <summary>
    /// Defaults to false, so no dot appears until a binding sets it.
    /// </summary>
    public static readonly BindableProperty IsVisibleMenuTabNotificationDotProperty =
        BindableProperty.Create(nameof(IsVisibleMenuTabNotificationDot), typeof(bool), typeof(BottomTabbedPage), false);

    /// <summary>
    /// Defaults to false, so the tab bar shows.
    /// </summary>
    public static readonly BindableProperty TabHiddenProperty =
        BindableProperty.Create(nameof(TabHidden), typeof(bool), typeof(BottomTabbedPage), false);

    /// <summary>
    /// Stays 0 until something outside this class sets it.
    /// </summary>
    public static readonly BindableProperty HeightTabBarProperty =
        BindableProperty.Create(nameof(HeightTabBar), typeof(double), typeof(BottomTabbedPage), 0d);

    /// <summary>メニュータブの未読通知の印を表示するか</summary>
    public bool IsVisibleMenuTabNotificationDot { get => (bool)GetValue(IsVisibleMenuTabNotificationDotProperty); set => SetValue(IsVisibleMenuTabNotificationDotProperty, value); }

    /// <summary>タブバーを隠すか</summary>
    public bool TabHidden { get => (bool)GetValue(TabHiddenProperty); set => SetValue(TabHiddenProperty, value); }

    /// <summary>表示されたタブバーの高さ（プラットフォーム側が設定する）</summary>
    public double HeightTabBar { get => (double)GetValue(HeightTabBarProperty); set => SetValue(HeightTabBarProperty, value); }

    /// <summary>選択中のタブを示すインジケーター</summary>
    public Color HighlightTabColor { get; set; } = Styles.Colors.PrimaryColor;
    /// <summary>
    /// A plain property, not bindable, so changing it raises no change notification.
    /// </summary>
    public float IndicatorRadius { get; set; } = 2f;
    /// <summary>
    /// 40 wide by 3 high by default; also a plain property that raises no notification.
    /// </summary>
    public Size IndicatorSize { get; set; } = new(40, 3);
}
