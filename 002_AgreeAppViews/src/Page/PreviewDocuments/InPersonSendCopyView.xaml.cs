namespace AgreeApp.Views.Page.PreviewDocuments;

public partial class InPersonSendCopyView : Grid
{
    public InPersonSendCopyView()
    {
        InitializeComponent();
    }

    /// <summary>A tap beside the entries, or on close, ends the typing.</summary>
    private void OnTapGestureRecognizerTapped(object sender, TappedEventArgs e) => HideKeyboard();

    private void OnClickButtonClosed(object sender, EventArgs e) => HideKeyboard();

    private void HideKeyboard()
    {
        entryEmail.Unfocus();
        entryPhone.Unfocus();
    }
}
