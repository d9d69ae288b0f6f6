/*
 * Shows native Android dialogs for text prompts and two-button alerts and exposes each user's
 * answer as a task. The prompt builds an AlertDialog with a bordered EditText and completes its
 * task through PromptArguments when a button is pressed or the dialog is cancelled. The alert
 * records which button was pressed and completes its task only when the dialog is dismissed. Open
 * alert dialogs are kept in a concurrent dictionary from when they are shown until they are
 * dismissed.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Text;
using Android.Views;
using Android.Widget;
using AgreeApp.Logics.Service.Interfaces.Common;
using Microsoft.Maui;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Platform;
using Color = Android.Graphics.Color;


namespace AgreeAppMaui.Platforms.Android.Service.Common
{
    public class ExtendedPageDialogService : IExtendedPageDialogService
    {
        /// <summary>
        /// Keyed by each dialog's hash code, so a dialog with the same hash replaces the stored
        /// one.
        /// </summary>
        private readonly ConcurrentDictionary<int, AlertDialog> _dialogs =
        new ConcurrentDictionary<int, AlertDialog>();

        private void Add(AlertDialog dialog)
        {
            if (dialog == null)
                return;

            _dialogs.AddOrUpdate(dialog.GetHashCode(), dialog, (key, oldDialog) => dialog);
        }
        private void Remove(AlertDialog dialog)
        {
            if (dialog == null)
                return;

            _dialogs.Remove(dialog.GetHashCode(), out _);
        }
        public Task<string> DisplayPromptAsync(string title, string message, string accept = "OK",
            string cancel = "Cancel", bool isPassword = false, string placeholder = null,
            int maxLength =
            -1, Keyboard keyboard = null, string initialValue = "")
        {
            var arguments = new PromptArguments(title, message, accept, cancel, placeholder, maxLength, keyboard,
                initialValue);

            // The returned task completes with the entered text on accept, and with null on cancel
            // or back.
            PresentPrompt(arguments, isPassword);

            return arguments.Result.Task;
        }

        void PresentPrompt(PromptArguments arguments, bool isPassword)
        {
            MainActivity.WeakReference.TryGetTarget(out var mainActivity);
            var alert = new AlertDialog.Builder(mainActivity).Create();
            alert.SetTitle(arguments.Title);
            alert.SetMessage(arguments.Message);

            var frame = new FrameLayout(mainActivity);
            var editText = new EditText(mainActivity) { Hint = arguments.Placeholder };
            // Side margins are 22 dp converted to pixels by screen density, e.g. 44 px at density
            // 2.0.
            var lp = new FrameLayout.LayoutParams(
                ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent)
            {
                LeftMargin = (int)(22 * mainActivity.Resources.DisplayMetrics.Density),
                RightMargin = (int)(22 * mainActivity.Resources.DisplayMetrics.Density)
            };
            editText.LayoutParameters = lp;
            var inputType = arguments.Keyboard.ToInputType();

            // If Password
            if (isPassword)
            {
                // Only an input type that is exactly ClassText or ClassNumber gains the password
                // variation; any other value from the keyboard mapping stays unchanged.
                switch (inputType)
                {
                    case InputTypes.ClassText:
                        inputType = inputType | InputTypes.TextVariationPassword;
                        break;
                    case InputTypes.ClassNumber:
                        inputType = inputType | InputTypes.NumberVariationPassword;
                        break;
                }
            }

            editText.InputType = inputType;

            // A MaxLength of -1, the default, means no length limit.
            if (arguments.MaxLength > -1)
                editText.SetFilters(new IInputFilter[] { new InputFilterLengthFilter(arguments.MaxLength) });

            Format(editText);
            frame.AddView(editText);

            alert.SetView(frame);

            alert.SetButton((int)DialogButtonType.Positive, arguments.Accept,
            (o, args) => { arguments.SetResult(editText.Text); });
            alert.SetButton((int)DialogButtonType.Negative, arguments.Cancel,
            (o, args) => { arguments.SetResult(null); });
            alert.CancelEvent += (o, args) => { arguments.SetResult(null); };

            // Opens the soft keyboard with the dialog; focus then moves to the text field.
            alert.Window.SetSoftInputMode(SoftInput.StateVisible);
            alert.Show();

            editText.RequestFocus();
        }
        /// <summary>
        /// Gives the text field a black stroked rectangle border in place of its default
        /// background.
        /// </summary>
        void Format(EditText editText)
        {
            var d = new global::Android.Graphics.Drawables.ShapeDrawable(new global::Android.Graphics.Drawables.Shapes.RectShape());
            d.Paint.Color = Color.Black;
            d.Paint.SetStyle(global::Android.Graphics.Paint.Style.Stroke);
            editText.Background = d;
        }
        public Task<bool> DisplayAlertAsync(string title, string message, string acceptButton, string cancelButton)
        {
            var taskCompletionSource = new TaskCompletionSource<bool>();

            var activity = Microsoft.Maui.ApplicationModel.Platform.CurrentActivity;

            // Without a current activity no dialog can be shown, so the task completes with false
            // at once.
            if (activity == null)
            {
                taskCompletionSource.SetResult(false);
                return taskCompletionSource.Task;
            }

            var alert = new AlertDialog.Builder(activity);
            alert.SetTitle(title);
            alert.SetMessage(message);

            // The button handlers set this before the dialog is dismissed, and the dismiss handler
            // reads it.
            bool? answered = null;

            alert.SetPositiveButton(acceptButton, (sender, e) => answered = true);
            alert.SetNegativeButton(cancelButton, (sender, e) => answered = false);

            try
            {
                var dialog = alert.Show();

                // The dialog cannot be closed by touching outside it or by pressing back, so it
                // normally ends through one of its two buttons.
                dialog.SetCanceledOnTouchOutside(false);
                dialog.SetCancelable(false);

                var negativeButton = dialog.GetButton((int)DialogButtonType.Negative);
                if (negativeButton != null)
                {
                    //Remove Unnecessary Padding From Button
                    if (negativeButton.LayoutParameters is LinearLayout.LayoutParams layoutParams)
                    {
                        // Adds a 50 px right margin to the negative button and centres its text.
                        layoutParams.SetMargins(0, 0, 50, 0);
                        negativeButton.Gravity = GravityFlags.Center;
                        negativeButton.LayoutParameters = layoutParams;
                    }
                }

                dialog.DismissEvent += (sender, e) =>
                {
                    Remove(dialog);

                    alert.Dispose();
                    dialog.Dispose();

                    // A pressed button completes the task with true or false; a dismissal without
                    // an answer cancels the task.
                    if (answered != null)
                        taskCompletionSource.SetResult(answered.Value);
                    else
                        taskCompletionSource.SetCanceled();

                    taskCompletionSource.Task.Dispose();
                };

                Add(dialog);
            }
            catch (WindowManagerBadTokenException)
            {
                // Showing fails with a bad-token error when the activity's window is no longer
                // valid; the task then completes with false.
                taskCompletionSource.SetResult(false);

                alert.Dispose();
            }

            return taskCompletionSource.Task;
        }
    }
}
