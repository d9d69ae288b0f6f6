/*
 * Shows the whole template request read-only and sends it. Each Edit command pushes another page
 * with RequestParameters(). When that page pops, OnNavigatedTo calls Refresh, which reorders the
 * signers and raises every summary property. SendCommand registers the request at most once. After
 * that, _isSent makes each later arrival here an exit: it opens the in-person preview from the
 * reply kept in _sent and _inPersonSigner, or returns to the root and switches to the document
 * list tab.
 */
using System.Collections.ObjectModel;
using AgreeApp.Logics.ApiDefinitions.Documents;
using AgreeApp.Logics.ApiDefinitions.Envelopes;
using AgreeApp.Logics.ApiDefinitions.Template;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Ioc;
using AgreeApp.Logics.Infrastructure.Network.Refit;
using AgreeApp.Logics.Service.Interfaces.Envelopes;
using AgreeApp.Logics.Service.Interfaces.Template;
using AgreeApp.Views.Markup.Extension;
using AgreeApp.Views.Model;
using AgreeApp.Views.Model.Envelopes;
using AgreeApp.Views.Model.Request;
using AgreeApp.Views.ViewModel.DocumentManagement;
using AgreeApp.Views.ViewModel.PreviewDocuments;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.Request;

/// <summary>
/// 送付前の最終確認: everything the request will send, each part opening its screen for editing;
/// "Send" registers the envelope (/sp/envelope/templateRegist) and shows the completion popup, or
/// the in-person signing popup when a signer signs in person. "Start signing" there opens the new
/// envelope's preview for the in-person signer; otherwise, and after signing, the document list is
/// shown with the new envelope.
/// </summary>
public class TemplateConfirmationBeforeSendingPageViewModel : TemplateRequestViewModelBase
{
    /// <summary>
    /// Resolved from the container when the page is built. It is used only for the two look-ups
    /// after an in-person send.
    /// </summary>
    private readonly IEnvelopeService _envelopeService = Ioc.Current.Resolve<IEnvelopeService>();
    /// <summary>
    /// Set after a successful registration and never reset. A second Send is ignored, and later
    /// arrivals leave the flow instead of refreshing.
    /// </summary>
    private bool _isSent;
    /// <summary>
    /// The registration reply, kept for the in-person path: its first document locates the
    /// envelope, and its document list supplies the control numbers.
    /// </summary>
    private TemplateRegistDto _sent;
    /// <summary>
    /// The reply's entry for the in-person signer, matched by order number and name. It stays null
    /// when nothing matched, and PushInPersonSigningAsync then gives up.
    /// </summary>
    private SignerList _inPersonSigner;

    public TemplateConfirmationBeforeSendingPageViewModel(INavigationService navigationService) : base(navigationService)
    {
        Title = AppResources.ConfirmationBeforeSendingTitle;
    }

    public string TemplateName => Request?.Detail.TemplateName;
    public string DocumentNames => string.Join("\n", (Request?.Detail.DocumentList ?? new()).OrderBy(d => d.OrderNo).Select(d => d.DocumentName));
    public string EnvelopeName => Request?.EnvelopeName;
    /// <summary>
    /// This and the other joined lists give empty text while Request is not set.
    /// </summary>
    public string FolderNames => string.Join("\n", Request?.Folders.Select(f => f.FolderName) ?? Enumerable.Empty<string>());
    public string SenderName => Request?.SenderName;
    public string SenderDepartment => Request?.SenderDepartment;
    /// <summary>
    /// A null Request gives a null count, and comparing it with 0 yields false, so the section
    /// stays hidden.
    /// </summary>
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
    /// <summary>
    /// The insert items page has no edit subclass, so edit mode comes as the KeyIsEdit parameter,
    /// which that page checks by key only.
    /// </summary>
    public DelegateCommand EditInsertItemsCommand => new(async () => await _navigationService.PushAsync<TemplateConfirmSignaturePositionInputPageViewModel>(RequestParameters("KeyIsEdit", true)));

