/*
 * Localizes the native date dialog. Before the dialog is built, sets the context locale and the
 * text locale from the current UI culture's language. When the dialog is shown, its buttons get
 * the element's own action texts. When a date is confirmed, the element's Date is updated and its
 * focus flag is cleared. If the confirmed day equals the current one, a change notification is
 * raised through reflection, because the assignment alone changes nothing.
 */
using System;
using System.Threading;
using Android.Content;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Compatibility.Platform.Android;
using Microsoft.Maui.Controls.Platform;
using Java.Util;
using AgreeAppMaui.Platforms.Android.Utils;
using AgreeApp.Views.Markup.Control.ExtendedElements;

namespace AgreeAppMaui.Platforms.Android.Markup.Renderer;
public class LocalizedDatePickerRenderer : DatePickerRenderer, global::Android.Content.IDialogInterfaceOnShowListener
{
    /// <summary>
    /// Holds the most recently created dialog. OnShow reads its buttons from here, not from its
    /// dialog argument.
    /// </summary>
    global::Android.App.DatePickerDialog _dialog;

    public LocalizedDatePickerRenderer(Context context) : base(context)
    {
    }

    protected override global::Android.App.DatePickerDialog CreateDatePickerDialog(int year, int month, int day)
    {
        var culture = Thread.CurrentThread.CurrentUICulture;
        // Only the language is kept, so a UI culture of fr-CA gives the locale fr.
        var newCulture = new Locale(culture.TwoLetterISOLanguageName);

        LocaleUtil.SetLocale(Context, newCulture);
        this.Control.TextLocale = newCulture;

        _dialog = base.CreateDatePickerDialog(year, month, day);
        _dialog.DateSet += DialogDateSet;

        // Registering this object as the show listener makes OnShow run once the buttons exist.
        _dialog.SetOnShowListener(this);

        return _dialog;
    }

    // At this point the dialog is already created and so the buttons.
    public void OnShow(global::Android.Content.IDialogInterface dialog)
    {
        var okButton = _dialog.GetButton((int)DialogButtonType.Positive);
        var cancelButton = _dialog.GetButton((int)DialogButtonType.Negative);

        // When Element is not a LocalizedDatePicker, both button texts are set to null.
        okButton.Text = (Element as LocalizedDatePicker)?.PositiveActionText;
        cancelButton.Text = (Element as LocalizedDatePicker)?.NegativeActionText;
    }

    // Update the DatePicker Date property when the user press the confirm button
    private void DialogDateSet(object sender, global::Android.App.DatePickerDialog.DateSetEventArgs e)
    {
        // The comparison uses only the date parts, so the same day with a different time counts as
        // equal and takes the reflection path.
        var element = (LocalizedDatePicker)Element;

        if (element.Date.Date.CompareTo(e.Date.Date) == 0)
        {
            element.Date = e.Date;
            RaiseDateSelected(element.Date);
        }
        else
        {
            element.Date = e.Date;
        }

        ((IElementController)element).SetValueFromRenderer(DatePicker.IsFocusedPropertyKey, false);
    }

    private void RaiseDateSelected(DateTime selectedDate)
    {
        // Looks up a non-public static DatePropertyChanged method on the base type of the
        // element's runtime type and calls it with the same date as both old and new value. If no
        // such method exists, nothing is raised.
        var method = Element.GetType().BaseType.GetMethod("DatePropertyChanged", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
        method?.Invoke(null, new object[] { Element, selectedDate, selectedDate });
    }
}
