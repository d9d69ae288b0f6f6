/*
 * A ListView with bindable separator height and margin.
 */
namespace AgreeApp.Views.Markup.Control.GroupElements;

/// <summary>
/// 区切り線の高さと余白を指定できる ListView
/// </summary>
public class ListViewCustom : ListView
{
    /// <summary>
    /// Defaults to 1.
    /// </summary>
    public static readonly BindableProperty SeparatorHeightProperty =
        BindableProperty.Create(nameof(SeparatorHeight), typeof(double), typeof(ListViewCustom), 1d);

    /// <summary>
    /// Defaults to an empty Thickness, so the separator has no margin.
    /// </summary>
    public static readonly BindableProperty SeparatorMarginProperty =
        BindableProperty.Create(nameof(SeparatorMargin), typeof(Thickness), typeof(ListViewCustom), default(Thickness));

    /// <summary>
    /// Both wrappers go through their BindableProperties, so styles and bindings can set them.
    /// </summary>
    public double SeparatorHeight { get => (double)GetValue(SeparatorHeightProperty); set => SetValue(SeparatorHeightProperty, value); }
    public Thickness SeparatorMargin { get => (Thickness)GetValue(SeparatorMarginProperty); set => SetValue(SeparatorMarginProperty, value); }
}
