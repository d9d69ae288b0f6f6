/*
 * Adds circle-fitting settings alongside width settings. Settings set on the view are attached
 * properties, while the width settings live on the effect instance.
 */
namespace AgreeApp.Views.Markup.Effect;

/// <summary>
/// SizeToFitEffect に円の内側に収める指定を加えたエフェクト
/// </summary>
public class ExtendedSizeToFitEffect : RoutingEffect
{
    /// <summary>
    /// Defaults to false, so the circle settings apply only to views that set this.
    /// </summary>
    public static readonly BindableProperty IsFitInCircleProperty =
        BindableProperty.CreateAttached("IsFitInCircle", typeof(bool), typeof(ExtendedSizeToFitEffect), false);

    public static readonly BindableProperty CircleRadiusProperty =
        BindableProperty.CreateAttached("CircleRadius", typeof(double), typeof(ExtendedSizeToFitEffect), 0d);

    /// <summary>
    /// A double defaulting to 0, like CircleRadius.
    /// </summary>
    public static readonly BindableProperty BorderWidthOfBoundsProperty =
        BindableProperty.CreateAttached("BorderWidthOfBounds", typeof(double), typeof(ExtendedSizeToFitEffect), 0d);

    public static bool GetIsFitInCircle(BindableObject view) => (bool)view.GetValue(IsFitInCircleProperty);
    public static void SetIsFitInCircle(BindableObject view, bool value) => view.SetValue(IsFitInCircleProperty, value);
    public static double GetCircleRadius(BindableObject view) => (double)view.GetValue(CircleRadiusProperty);
    public static void SetCircleRadius(BindableObject view, double value) => view.SetValue(CircleRadiusProperty, value);
    public static double GetBorderWidthOfBounds(BindableObject view) => (double)view.GetValue(BorderWidthOfBoundsProperty);
    public static void SetBorderWidthOfBounds(BindableObject view, double value) => view.SetValue(BorderWidthOfBoundsProperty, value);

    /// <summary>MaxWidth を幅として使うか</summary>
    public bool UseMaxWidth { get; set; }

    /// <summary>
    /// Both width settings are plain properties on the effect instance, set where the effect is
    /// declared, not on the view. Because they are not bindable, they do not notify anyone when
    /// changed.
    /// </summary>
    public double MaxWidth { get; set; }
}
