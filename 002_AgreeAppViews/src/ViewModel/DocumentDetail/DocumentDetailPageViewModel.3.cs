using System.Linq;
using System.Threading.Tasks;
using AgreeApp.Logics.ApiDefinitions.Documents;
using AgreeApp.Logics.ApiDefinitions.Envelopes;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Service.Interfaces.Documents;
using AgreeApp.Logics.Service.Interfaces.Envelopes;
using AgreeApp.Logics.Service.Interfaces.Template;
using AgreeApp.Logics.Service.Interfaces.Users;
using AgreeApp.Logics.Utilities;
using AgreeApp.Resources;
using AgreeApp.Utilities.Extentions;
using AgreeApp.Views.ViewModel.AgreeVerificationPlus;
using AgreeApp.Views.ViewModel.Bases;
using AgreeApp.Views.ViewModel.CertificateSelection;
using AgreeApp.Views.ViewModel.DocumentCreate;
using AgreeApp.Views.ViewModel.DocumentManagement;
using AgreeApp.Views.ViewModel.FileDownload.Popups;
using AgreeApp.Views.ViewModel.PreviewDocuments;
using AgreeApp.Views.ViewModel.ReasonSign;
using AgreeApp.Views.ViewModel.Request;
using AgreeApp.Views.ViewModel.SharingDocument.PerSonSharing.Popups;
using AgreeApp.Views.ViewModel.Templates;
using Microsoft.Maui.Controls;
using Prism.Common;
using Prism.Navigation;
using SignaturePad;
using AgreeApp.Views.Model;
using AgreeApp.Views.Model.Common;
using AgreeApp.Views.Model.Envelopes;
using AgreeApp.Views.Model.ReasonSignContainer;
using AgreeApp.Views.ViewModel.Popups;
using AgreeApp.Views.ViewModel.SelectionList;
using AgreeApp.Utilities.Utilities;

namespace AgreeApp.Views.ViewModel.DocumentDetail;

