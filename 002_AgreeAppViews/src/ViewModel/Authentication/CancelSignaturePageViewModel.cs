/*
 * Popup offering sign-later or return during signing. Sign later resets the signer's status to
 * opened on the server, by envelope or by single document. It then pops with
 * "CancelSignatureComplete" so the screen below learns of it. Return closes the popup without any
 * server call.
 */
using AgreeApp.Logics.ApiDefinitions.Documents;
using AgreeApp.Logics.ApiDefinitions.Envelopes;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Network.Base;
using AgreeApp.Logics.Service.Interfaces.Common;
using AgreeApp.Logics.Service.Interfaces.Documents;
using AgreeApp.Logics.Service.Interfaces.Envelopes;
using AgreeApp.Views.Model;
using AgreeApp.Views.Model.Envelopes;
using AgreeApp.Views.ViewModel.Bases;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.Authentication;

/// <summary>
/// 署名キャンセルポップアップ: "sign later" leaves the document opened but unsigned and returns
/// to the list; "return" goes back to signing.
/// </summary>
public class CancelSignaturePageViewModel : PopupViewModelBase
{
    private readonly INavigationService _navigationService;
    private readonly IDocumentService _documentService;
    private readonly IEnvelopeService _envelopeService;
    private DocumentManagementModel _documentInfo;
    private SignerInfoModel _signerInfo;

    public CancelSignaturePageViewModel(INavigationService navigationService, IDocumentService documentService, IEnvelopeService envelopeService)
    {
        _navigationService = navigationService;
        _documentService = documentService;
        _envelopeService = envelopeService;
    }

    public override void OnNavigatedTo(INavigationParameters parameters)
    {
        base.OnNavigatedTo(parameters);
        // The ??= keeps the values from the first arrival; a later navigation without these keys
        // does not clear them.
        _documentInfo ??= parameters.GetValue<DocumentManagementModel>("KeyDocumentInfo");
        _signerInfo ??= parameters.GetValue<SignerInfoModel>("KeySignerInfo");
    }

    private DelegateCommand _signLaterCommand;
    public DelegateCommand SignLaterCommand => _signLaterCommand ??= new DelegateCommand(async () =>
    {
        if (IsBusy) return;
        IsBusy = true;
        ShowBusyCursor();
        // Envelope documents reset the envelope signer to Opened using the signer id and sign
        // token. Anything else, including a null document, is updated by document id to
        // OpenedButUnsigned.
        DtoBase result = _documentInfo?.GroupingType == DocumentGroupingType.Envelope
            ? await _envelopeService.UpdateStatus(new EnvelopeUpdateStatusResquest { EnvelopeId = _documentInfo.EnvelopeId, EnvelopeSignerId = _signerInfo?.SignerId,
                EnvelopeSignToken = _signerInfo?.SignToken, SignStatus = EnvelopeSignerStatus.Opened }, CancellationToken.None)
            : await _documentService.UpdateStatus(new UpdateStatusResquest { DocumentInfosId = _documentInfo?.DocumentInfoId, SignOrderStatus = SignedStatus.OpenedButUnsigned }, CancellationToken.None);
        HideBusyCursor();
        // If the server is reached but returns an error status, the error is shown; if the
        // connection fails, neither branch runs and the popup stays open.
        if (result.ConnectionResult == ConnectionResult.Succeeded && !result.IsStatusOk)
            await ProcessErrorAsync(result);
        else if (result.ConnectionResult == ConnectionResult.Succeeded)
            await _navigationService.PopAsync(new NavigationParameters { { "CancelSignatureComplete", true } });
        // Cleared only after the pop or error handling finishes, so a second tap meanwhile is
        // ignored.
        IsBusy = false;
    });

    private DelegateCommand _returnCommand;
    public DelegateCommand ReturnCommand => _returnCommand ??= new DelegateCommand(async () => await CloseAsync(true));
}