    public DelegateCommand<TemplateSignerModel> SwitchAndOrSignCommand => new(signer =>
    {
        // Refresh runs after the switch so the signer list is arranged and rebound from the
        // changed request.
        Request.SwitchAndOrSign(signer);
        Refresh();
    });

    public DelegateCommand SendCommand => new(async () =>
    {
        // Blocks a second tap while the call runs, and any resend after success.
        if (_isSent || IsBusy)
            return;
        IsBusy = true;
        // Busy is cleared before the result is checked. A null dto marks nothing as sent, so Send
        // can be tried again.
        var dto = await CallAsync(token => _templateService.RegistTemplate(Request.ToRegistRequest(), token));
        IsBusy = false;
        if (dto == null)
            return;
        _isSent = true;
        // Only the first in-person signer is looked for. Without one, the plain completion popup
        // is shown.
        if (Request.Signers.FirstOrDefault(s => s.IsInPerson) is { } inPerson)
        {
            // The reply names the new documents and signers, with the in-person signer's id and token.
            _sent = dto;
            // A reply entry matches only when both its OrderNo equals the signer's OrderNoLogic
            // and the names are equal. For example, local signer 2 named the same as reply entry 2
            // matches.
            _inPersonSigner = dto.Result?.SignerList?.FirstOrDefault(s => s.OrderNo == inPerson.OrderNoLogic && s.Name == inPerson.Name);
            // The in-person popup is opened by its registered name instead of the typed push.
            await _navigationService.NavigateAsync("TemplateStartInPersonSigningPopupViewModel");
        }
        else
            await _navigationService.PushAsync<TemplateCompletePopupViewModel>();
    });

    public override Task LoadAsync()
    {
        Refresh();
        return Task.CompletedTask;
    }

    /// <summary>
    /// Runs on every arrival here, including returns from the edit pages and from both popups.
    /// </summary>
    public override async void OnNavigatedTo(INavigationParameters parameters)
    {
        base.OnNavigatedTo(parameters);
        if (_isSent)
        {
            // The preview is tried only when StartInPersonPopup is true. If it returns false, the
            // code falls through to the document list, so a sent request never stays on this page.
            if (parameters.GetValue<bool>("StartInPersonPopup") && await PushInPersonSigningAsync())
                return;
            // Back to the home tabs, on to the document list, which reloads and shows the new envelope.
            await _navigationInternalService.GoBackToRootInvokeCurrentPageOnNavigatedToAsync(null);
            await NavigationShortcuts.GetCurrentPageOfMainStack().CreateNavigationService()
                .ChangeTabAsync<DocumentManagementPageViewModel>(new NavigationParameters { { "AllDocsUniversalLinkOrPushReceived", true } });
        }
        else if (Request != null)
            Refresh();
    }

