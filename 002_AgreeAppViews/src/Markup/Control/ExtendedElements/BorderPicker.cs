/*
 * Adds bindable border, corner-radius and side-padding settings to Picker, the same set that
 * BorderEntry offers. This class only stores the values; nothing here draws them.
 */
namespace AgreeApp.Views.Markup.Control.ExtendedElements;

/// <summary>
/// 枠線・角丸・左右の余白を指定できる Picker
/// </summary>
public class BorderPicker : Picker
{
    /// <summary>
    /// False by default, so a border is expected unless it is turned off.
    /// </summary>
    public static readonly BindableProperty IsBorderLessProperty =
        BindableProperty.Create(nameof(IsBorderLess), typeof(bool), typeof(BorderPicker), false);

    /// <summary>
    /// Defaults to 0, giving square corners.
    /// </summary>
    public static readonly BindableProperty CornerRadiusProperty =
        BindableProperty.Create(nameof(CornerRadius), typeof(double), typeof(BorderPicker), 0d);

    /// <summary>
    /// Inner space on the left of the selected text; defaults to 0.
    /// </summary>
    public static readonly BindableProperty LeftPaddingProperty =
        BindableProperty.Create(nameof(LeftPadding), typeof(double), typeof(BorderPicker), 0d);

    /// <summary>
    /// Inner space on the right of the selected text; defaults to 0.
    /// </summary>
    public static readonly BindableProperty RightPaddingProperty =
        BindableProperty.Create(nameof(RightPadding), typeof(double), typeof(BorderPicker), 0d);

    /// <summary>
    /// The default colour comes from the app's shared style colours.
    /// </summary>
    public static readonly BindableProperty BorderColorProperty =
        BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(BorderPicker), Styles.Colors.LineColorGray);

    /// <summary>
    /// Defaults to 1.
    /// </summary>
    public static readonly BindableProperty BorderWidthProperty =
        BindableProperty.Create(nameof(BorderWidth), typeof(double), typeof(BorderPicker), 1d);

    /// <summary>
    /// These wrappers go through the BindableProperties, so styles and bindings in XAML can set
    /// them.
    /// </summary>
    public bool IsBorderLess { get => (bool)GetValue(IsBorderLessProperty); set => SetValue(IsBorderLessProperty, value); }
    public double CornerRadius { get => (double)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }
    public double LeftPadding { get => (double)GetValue(LeftPaddingProperty); set => SetValue(LeftPaddingProperty, value); }
    public double RightPadding { get => (double)GetValue(RightPaddingProperty); set => SetValue(RightPaddingProperty, value); }
    public Color BorderColor { get => (Color)GetValue(BorderColorProperty); set => SetValue(BorderColorProperty, value); }
    public double BorderWidth { get => (double)GetValue(BorderWidthProperty); set => SetValue(BorderWidthProperty, value); }
}
