/*
 * A ContentView that gets a soft grey shadow when it is created.
 */
namespace AgreeApp.Views.Markup.Control.ExtendedElements;

/// <summary>
/// 上辺に影を付けた ContentView（画面下部のボタン領域）
/// </summary>
public class ContentViewShadowTop : ContentView
{
    public ContentViewShadowTop()
    {
        // The negative Y offset throws the shadow upward, above the content.
        Shadow = new Shadow
        {
            Brush = Styles.Colors.ShadowColorGray,
            Offset = new Point(0, -2),
            Radius = 4,
            Opacity = 0.3f,
        };
    }
}
