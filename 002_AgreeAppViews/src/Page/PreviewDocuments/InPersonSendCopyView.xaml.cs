using AgreeApp.Views.ViewModel.PreviewDocuments;

namespace AgreeApp.Views.Page.PreviewDocuments;

public partial class InPersonSendCopyView : Grid
{
    public InPersonSendCopyView()
    {
        InitializeComponent();
    }

    private PreviewDocumentPageViewModel ViewModel => BindingContext as PreviewDocumentPageViewModel;

    /// <summary>Hiding the view ends the typing.</summary>
    private void OnInputInPersonSendCopyViewPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(IsVisible) && !IsVisible)
            HideKeyboard();
    }

    /// <summary>A tap beside the entries, or on close, ends the typing.</summary>
    private void OnTapGestureRecognizerTapped(object sender, TappedEventArgs e) => HideKeyboard();

    private void OnClickButtonClosed(object sender, EventArgs e) => HideKeyboard();

    /// <summary>Typing in an entry again hides its format warning until the copy is closed again.</summary>
    private void EntryEmailFocused(object sender, FocusEventArgs e)
    {
        if (ViewModel != null)
            ViewModel.VisibleWarningWrongFormatInpersonEmailSendCopy = false;
    }

    private void EntryEmailUnfocused(object sender, FocusEventArgs e) => entryEmail.Text = entryEmail.Text?.Trim();

    private void EntryPhoneFocused(object sender, FocusEventArgs e)
    {
        if (ViewModel != null)
            ViewModel.VisibleWarningWrongFormatInpersonPhoneSendCopy = false;
    }

    private void EntryPhoneUnfocused(object sender, FocusEventArgs e) => entryPhone.Text = entryPhone.Text?.Trim();

    private void HideKeyboard()
    {
        entryEmail.Unfocus();
        entryPhone.Unfocus();
    }
}
