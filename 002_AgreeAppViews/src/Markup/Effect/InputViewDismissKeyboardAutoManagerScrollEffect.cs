namespace AgreeApp.Views.Markup.Effect;

/// <summary>
/// 入力欄がキーボードに隠れないようにスクロールし、キーボードを閉じられるようにするエフェクト（iOS）
/// </summary>
public class InputViewDismissKeyboardAutoManagerScrollEffect : RoutingEffect
{
    /// <summary>
    /// Defaults to All, the enum's only value, so every view using the effect gets that setting
    /// unless it sets another.
    /// </summary>
    public static readonly BindableProperty PlatformSupportProperty =
        BindableProperty.CreateAttached("PlatformSupport", typeof(PlatformSupport), typeof(InputViewDismissKeyboardAutoManagerScrollEffect), PlatformSupport.All);

    public static PlatformSupport GetPlatformSupport(BindableObject view) => (PlatformSupport)view.GetValue(PlatformSupportProperty);
    public static void SetPlatformSupport(BindableObject view, PlatformSupport value) => view.SetValue(PlatformSupportProperty, value);
}
