namespace AgreeApp.Views.Markup.Effect;

/// <summary>
/// 要素の角を丸めるエフェクト
/// </summary>
public class RoundEffect : RoutingEffect
{
    /// <summary>
    /// The radius is typed as float, not double.
    /// </summary>
    public static readonly BindableProperty CornerRadiusProperty =
        BindableProperty.CreateAttached("CornerRadius", typeof(float), typeof(RoundEffect), 0f);

    /// <summary>
    /// The setter takes a float, so C# callers must pass a float rather than a double.
    /// </summary>
    public static float GetCornerRadius(BindableObject view) => (float)view.GetValue(CornerRadiusProperty);
    public static void SetCornerRadius(BindableObject view, float value) => view.SetValue(CornerRadiusProperty, value);
}
