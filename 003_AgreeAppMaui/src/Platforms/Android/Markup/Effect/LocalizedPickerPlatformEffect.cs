/*
 * Replaces the tap behaviour of a Picker's Android control with an alert dialog that lists the
 * picker's items and has a cancel button titled from the effect. Releasing a touch inside the
 * control opens the dialog; choosing an item sets the picker's selected index and the control's
 * text. While the dialog is open the element is marked focused, and only one dialog exists at a
 * time; dismissing it clears focus, disposes it and lets the next tap open a new one.
 */
using Android.Content;
using AndroidX.AppCompat.App;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Platform;
using AgreeAppMaui.Platforms.Android.Utils;
using AgreeApp.Views.Markup.Effect;
using Microsoft.Maui;
using Microsoft.Maui.Controls.Compatibility.Platform.Android;
using Microsoft.Maui.Controls.Platform;
using Dialog = Android.App.Dialog;

namespace AgreeAppMaui.Platforms.Android.Markup.Effect;
public class LocalizedPickerPlatformEffect : PlatformEffect
{
    private AlertDialog _dialog;
    private LocalizedPickerEffect _effect;

    protected override void OnAttached()
    {
        _effect = (LocalizedPickerEffect)Element.Effects.FirstOrDefault(e => e is LocalizedPickerEffect);

        // Touch handling is hooked up only when the effect is present, a native control exists and
        // the element is a Picker.
        if (_effect != null && Control != null && Element is Picker)
        {
            this.Control.Touch += Control_Touch;
        }
    }

    private void Control_Touch(object sender, global::Android.Views.View.TouchEventArgs e)
    {
        var control = sender as global::Android.Views.View;
        // Only the Up action is acted on; Down, Move, Cancel and any other action return without
        // doing anything.
        switch (e.Event.Action)
        {
            case global::Android.Views.MotionEventActions.Down:
            case global::Android.Views.MotionEventActions.Move:
            case global::Android.Views.MotionEventActions.Cancel:
                return;
            case global::Android.Views.MotionEventActions.Up:
                // Pressed is cleared on release, and the dialog opens only if the finger lifted
                // within the control's bounds.
                control.Pressed = false;
                if (Utilities.TouchIsInside(control, e))
                    ShowDialog(Element);
                break;
            default:
                return;
        }
    }
    private void ShowDialog(object sender)
    {
        var model = Element as Picker;
        // A non-null _dialog means one is already open, so repeated taps do not stack dialogs.
        if (_dialog == null && model != null)
        {
            MainActivity.WeakReference.TryGetTarget(out MainActivity activity);

            using (AlertDialog.Builder builder = new AlertDialog.Builder(activity))
            {
                // Without an explicit TitleColor the plain title is used; otherwise the whole
                // title is wrapped in a span colored with TitleColor.
                if (!this.Element.IsSet(Microsoft.Maui.Controls.Picker.TitleColorProperty))
                {
                    builder.SetTitle(model.Title ?? "");
                }
                else
                {
                    var androidString = new global::Android.Text.SpannableString(model.Title ?? "");
                    androidString.SetSpan(new global::Android.Text.Style.ForegroundColorSpan(model.TitleColor.ToAndroid()), 0, androidString.Length(), global::Android.Text.SpanTypes.ExclusiveExclusive);
                    builder.SetTitle(androidString);
                }

                var virtualView = Element.Handler?.VirtualView;
                var platformView = Element.Handler?.PlatformView;

                var items = (virtualView as IPicker)?.GetItemsAsArray();
                // Null items become empty strings in the array before it is handed to the dialog.
                for (var i = 0; i < (items != null ? items.Length : 0); i++)
                {
                    if (items[i] == null)
                    {
                        items[i] = string.Empty;
                    }
                }

                builder.SetItems(items, (s, e) =>
                {
                    var index = e.Which;
                    if (virtualView is IPicker picker)
                    {
                        picker.SelectedIndex = index;
                        if (platformView is MauiPicker mauiPicker)
                        {
                            mauiPicker.Hint = picker.Title;
                            // An index of -1 or one past the item count clears the text, so the
                            // hint shows instead.
                            if (picker.SelectedIndex == -1 || picker.SelectedIndex >= picker.GetCount())
                                mauiPicker.Text = null;
                            else
                                mauiPicker.Text = picker.GetItem(picker.SelectedIndex);
                        }
                    }
                });
                // The button has an empty handler; closing is handled by the dismiss handler
                // below.
                builder.SetNegativeButton(_effect.ButtonTitle, (o, e) =>
                {

                });

                ((IElementController)model).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
                _dialog = builder.Create();
            }
            _dialog.SetCanceledOnTouchOutside(true);
            // Dismissal, by item choice, button or an outside tap, clears focus and resets _dialog
            // so the next tap can build a new dialog.
            _dialog.DismissEvent += (x, args) =>
            {
                ((IElementController)model)?.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
                _dialog?.Dispose();
                _dialog = null;
            };
            _dialog.Show();
        }
    }
    protected override void OnDetached()
    {
        this.Control.Touch -= Control_Touch;
    }
}
