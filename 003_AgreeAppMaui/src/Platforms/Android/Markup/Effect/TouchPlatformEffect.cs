/*
 * Turns raw Android touch events on an element's native view into the callbacks of the element's
 * TouchEffect. OnAttached takes the control, or the container when there is none, finds the
 * TouchEffect and subscribes to Touch; OnDetached unsubscribes. Handle_Touch keeps the view's
 * Pressed state in step with the gesture and sends each action to a helper. Each helper raises one
 * or two effect events, with the element as sender.
 */
using Android.Content;
using Android.Views;
using AgreeAppMaui.Platforms.Android.Utils;
using Microsoft.Maui.Controls.Platform;
using System.Windows.Input;
using AgreeAppMaui.Platforms.Android.Markup.Effect;
using View = Android.Views.View;

namespace AgreeAppMaui.Platforms.Android.Markup.Effect;

public class TouchPlatformEffect : PlatformEffect
{
    private View _view;
    private AgreeApp.Views.Markup.Effect.TouchEffect _effect;

    protected override void OnAttached()
    {
        // Elements without a native control fall back to Container.
        _view = Control ?? Container;
        _effect = Element.Effects.FirstOrDefault(e => e is AgreeApp.Views.Markup.Effect.TouchEffect) as AgreeApp.Views.Markup.Effect.TouchEffect;

        _view.Touch += Handle_Touch;
    }

    protected override void OnDetached()
    {
        // The handler is removed only when the IsAlive check on the native view passes.
        if (_view.IsAlive())
        {
            _view.Touch -= Handle_Touch;
        }
    }

    void Handle_Touch(object sender, global::Android.Views.View.TouchEventArgs e)
    {
        View view = sender as View;
        switch (e.Event.Action)
        {
            case MotionEventActions.Down:
                view.Pressed = true;
                TouchDown(view, e);
                break;
            case MotionEventActions.Up:
                view.Pressed = false;
                // A release inside the view also sends Clicked when the element is a button
                // controller, before TouchUpInside.
                if (view.TouchIsInside(e))
                {
                    (Element as Microsoft.Maui.Controls.IButtonController)?.SendClicked();
                    TouchUpInside(view, e);
                }
                else
                {
                    TouchUpOutside(view, e);
                }
                break;
            case MotionEventActions.Cancel:
                view.Pressed = false;
                TouchCancel(view, e);
                break;
            case MotionEventActions.Move:
                if (view.TouchIsInside(e))
                {
                    TouchDragInside(view, e);
                }
                else
                {
                    // Leaving the view ends the touch and clears Pressed; TouchEnded is raised
                    // here and again by the later Up or Cancel.
                    TouchDragOutside(view, e);
                    view.Pressed = false;
                }
                break;
        }
    }

    /// <summary>
    /// The ending helpers raise their specific event first and TouchEnded second.
    /// </summary>
    void TouchCancel(object sender, EventArgs e)
    {
        _effect.InvokeTouchCancel(Element, EventArgs.Empty);
        _effect.InvokeTouchEnded(Element, EventArgs.Empty);
    }

    void TouchDown(object sender, EventArgs e)
    {
        _effect.InvokeTouchStarted(Element, EventArgs.Empty);
        _effect.InvokeTouchDown(Element, EventArgs.Empty);
    }

    void TouchDragInside(object sender, EventArgs e)
    {
        _effect.InvokeTouchDragInside(Element, EventArgs.Empty);
    }

    void TouchDragOutside(object sender, EventArgs e)
    {
        _effect.InvokeTouchDragOutside(Element, EventArgs.Empty);
        _effect.InvokeTouchEnded(Element, EventArgs.Empty);
    }

    void TouchUpInside(object sender, EventArgs e)
    {
        _effect.InvokeTouchUpInside(Element, EventArgs.Empty);
        _effect.InvokeTouchEnded(Element, EventArgs.Empty);
    }

    void TouchUpOutside(object sender, EventArgs e)
    {
        _effect.InvokeTouchUpOutside(Element, EventArgs.Empty);
        _effect.InvokeTouchEnded(Element, EventArgs.Empty);
    }
}
