/*
 * Tracks a press on a view and runs its Command when the touch ends inside. Setting the Command
 * attached property adds a TouchEffect to the view once it has a parent. The platform effect then
 * calls the Invoke methods: TouchDown saves the opacity and background and applies the highlight,
 * TouchUpInside raises the event and runs the command, and TouchEnded restores the saved values.
 * The saved values and the pressed flag live on the effect instance.
 */
using System.Windows.Input;

namespace AgreeApp.Views.Markup.Effect;

/// <summary>
/// 押下中のハイライト（不透明度または背景色）と、タップ時のコマンド実行を行うエフェクト。
/// Command を設定した要素に TouchEffect が無ければ、親に追加される時点で付ける。
/// </summary>
public class TouchEffect : RoutingEffect
{
    #region 添付プロパティ

    /// <summary>
    /// The change callback is what adds the effect, so setting only Command in XAML is enough to
    /// make a view tappable.
    /// </summary>
    public static readonly BindableProperty CommandProperty =
        BindableProperty.CreateAttached("Command", typeof(ICommand), typeof(TouchEffect), null, propertyChanged: OnCommandChanged);

    public static readonly BindableProperty CommandParameterProperty =
        BindableProperty.CreateAttached("CommandParameter", typeof(object), typeof(TouchEffect), null);

    public static readonly BindableProperty HighlightColorProperty =
        BindableProperty.CreateAttached("HighlightColor", typeof(Color), typeof(TouchEffect), null);

    public static readonly BindableProperty IsHighlightOpacityProperty =
        BindableProperty.CreateAttached("IsHighlightOpacity", typeof(bool), typeof(TouchEffect), false);

    public static ICommand GetCommand(BindableObject view) => (ICommand)view.GetValue(CommandProperty);
    public static void SetCommand(BindableObject view, ICommand value) => view.SetValue(CommandProperty, value);
    public static object GetCommandParameter(BindableObject view) => view.GetValue(CommandParameterProperty);
    public static void SetCommandParameter(BindableObject view, object value) => view.SetValue(CommandParameterProperty, value);
    public static Color GetHighlightColor(BindableObject view) => (Color)view.GetValue(HighlightColorProperty);
    public static void SetHighlightColor(BindableObject view, Color value) => view.SetValue(HighlightColorProperty, value);
    public static bool GetIsHighlightOpacity(BindableObject view) => (bool)view.GetValue(IsHighlightOpacityProperty);
    public static void SetIsHighlightOpacity(BindableObject view, bool value) => view.SetValue(IsHighlightOpacityProperty, value);

    #endregion

    /// <summary>長押し中の不透明度（0 は変更しない）</summary>
    public double ItemOpacity { get; set; }

    /// <summary>長押し中の縦方向のずれ</summary>
    public int ItemYOffset { get; set; }

    /// <summary>要素の内側で指を離した時</summary>
    public event EventHandler TouchUpInside;

    /// <summary>
    /// Values saved at touch down, which TouchEnded puts back.
    /// </summary>
    private double _opacity;
    private Color _backgroundColor;
    /// <summary>
    /// Keeps a repeated down from saving highlighted values over the originals, and a stray end
    /// from restoring values that were never saved.
    /// </summary>
    private bool _pressed;

    private static void OnCommandChanged(BindableObject bindable, object oldValue, object newValue)
    {
        // Clearing the command leaves any effect already added in place.
        if (bindable is not View view || newValue == null)
            return;
        // XAML では Effects の子要素が親への追加より先に設定されるので、親が付くまで待つ
        view.ParentChanged -= AttachOnParentChanged;
        if (view.Parent != null)
            Attach(view);
        else
            view.ParentChanged += AttachOnParentChanged;
    }

    /// <summary>
    /// Unsubscribes on first use, so later reparenting does not run Attach again.
    /// </summary>
    private static void AttachOnParentChanged(object sender, EventArgs e)
    {
        ((View)sender).ParentChanged -= AttachOnParentChanged;
        Attach((View)sender);
    }

    private static void Attach(View view)
    {
        // A view that already declares a TouchEffect keeps it, so each view ends up with at most
        // one.
        if (!view.Effects.OfType<TouchEffect>().Any())
            view.Effects.Add(new TouchEffect());
    }

    #region タッチ操作（プラットフォームのエフェクトから呼ばれる）

    public void InvokeTouchStarted(object sender, EventArgs e)
    {
    }

    public void InvokeTouchDown(object sender, EventArgs e)
    {
        if (sender is not VisualElement view || _pressed)
            return;
        _pressed = true;
        // Saved before any change, so TouchEnded can restore them exactly.
        _opacity = view.Opacity;
        _backgroundColor = view.BackgroundColor;
        // The opacity highlight wins over the colour; a null HighlightColor leaves the background
        // unchanged.
        if (GetIsHighlightOpacity(view))
            view.Opacity = 0.5;
        else if (GetHighlightColor(view) is { } color)
            view.BackgroundColor = color;
        // ItemOpacity overrides the highlight opacity. For example, starting at 1 with
        // IsHighlightOpacity set gives 0.5, and ItemOpacity 0.8 then makes it 0.8; TouchEnded sets
        // it back to 1.
        if (ItemOpacity > 0)
        {
            view.Opacity = ItemOpacity;
            // Added here and subtracted in TouchEnded under the same ItemOpacity test, so the net
            // move is zero if ItemOpacity does not change between the two calls.
            view.TranslationY += ItemYOffset;
        }
    }

    public void InvokeTouchUpInside(object sender, EventArgs e)
    {
        // The event fires even when no command is set.
        TouchUpInside?.Invoke(sender, e);
        if (sender is not BindableObject view)
            return;
        var command = GetCommand(view);
        var parameter = GetCommandParameter(view);
        // A null command, or one whose CanExecute is false, is skipped quietly.
        if (command?.CanExecute(parameter) == true)
            command.Execute(parameter);
    }

    public void InvokeTouchUpOutside(object sender, EventArgs e)
    {
    }

    public void InvokeTouchCancel(object sender, EventArgs e)
    {
    }

    public void InvokeTouchDragInside(object sender, EventArgs e)
    {
    }

    public void InvokeTouchDragOutside(object sender, EventArgs e)
    {
    }

    public void InvokeTouchEnded(object sender, EventArgs e)
    {
        if (sender is not VisualElement view || !_pressed)
            return;
        _pressed = false;
        view.Opacity = _opacity;
        view.BackgroundColor = _backgroundColor;
        // Mirrors the test in TouchDown, so only an offset that was added is taken away.
        if (ItemOpacity > 0)
            view.TranslationY -= ItemYOffset;
    }

    #endregion
}