    /// <summary>
    /// Opens the preview for the in-person signer with what the document detail hands it when
    /// in-person signing starts there. The envelope is found by its first document (the reply names
    /// no envelope); false when it or the signer's sign info can't be read.
    /// </summary>
    private async Task<bool> PushInPersonSigningAsync()
    {
        // Asks for one envelope on page 1, found by the reply's first document id as text. The id
        // is null when the reply lists no documents.
        var search = await CallAsync(token => _envelopeService.SearchEnvelope(new EnvelopeSearchRequest
            { DocumentId = _sent?.Result?.DocumentList?.FirstOrDefault()?.DocumentId.ToString(), Page = 1, PerPage = 1 }, new ParallelInfo(), token));
        if (_inPersonSigner == null || search?.EnvelopeSearchInfoDtos.FirstOrDefault() is not { } envelope)
            return false;
        // Converts the search record into the model the preview takes. Its EnvelopeId,
        // GroupingType, Status and in-person flag are reused below.
        var document = DocumentManagementModel.FromEnvelope(envelope);
        // Sign info is requested with the in-person signer's own id and token, as that signer
        // would open it.
        var signInfo = await CallAsync(token => _envelopeService.GetEnvelopeSignInfo(new EnvelopeSignInfoRequest
            { EnvelopeId = document.EnvelopeId, EnvelopeSignerId = _inPersonSigner.EnvelopeSignerId, EnvelopeSignToken = _inPersonSigner.EnvelopeSignToken }, token));
        // No sign info entries means nothing to sign, and the method reports false.
        if (signInfo?.EnvelopeSignInfoDtos.FirstOrDefault() is not { } first)
            return false;
        // The sign type is fixed to FaceToFace, and the order number is held as text.
        var signer = new SignerInfoModel
        {
            OrderNo = _inPersonSigner.OrderNo.ToString(), SignerId = _inPersonSigner.EnvelopeSignerId, SignToken = _inPersonSigner.EnvelopeSignToken, Name = _inPersonSigner.Name,
            OrganizeName = _inPersonSigner.OrganizeName, Email = _inPersonSigner.Email, SignTypeForEnvelope = SignType.FaceToFace,
        };
        // The documents this signer signs, the preview opening on the first.
        document.DocumentInfoId = first.DocumentInfoId;
        // One entry per sign-info document. The control number comes from the reply document whose
        // numeric DocumentId, as text, equals the sign-info DocumentId, and is null when none
        // matches.
        var documents = signInfo.EnvelopeSignInfoDtos.Select(d => new EnvelopeDetailDocumentInfoModel
        {
            DocumentName = d.DocumentName, DocumentInfoId = d.DocumentInfoId, DocumentId = d.DocumentId,
            DetailListSignersInfo = new DetailListSignersInfoModel
            {
                DocumentName = d.DocumentName, DocumentInfoId = d.DocumentInfoId, GroupingType = document.GroupingType,
                ControlNumber = _sent.Result.DocumentList.FirstOrDefault(x => x.DocumentId.ToString() == d.DocumentId)?.ControlNumber.ToString(),
            },
        }).ToList();
        // DocumentDetail is passed as null. The submenu may reject only while the envelope state
        // is CorrespondenceRequired.
        await _navigationService.PushAsync<PreviewDocumentPageViewModel>(new NavigationParameters
        {
            { "DocumentDetail", null }, { "KeyDocumentInfo", document }, { "KeyListDocuments", documents }, { "KeyEnvelopeSignInfo", signInfo },
            { "KeyCoordinateSigner", SignatureField.Copy(first.SignatureField) }, { "KeySignerInfo", signer }, { "KeyVerificationUse", first.IsVerificationUse },
            { "InvisibleSignature", first.IsInvisibledSignature },
            { "KeySubmenu", new SubmenuState { DocumentInfo = document, EnvelopeId = document.EnvelopeId, EnvelopeSignerId = signer.SignerId, EnvelopeSignToken = signer.SignToken,
                CanReject = document.Status == DocumentState.CorrespondenceRequired, IsInPerson = document.IsInpersonSignature } },
        });
        return true;
    }

    private void Refresh()
    {
        // Arranging comes before the rebuild so ListSigners shows the arranged order.
        Request.ArrangeSigners();
        // The same observable collection is cleared and refilled, so the bound list keeps its
        // instance.
        ListSigners.Clear();
        foreach (var signer in Request.Signers)
            ListSigners.Add(signer);
        // These summary properties are computed from Request and raise nothing themselves, so each
        // is raised by name here.
        foreach (var name in new[] { nameof(TemplateName), nameof(DocumentNames), nameof(EnvelopeName), nameof(FolderNames), nameof(SenderName), nameof(SenderDepartment),
                     nameof(VisibleApprovers), nameof(ApproverNames), nameof(VisibleReceivers), nameof(ReceiverNames), nameof(VisibleInsertItems), nameof(InsertItemValues) })
            RaisePropertyChanged(name);
    }
}
