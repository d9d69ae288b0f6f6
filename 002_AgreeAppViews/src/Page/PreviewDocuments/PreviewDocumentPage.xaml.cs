using AgreeApp.Views.Model.PreviewDocuments;
using AgreeApp.Views.Page.Bases;
using AgreeApp.Views.ViewModel.PreviewDocuments;

namespace AgreeApp.Views.Page.PreviewDocuments;

/// <summary>
/// プレビュー書類画面: the PDF with its fields, the checklist and Done.
/// </summary>
public partial class PreviewDocumentPage : PageBase
{
    public PreviewDocumentPage()
    {
        InitializeComponent();
    }

    private PreviewDocumentPageViewModel ViewModel => BindingContext as PreviewDocumentPageViewModel;

    private void OnAnnotationTapped(object sender, SignatureModel signature) => ViewModel?.SelectSignatureCommand.Execute(signature);

    private void OnDateSelected(object sender, DateChangedEventArgs e)
    {
        if (e.NewDate is { } date)
            ViewModel?.DateSelected(date);
    }

    /// <summary>The device back button does what the screen's back button does (signing asks first).</summary>
    protected override bool OnBackButtonPressed()
    {
        ViewModel?.GoBackCommand.Execute();
        return true;
    }
}
