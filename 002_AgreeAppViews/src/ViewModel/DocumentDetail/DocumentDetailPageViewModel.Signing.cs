/*
 * Runs the signing actions of the document detail screen: signing oneself, asking a pending signer
 * again, handing the signature to someone else, preparing individual-number card signing and
 * opening the web signing site. NavigateToSign works in two passes. While
 * `_selfSignContractUnlocked` is false and an access code exists, a press only unlocks the screen.
 * A later press builds the parameters for the preview page, or for the in-person start popup, from
 * `DocumentInfo`, `_documentDetailDto` and `_envelopeSignInfoDto`. During envelope signing,
 * `_documentsFilteredByType` limits the documents passed on to those this signer signs. Each
 * server call checks `IsStatusOk` and sends failures to ProcessErrorAsync.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AgreeApp.Logics.ApiDefinitions.Contract;
using AgreeApp.Logics.ApiDefinitions.Documents;
using AgreeApp.Logics.ApiDefinitions.Envelopes;
using AgreeApp.Logics.ApiDefinitions.MyNumber;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Ioc;
using AgreeApp.Logics.Infrastructure.Network.Refit;
using AgreeApp.Logics.Service.Interfaces.Common;
using AgreeApp.Logics.Service.Interfaces.YourSign;
using AgreeApp.Views.Model.Envelopes;
using AgreeApp.Views.Util;
using AgreeApp.Views.ViewModel.Bases;
using AgreeApp.Views.ViewModel.PreviewDocuments;
using AgreeApp.Views.ViewModel.Request;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.DocumentDetail;

public partial class DocumentDetailPageViewModel : ViewModelBase, ISubmenu
{
    private async Task NavigateToSign()
    {
        VisibleAccessCode = false;
        IsSignerChange = false;
        var hasAccessCode = HasAccessCode();
        // The first press with an access code only unlocks the screen and returns. Setting the
        // flag makes the next press skip this block and go on to signing.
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

            // An expired document shows the expired layout even on the unlocking pass.
            if (DocumentInfo.IsExpired == IsExpiration.Expired)
            {
                SetLayoutExpiredSelfSign();
            }

            return;
        }

        // The sign action is logged only on a pass that goes past the unlocking step.
        _analyticsService.LogUserAction("document_detail_screen", "button_sign");
        if (DocumentInfo.IsExpired == IsExpiration.Expired)
        {
            SetLayoutExpiredSelfSign();
            return;
        }

        // The grouping type picks which signer parameters the switch adds. A null or any other
        // value adds none, and navigation still goes ahead.
        DocumentGroupingType? envelopeStatus = DocumentInfo?.GroupingType;
        var detailDocs = ListDocuments;

        if (IsSigningEnvelopeFlow())
        {
            // For example, with ListDocuments A, B, C and filtered documents A, C, the preview
            // receives A and C. When no document is left out, the full list is kept.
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
                // If the signer, the document info or the signature field is missing, the method
                // returns without navigating and without any message.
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
                if (thiSsigner is null || DocumentInfo is null || envelopeSignInfoModel is null)
                    return;

                // An envelope that needs payment or a sign reason is signed on the web signing
                // site instead of in the app.
                if (IsSigningEnvelopeFlow() && (IsEnvelopeRequiredPayment() || IsEnvelopeRequiredSignReason()))
                {
                    await RedirectToSignOnWeb();
                    return;
                }

                navigationDocParams.Add(
                    "KeyCoordinateSigner",
                    SignatureField.Copy(envelopeSignInfoModel.SignatureField));
                navigationDocParams.Add("KeySignerInfo", thiSsigner);
                navigationDocParams.Add("KeyVerificationUse", envelopeSignInfoModel?.IsVerificationUse);
                navigationDocParams.Add("InvisibleSignature", envelopeSignInfoModel?.IsInvisibledSignature);
                navigationDocParams.Add("KeySubmenu", _submenuState);

                break;
            }
        }

        // Check in-person signing
        if (DocumentInfo?.IsInpersonSignature == IsInpersonSignature.Yes)
        {
            // The full parameters are kept in `_cachedParamsInperson`. The popup itself receives
            // only the signer and the document info, and only when this signer was
            // workflow-rejected and the document is suspended. Otherwise it gets empty parameters.
            _cachedParamsInperson = navigationDocParams;
            var paramInperson = new NavigationParameters();
            var docStatus = DocumentInfo?.Status;
            if (thiSsigner is { SignedStatus: SignedStatus.WorkflowRejected } && docStatus == DocumentState.Suspended)
            {
                paramInperson.Add("KeySignerInfo", thiSsigner);
                paramInperson.Add("KeyDetermineSignLaterEnvelope", DocumentInfo);
            }

            await _navigationService.PushAsync<TemplateStartInPersonSigningPopupViewModel>(paramInperson);
            return;
        }

        await _navigationService.PushAsync<PreviewDocumentPageViewModel>(navigationDocParams);
    }

    private async Task ReRequestUnlessCompleted()
    {
        ShowBusyCursor();

        // Once the refreshed document is completed, nothing is resent and only the busy cursor is
        // hidden.
        var signDoneInfo = await CheckDocHasBeenComleted();
        if (!signDoneInfo)
        {
            // The check matches any signer whose driver-license check is required and who has
            // signed or opened the envelope. A null signer list gives null, which does not block.
            var anySignedSigners = EnvelopeStatusDto?.EnvelopeSignerInfoListDtos?.Any(arg =>
                arg.IsDriverLicenseCheckUse.GetValueOrDefault() == IsDriverLicenseCheckUse.Required && (
                    arg.SignedStatus == EnvelopeSignerStatus.Signed ||
                    arg.SignedStatus == EnvelopeSignerStatus.Opened));
            if (anySignedSigners is true)
            {
                await _extendedPageDialogService.DisplayAlertAsync(string.Empty,
                    AppResources.DocumentDetail_ReRequestIncludesDriverLicenseMessage,
                    null,
                    AppResources.DriverLicenseVerificationPopupPage_ButtonBackToDocumentManagement);
                // The busy cursor is hidden before going back, because this branch returns early
                // and skips the final HideBusyCursor.
                HideBusyCursor();
                await GoBackOnly();
                return;
            }

            await ReRequestDocument();
        }

        HideBusyCursor();
    }

    private Task ProcessReRequest() => ReRequestUnlessCompleted();

    /// <summary>
    /// True when every signer has signed in the meantime, so there is nobody to ask again.
    /// </summary>
    private async Task<bool> CheckDocHasBeenComleted()
    {
        // A failed refresh short-circuits to false, so the caller still goes on to resend.
        return await EnsureLatestDocumentInfo() && DocumentInfo.Status == DocumentState.Completed;
    }

    /// <summary>
    /// Sends the request again to the signer whose turn it is (/sp/envelope/resend or
    /// /sp/document/resend).
    /// </summary>
    private async Task ReRequestDocument()
    {
        // The signers are sorted by OrderNumber, and the first one that is unopened or
        // opened-but-unsigned is chosen. If there is none, the signer fields in the request are
        // null.
        var signer = SortListSignersByOrderNo().FirstOrDefault(s => s.SignedStatus is SignedStatus.Unopened or SignedStatus.OpenedButUnsigned);
        DtoBase dto = IsEnvelope
            ? await _envelopeService.ResendEnvelope(new EnvelopeResendRequest
            {
                EnvelopeId = DocumentInfo.EnvelopeId, EnvelopeSignerId = signer?.SignerId, EnvelopeSignToken = signer?.SignToken,
            }, new ParallelInfo(), CancellationToken.None)
            : await _documentService.ResendDocument(new DocumentResendRequest
            {
                DocumentInfoId = DocumentInfo.DocumentInfoId, DocumentToken = signer?.SignToken, Name = signer?.Name, Organize = signer?.OrganizeName, Email = signer?.Email,
            }, CancellationToken.None);
        if (!dto.IsStatusOk)
        {
            await ProcessErrorAsync(dto);
            return;
        }
        // The completion is logged and the popup shown only after the server accepts the resend.
        _analyticsService.LogUserAction("document_detail_screen", "request_again_completed");
        await _navigationService.PushAsync<ReRequestCompletedPopupViewModel>();
    }

    private Task ProcessNoSignerChange() => NavigateToSign();

    /// <summary>
    /// Signing oneself goes to signing; handing over sends the new signer, an in-house user from
    /// the picker or else the typed e-mail address or phone number (/sp/envelope/signerChange or
    /// /sp/document/signerChange).
    /// </summary>
    private async Task ProcessSignerChange()
    {
        // The access code is validated before anything else. Any SignerSelection other than 1
        // means signing oneself.
        if (!ValidateAccessCode())
            return;
        if (SignerSelection != 1)
        {
            await NavigateToSign();
            return;
        }
        var user = SelectedCertifiedUser;
        // With no user picked from the list, the typed address must pass the e-mail or phone
        // check.
        if (user == null && !ValidateDestinationSignerEmailOrSMS())
            return;
        var signer = GetThisSignerFromInChargeSigners();
        var isEmail = user != null || DestinationSignerEmailOrSMS.Contains('@');
        var email = user?.Email ?? (isEmail ? DestinationSignerEmailOrSMS : null);
        var phone = isEmail ? null : DestinationSignerEmailOrSMS;
        var name = user?.Name ?? DestinationSignerName;
        ShowBusyCursor();
        DtoBase dto = IsEnvelope
            ? await _envelopeService.ChangeSigner(new EnvelopeSignerChangeRequest
            {
                EnvelopeId = DocumentInfo.EnvelopeId, SignerId = user?.UserId, Name = name, Email = email, Phone = phone,
                EnvelopeSignerId = signer?.SignerId, EnvelopeSignToken = signer?.SignToken, Comment = ChangeSignerCommentForEnvelope,
            }, CancellationToken.None)
            : await _documentService.SignerChange(new SignerChangeRequest
            {
                DocumentInfoId = DocumentInfo.DocumentInfoId, SignerId = signer?.SignerId, Name = name, Email = email, Phone = phone, IsSendMail = IsSendMailSignerChange.Send,
            }, CancellationToken.None);
        HideBusyCursor();
        if (!dto.IsStatusOk)
        {
            await ProcessErrorAsync(dto);
            return;
        }
        // The flag is raised only after the server accepts the change.
        DocumentOrEnvelopeStatusHasBeenChanged = true;
        await _navigationService.PushAsync<ChangeSignerCompletedPopupViewModel>();
    }

    /// <summary>
    /// The new signer is reached by e-mail or by SMS to a mobile number.
    /// </summary>
    public bool ValidateDestinationSignerEmailOrSMS()
    {
        // The input is valid when either the e-mail or the phone pattern matches. The flag also
        // drives the visibility of the format error.
        VisibleInvalidEmailFormat = !ValidationUtil.IsValidEmailRegex(DestinationSignerEmailOrSMS) && !ValidationUtil.IsValidPhoneRegex(DestinationSignerEmailOrSMS);
        return !VisibleInvalidEmailFormat;
    }

    /// <summary>
    /// Prepares individual-number card signing (/sp/mynumber/registrationReady) with the card
    /// library's public key.
    /// </summary>
    private async Task<bool> ReadyForMyNumberRegistration()
    {
        // The response is kept in `_myNumberRegistrationReadyDto` for later steps. If the platform
        // service resolves to null, Pk is null.
        _myNumberRegistrationReadyDto = await _myNumberService.RegistrationReady(new MyNumberRegistrationReadyRequest
        {
            DocumentInfoId = DocumentInfo.DocumentInfoId, EnvelopeSignerId = GetThisSignerFromInChargeSigners()?.SignerId,
            Pk = Ioc.Current.Resolve<IYourSignPlatformService>()?.Pk,
        }, CancellationToken.None);
        if (_myNumberRegistrationReadyDto.IsStatusOk)
            return true;
        await ProcessErrorAsync(_myNumberRegistrationReadyDto);
        return false;
    }

    /// <summary>
    /// Opens the envelope on the web signing site through a one-time login address.
    /// </summary>
    public async Task RedirectToSignOnWeb()
    {
        // The forward path is built from the envelope id. With a null DocumentInfo it becomes
        // "/contracts/".
        var dto = await _contractService.TransLoginUrlGenerate(new TransLoginUrlRequest { ForwardUrl = $"/contracts/{DocumentInfo?.EnvelopeId}" }, CancellationToken.None);
        if (!dto.IsStatusOk)
        {
            await ProcessErrorAsync(dto);
            return;
        }
        await OpenUrl(_navigationService, dto.Result?.TransLoginUrl);
    }

    /// <summary>
    /// Envelope signing means an envelope whose status is CorrespondenceRequired and whose
    /// in-charge signers include the current user.
    /// </summary>
    private bool IsSigningEnvelopeFlow() => IsEnvelope && DocumentInfo.Status == DocumentState.CorrespondenceRequired && GetThisSignerFromInChargeSigners() != null;

    /// <summary>
    /// Whether the envelope holds documents this signer does not sign.
    /// </summary>
    private bool CheckExistDoNothingDoc()
    {
        // A null filtered list yields false, so no filtering happens. Otherwise the result is true
        // as soon as one listed document has no id match in the filtered list.
        return _documentsFilteredByType != null && ListDocuments.Any(d => _documentsFilteredByType.All(f => f.DocumentInfoId != d.DocumentInfoId));
    }

    private List<EnvelopeDetailDocumentInfoModel> FilterDoNothingListDocuments()
    {
        // The result keeps the order of ListDocuments, not the order of the filtered list.
        return ListDocuments.Where(d => _documentsFilteredByType.Any(f => f.DocumentInfoId == d.DocumentInfoId)).ToList();
    }

    /// <summary>
    /// A null ListSigners yields an empty list, so callers can use FirstOrDefault safely.
    /// </summary>
    private List<SignerInfoModel> SortListSignersByOrderNo() => ListSigners?.OrderBy(s => s.OrderNumber).ToList() ?? new();

    /// <summary>
    /// While signing an envelope the preview opens on the first document this signer signs.
    /// </summary>
    private void GetExactDocId(List<SignerInfoModel> signers)
    {
        // Outside envelope signing, or with no filtered document, the ids are left unchanged.
        if (!IsSigningEnvelopeFlow() || _documentsFilteredByType?.FirstOrDefault() is not { } document)
            return;
        // The shared DocumentInfo is overwritten with the first filtered document's ids, and later
        // navigation reads them.
        DocumentInfo.DocumentInfoId = document.DocumentInfoId;
        DocumentInfo.DocumentId = document.DocumentId;
    }

    /// <summary>
    /// Payment counts as required when the current signer's PaymentType is Settled. This sends
    /// NavigateToSign to the web site.
    /// </summary>
    private bool IsEnvelopeRequiredPayment() => GetThisSignerFromInChargeSigners()?.PaymentType == IsPayment.Settled;

    private bool IsEnvelopeRequiredSignReason() => _envelopeSignInfoDto?.IsSignReason == IsSignReason.Yes;
}
