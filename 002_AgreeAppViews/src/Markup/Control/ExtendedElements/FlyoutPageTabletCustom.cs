namespace AgreeApp.Views.Markup.Control.ExtendedElements;

/// <summary>
/// タブレット用のメニュー付きページ（表示はプラットフォーム側で調整する）
/// </summary>
public class FlyoutPageTabletCustom : FlyoutPage
{
}
