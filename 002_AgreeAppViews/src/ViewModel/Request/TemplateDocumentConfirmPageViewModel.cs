/*
 * Lists a template's documents before a request exists, and again from the final confirmation
 * through the edit subclass. LoadAsync uses the request's stored detail when there is one.
 * Otherwise it fetches the detail for the template passed as KeyTemplate. The numbered rows feed
 * PreviewCommand, and BottomButtonCommand either pops in edit mode or starts a new request built
 * from the same detail.
 */
using System.Collections.ObjectModel;
using AgreeApp.Logics.ApiDefinitions.Template;
using AgreeApp.Views.Model.Request;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.Request;

/// <summary>
/// 書類確認: the documents of the chosen template (/sp/template/detail), each opening its preview;
/// "use this template" starts the request.
/// </summary>
public class TemplateDocumentConfirmPageViewModel : TemplateRequestViewModelBase
{
    /// <summary>
    /// Set when opened from the template list. It drives the fetch and is the fallback title.
    /// </summary>
    private TemplateListRecord _template;
    /// <summary>
    /// The detail that both the rows and the new request come from. It is null after a failed
    /// fetch, which leaves no rows.
    /// </summary>
    private TemplateDetailResult _detail;

    public TemplateDocumentConfirmPageViewModel(INavigationService navigationService) : base(navigationService)
    {
    }

    public ObservableCollection<TemplateDocumentConfirmationModel> ListPreviewDocuments { get; } = new();

    /// <summary>
    /// The button needs at least one row, and rows only come from a loaded detail.
    /// </summary>
    public bool IsEnabledBottomButton => ListPreviewDocuments.Count > 0;

    public DelegateCommand<TemplateDocumentConfirmationModel> PreviewCommand => new(async document =>
    {
        if (document != null)
            await _navigationService.PushAsync<TemplatePreviewPageViewModel>(new NavigationParameters { { "KeyTemplateDocument", document.Response } });
    });

    public DelegateCommand BottomButtonCommand => new(async () =>
    {
        if (IsEdit)
        {
            await _navigationService.PopAsync();
            return;
        }
        // A new request model is built from the detail and handed on under
        // TemplateRequestModel.Key.
        await _navigationService.PushAsync<TemplateInputInformationPageViewModel>(
            new NavigationParameters { { TemplateRequestModel.Key, TemplateRequestModel.FromDetail(_detail) } });
    });

    public override async Task InitializeAsync(INavigationParameters parameters)
    {
        // KeyTemplate is absent when reached from the final confirmation. _template then stays
        // null, and the request's detail is used.
        _template = parameters.GetValue<TemplateListRecord>("KeyTemplate");
        await base.InitializeAsync(parameters);
    }

    public override async Task LoadAsync()
    {
        _detail = Request?.Detail;
        if (_detail == null)
        {
            // Runs only when no request detail exists. If the reply is null, _detail stays null.
            var dto = await CallAsync(token => _templateService.DetailTemplate(new TemplateDetailRequest { TemplateId = _template?.TemplateId }, token));
            _detail = dto?.Result;
        }
        Title = _detail?.TemplateName ?? _template?.TemplateName;
        ListPreviewDocuments.Clear();
        // Rows follow OrderNo but are numbered by position: orders 3, 5 and 9 show as 1, 2 and 3.
        foreach (var (document, index) in (_detail?.DocumentList ?? new()).OrderBy(d => d.OrderNo).Select((d, i) => (d, i)))
        {
            ListPreviewDocuments.Add(new TemplateDocumentConfirmationModel
            {
                DocumentOrderNo = (index + 1).ToString(), DocumentName = document.DocumentName, TemplateDocumentId = document.TemplateDocumentsId, Response = document,
            });
        }
        // The empty message is shown only when no rows were built, and cleared otherwise.
        StateListMessage = ListPreviewDocuments.Count == 0 ? AppResources.TemplateDocument_NoDocuments : null;
        RaisePropertyChanged(nameof(IsEnabledBottomButton));
    }
}
