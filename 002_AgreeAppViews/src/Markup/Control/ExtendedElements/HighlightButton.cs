/*
 * A Button with a bindable colour for its pressed state.
 */
namespace AgreeApp.Views.Markup.Control.ExtendedElements;

/// <summary>
/// 押下中の背景色を指定できるボタン
/// </summary>
public class HighlightButton : Button
{
    /// <summary>
    /// Defaults to null, meaning no highlight colour has been set.
    /// </summary>
    public static readonly BindableProperty HighlightColorProperty =
        BindableProperty.Create(nameof(HighlightColor), typeof(Color), typeof(HighlightButton), null);

    public Color HighlightColor { get => (Color)GetValue(HighlightColorProperty); set => SetValue(HighlightColorProperty, value); }
}
