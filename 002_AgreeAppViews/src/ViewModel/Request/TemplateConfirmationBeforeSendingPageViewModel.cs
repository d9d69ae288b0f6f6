using System.Collections.ObjectModel;
using AgreeApp.Views.Markup.Extension;
using AgreeApp.Views.Model.Request;
using AgreeApp.Views.ViewModel.DocumentManagement;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.Request;

/// <summary>
/// 送付前の最終確認: everything the request will send, each part opening its screen for editing;
/// "Send" registers the envelope (/sp/envelope/templateRegist) and shows the completion popup, or
/// the in-person signing popup when a signer signs in person. Back from either popup, the document
/// list is shown with the new envelope.
/// </summary>
public class TemplateConfirmationBeforeSendingPageViewModel : TemplateRequestViewModelBase
{
    private bool _isSent;

    public TemplateConfirmationBeforeSendingPageViewModel(INavigationService navigationService) : base(navigationService)
    {
        Title = AppResources.ConfirmationBeforeSendingTitle;
    }

    public string TemplateName => Request?.Detail.TemplateName;
    public string DocumentNames => string.Join("\n", (Request?.Detail.DocumentList ?? new()).OrderBy(d => d.OrderNo).Select(d => d.DocumentName));
    public string EnvelopeName => Request?.EnvelopeName;
    public string FolderNames => string.Join("\n", Request?.Folders.Select(f => f.FolderName) ?? Enumerable.Empty<string>());
    public string SenderName => Request?.SenderName;
    public string SenderDepartment => Request?.SenderDepartment;
    public bool VisibleApprovers => Request?.Approvers.Count > 0;
    public string ApproverNames => string.Join("\n", Request?.Approvers.Select(a => $"{a.OrderNoUi}. {a.Name} {a.Email}") ?? Enumerable.Empty<string>());
    public bool VisibleReceivers => Request?.Receivers.Count > 0;
    public string ReceiverNames => string.Join("\n", Request?.Receivers.Select(r => $"{r.Name} {r.EmailOrPhone}") ?? Enumerable.Empty<string>());
    public bool VisibleInsertItems => Request?.InsertItems.Count > 0;
    public string InsertItemValues => string.Join("\n", Request?.InsertItems.Select(i => $"{i.Name}: {i.Value}") ?? Enumerable.Empty<string>());
    public ObservableCollection<TemplateSignerModel> ListSigners { get; } = new();

    public DelegateCommand EditDocumentsCommand => new(async () => await _navigationService.PushAsync<TemplateDocumentConfirmEditPageViewModel>(RequestParameters()));
    public DelegateCommand EditInputInformationCommand => new(async () => await _navigationService.PushAsync<TemplateInputInformationEditPageViewModel>(RequestParameters()));
    public DelegateCommand EditSenderCommand => new(async () => await _navigationService.PushAsync<TemplateSenderInfoEditPageViewModel>(RequestParameters()));
    public DelegateCommand EditDestinationCommand => new(async () => await _navigationService.PushAsync<SettingDestinationEditPageViewModel>(RequestParameters()));
    public DelegateCommand EditInsertItemsCommand => new(async () => await _navigationService.PushAsync<TemplateConfirmSignaturePositionInputPageViewModel>(RequestParameters("KeyIsEdit", true)));

    public DelegateCommand<TemplateSignerModel> SwitchAndOrSignCommand => new(signer =>
    {
        Request.SwitchAndOrSign(signer);
        Refresh();
    });

    public DelegateCommand SendCommand => new(async () =>
    {
        if (_isSent || IsBusy)
            return;
        IsBusy = true;
        var dto = await CallAsync(token => _templateService.RegistTemplate(Request.ToRegistRequest(), token));
        IsBusy = false;
        if (dto == null)
            return;
        _isSent = true;
        if (Request.Signers.Any(s => s.IsInPerson))
            await _navigationService.NavigateAsync("TemplateStartInPersonSigningPopupViewModel");
        else
            await _navigationService.PushAsync<TemplateCompletePopupViewModel>();
    });

    public override Task LoadAsync()
    {
        Refresh();
        return Task.CompletedTask;
    }

    public override async void OnNavigatedTo(INavigationParameters parameters)
    {
        base.OnNavigatedTo(parameters);
        if (_isSent)
        {
            // Back to the home tabs, on to the document list, which reloads and shows the new envelope.
            await _navigationInternalService.GoBackToRootInvokeCurrentPageOnNavigatedToAsync(null);
            await NavigationShortcuts.GetCurrentPageOfMainStack().CreateNavigationService()
                .ChangeTabAsync<DocumentManagementPageViewModel>(new NavigationParameters { { "AllDocsUniversalLinkOrPushReceived", true } });
        }
        else if (Request != null)
            Refresh();
    }

    private void Refresh()
    {
        Request.ArrangeSigners();
        ListSigners.Clear();
        foreach (var signer in Request.Signers)
            ListSigners.Add(signer);
        foreach (var name in new[] { nameof(TemplateName), nameof(DocumentNames), nameof(EnvelopeName), nameof(FolderNames), nameof(SenderName), nameof(SenderDepartment),
                     nameof(VisibleApprovers), nameof(ApproverNames), nameof(VisibleReceivers), nameof(ReceiverNames), nameof(VisibleInsertItems), nameof(InsertItemValues) })
            RaisePropertyChanged(name);
    }
}
