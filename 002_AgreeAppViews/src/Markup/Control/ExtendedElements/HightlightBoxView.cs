/*
 * A BoxView with a bindable Stroke brush.
 */
namespace AgreeApp.Views.Markup.Control.ExtendedElements;

/// <summary>
/// タップ範囲・押下表示に使う BoxView（枠線の指定を持つ）
/// </summary>
public class HightlightBoxView : BoxView
{
    /// <summary>
    /// Defaults to null, meaning no stroke has been set.
    /// </summary>
    public static readonly BindableProperty StrokeProperty =
        BindableProperty.Create(nameof(Stroke), typeof(Brush), typeof(HightlightBoxView), null);

    public Brush Stroke { get => (Brush)GetValue(StrokeProperty); set => SetValue(StrokeProperty, value); }
}
