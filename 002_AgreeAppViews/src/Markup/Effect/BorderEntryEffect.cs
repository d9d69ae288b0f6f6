namespace AgreeApp.Views.Markup.Effect;

/// <summary>
/// Entry / Editor / Picker のネイティブの枠線を消し、左右の余白を付けるエフェクト
/// </summary>
public class BorderEntryEffect : RoutingEffect
{
    /// <summary>
    /// The settings live as attached properties on each view, so one effect type serves many inputs
    /// with their own values, read through the static getters.
    /// </summary>
    public static readonly BindableProperty IsBorderlessProperty =
        BindableProperty.CreateAttached("IsBorderless", typeof(bool), typeof(BorderEntryEffect), false);

    /// <summary>
    /// Both paddings are doubles defaulting to 0; the left and right paddings are set
    /// independently.
    /// </summary>
    public static readonly BindableProperty LeftPaddingProperty =
        BindableProperty.CreateAttached("LeftPadding", typeof(double), typeof(BorderEntryEffect), 0d);

    public static readonly BindableProperty RightPaddingProperty =
        BindableProperty.CreateAttached("RightPadding", typeof(double), typeof(BorderEntryEffect), 0d);

    /// <summary>
    /// Each getter casts the stored value, so setting a value of another type through SetValue
    /// breaks the cast.
    /// </summary>
    public static bool GetIsBorderless(BindableObject view) => (bool)view.GetValue(IsBorderlessProperty);
    public static void SetIsBorderless(BindableObject view, bool value) => view.SetValue(IsBorderlessProperty, value);
    public static double GetLeftPadding(BindableObject view) => (double)view.GetValue(LeftPaddingProperty);
    public static void SetLeftPadding(BindableObject view, double value) => view.SetValue(LeftPaddingProperty, value);
    public static double GetRightPadding(BindableObject view) => (double)view.GetValue(RightPaddingProperty);
    public static void SetRightPadding(BindableObject view, double value) => view.SetValue(RightPaddingProperty, value);
}
