using System.Collections.ObjectModel;
using AgreeApp.Views.Model.Request;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.Request;

/// <summary>
/// 署名・捺印欄の確認: every document of the request with its signers' signature fields, each
/// signer in its own colour; "Next" goes on to the items to fill in, when the template has any.
/// </summary>
public class TemplateConfirmSignaturePositionPageViewModel : TemplateRequestViewModelBase
{
    public TemplateConfirmSignaturePositionPageViewModel(INavigationService navigationService) : base(navigationService)
    {
        Title = AppResources.ConfirmSignaturePositionTitle;
    }

    public ObservableCollection<TemplatePreviewModel> ListDocuments { get; } = new();

    public List<TemplateSignerModel> ListSigners => Request?.Signers;

    public DelegateCommand NextCommand => new(async () =>
    {
        if (Request.InsertItems.Count > 0)
            await _navigationService.PushAsync<TemplateConfirmSignaturePositionInputPageViewModel>(RequestParameters());
        else
            await _navigationService.PushAsync<TemplateConfirmationBeforeSendingPageViewModel>(RequestParameters());
    });

    public override async Task LoadAsync()
    {
        RaisePropertyChanged(nameof(ListSigners));
        ListDocuments.Clear();
        foreach (var document in (Request.Detail.DocumentList ?? new()).OrderBy(d => d.OrderNo))
        {
            var preview = new TemplatePreviewModel { DocumentName = document.DocumentName, SourceSignature = TemplatePreviewPageViewModel.CreateFields(document, Request.Signers) };
            ListDocuments.Add(preview);
            preview.FilePath = await GetDocumentFileAsync(document.TemplateDocumentsId);
            preview.IsLoading = false;
        }
    }
}
