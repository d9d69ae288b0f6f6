namespace AgreeApp.Views.Markup.Effect;

/// <summary>
/// Picker の文字の水平位置を指定するエフェクト
/// </summary>
public class PickerTextAlignmentEffect : RoutingEffect
{
    /// <summary>
    /// Stored on each Picker as an attached property, defaulting to Start.
    /// </summary>
    public static readonly BindableProperty TextAlignmentProperty =
        BindableProperty.CreateAttached("TextAlignment", typeof(TextAlignment), typeof(PickerTextAlignmentEffect), TextAlignment.Start);

    /// <summary>
    /// The getter casts the stored value, so it expects a TextAlignment.
    /// </summary>
    public static TextAlignment GetTextAlignment(BindableObject view) => (TextAlignment)view.GetValue(TextAlignmentProperty);
    public static void SetTextAlignment(BindableObject view, TextAlignment value) => view.SetValue(TextAlignmentProperty, value);
}