public partial class DocumentDetailPageViewModel : ViewModelBase, ISubmenu
{
    private async Task NavigateToSign()
    {
        VisibleAccessCode = false;
        IsSignerChange = false;
        var hasAccessCode = HasAccessCode();
        // The first press on a contract with an access code only unlocks the layout and returns.
        // Setting the flag makes the next press go on to signing.
        if (!_selfSignContractUnlocked && hasAccessCode)
        {
            _selfSignContractUnlocked = true;
            IsEnabledBottomButton = true;

            if (IsDocument)
            {
                VisibleListSigners = true;
                BottomButtonText = AppResources.DocumentDetail_btnSign;
            }
            else if (IsEnvelope)
            {
                VisibleDocumentList = VisibleSubmenu = true;
                ShowListApproversIfContainsCurrentUser();
                BottomButtonText = AppResources.DocumentDetail_btnSign;
            }

            VisibleSignerSelection = VisibleReAssign = false;

            if (DocumentInfo.IsExpired == IsExpiration.Expired)
            {
                SetLayoutExpiredSelfSign();
            }

            return;
        }

        // Logged only for a real sign attempt, not for the unlock press.
        _analyticsService.LogUserAction("document_detail_screen", "button_sign");
        if (DocumentInfo.IsExpired == IsExpiration.Expired)
        {
            SetLayoutExpiredSelfSign();
            return;
        }

        DocumentGroupingType? envelopeStatus = DocumentInfo?.GroupingType;
        var detailDocs = ListDocuments;

        if (IsSigningEnvelopeFlow())
        {
            // Documents that need no action are filtered out only in the envelope signing flow.
            // Otherwise the full list is passed.
            detailDocs = !CheckExistDoNothingDoc() ? ListDocuments : FilterDoNothingListDocuments();
        }

        var navigationDocParams = new NavigationParameters
        {
            { "DocumentDetail", null },
            { "KeyDocumentInfo", DocumentInfo?.ShallowCopy() },
            { "KeyListDocuments", detailDocs },
            { "KeyEnvelopeSignInfo", _envelopeSignInfoDto }
        };

        var thiSsigner = GetThisSignerFromInChargeSigners();

        // Pass key parameter "SignatureField"
        switch (envelopeStatus)
        {
            case DocumentGroupingType.Document:
            {
                // Returns without navigating if the signer, the document or its signature field is
                // missing, so the button then does nothing.
                if (thiSsigner is null || DocumentInfo is null || _documentDetailDto?.SignatureField is null)
                    return;

                var copiedSignatureField = SignatureField.Copy(_documentDetailDto?.SignatureField!);
                navigationDocParams.Add("KeyCoordinateSigner", copiedSignatureField);
                navigationDocParams.Add("KeySignerInfo", thiSsigner);
                navigationDocParams.Add("KeyVerificationUse", _documentDetailDto?.VerificationUse);
                navigationDocParams.Add("InvisibleSignature", _documentDetailDto?.InvisibledSignature);
                break;
            }
            case DocumentGroupingType.Envelope:
            {
                var envelopeSignInfoModel =
                    _envelopeSignInfoDto?.EnvelopeSignInfoDtos?.FirstOrDefault();
                if (thiSsigner is null || DocumentInfo is null)
                    return;

                // Payment or a sign reason sends the signer to the web instead of the preview.
                // This is checked before the in-person branch, so it takes precedence.
                if (IsSigningEnvelopeFlow() && (IsEnvelopeRequiredPayment() || IsEnvelopeRequiredSignReason()))
                {
                    await RedirectToSignOnWeb();
                    return;
                }

                navigationDocParams.Add(
                    "KeyCoordinateSigner",
                    SignatureField.Copy(envelopeSignInfoModel!.SignatureField));
                navigationDocParams.Add("KeySignerInfo", thiSsigner);
                navigationDocParams.Add("KeyVerificationUse", envelopeSignInfoModel?.IsVerificationUse);
                navigationDocParams.Add("InvisibleSignature", envelopeSignInfoModel?.IsInvisibledSignature);
                navigationDocParams.Add("KeySubmenu", _submenuState);

                break;
            }
        }

        // Check in-person signing
        if (DocumentInfo?.IsInpersonSignature == IsInpersonSignature.True)
        {
            // The built parameters are kept for later, and the popup receives its own set. It gets
            // the signer and document only when both the signer and the document are cancelled;
            // otherwise it receives empty parameters.
            _cachedParamsInperson = navigationDocParams;
            var paramInperson = new NavigationParameters();
            var docStatus = DocumentInfo?.Status;
            if (thiSsigner is { SignedStatus: SignedStatus.Cancelled } && docStatus == DocumentState.Cancelled)
            {
                paramInperson.Add("KeySignerInfo", thiSsigner);
                paramInperson.Add("KeyDetermineSignLaterEnvelope", DocumentInfo);
            }

            await _navigationService.PushAsync<TemplateStartInPersonSigningPopupViewModel>(paramInperson);
            return;
        }

        await _navigationService.PushAsync<PreviewDocumentPageViewModel>(navigationDocParams);
    }

    private async Task OnConfirmFileDownloadClicked()
    {
        ShowBusyCursor();

        // Only an incomplete document is re-requested. A completed one just clears the busy
        // cursor.
        var signDoneInfo = await CheckDocHasBeenComleted();
        if (!signDoneInfo)
        {
            // A null signer list yields null here, which is not true, so the re-request goes
            // ahead.
            var anySignedSigners = EnvelopeStatusDto?.EnvelopeSignerInfoListDtos?.Any(arg =>
                arg.IsDriverLicenseCheckUse.GetValueOrDefault() == IsDriverLicenseCheckUse.True && (
                    arg.SignedStatus == EnvelopeSignerStatus.Signed ||
                    arg.SignedStatus == EnvelopeSignerStatus.ForwardAChallengeMail));
            // Re-requesting is blocked once a signer under the driver licence check has signed or
            // been forwarded a challenge mail. The user is sent back instead.
            if (anySignedSigners is true)
            {
                await _extendedPageDialogService.DisplayAlertAsync(string.Empty,
                    AppResources.DocumentDetail_ReRequestIncludesDriverLicenseMessage,
                    null,
                    AppResources.DriverLicenseVerificationPopupPage_ButtonBackToDocumentManagement);
                // Hidden before going back, because this path returns before the final hide.
                HideBusyCursor();
                await GoBackOnly();
                return;
            }

            await ReRequestDocument();
        }

        HideBusyCursor();
    }
}
