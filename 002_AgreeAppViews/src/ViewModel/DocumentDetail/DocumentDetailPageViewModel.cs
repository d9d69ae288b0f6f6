using System;
using System.Linq;
using System.Threading.Tasks;
using AgreeApp.Logics.ApiDefinitions.Documents;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.StaticData;
using AgreeApp.Views.Resources;
using AgreeApp.Views.Utils;
using AgreeApp.Views.ViewModel.Bases;
using AgreeApp.Views.ViewModel.MyNumber;
using AgreeApp.Views.ViewModel.PreviewDocuments;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.DocumentDetail;

public partial class DocumentDetailPageViewModel : ViewModelBase, ISubmenu
{

    /// <summary>
    /// Dispatches the document detail screen's main button. The action depends on the document
    /// type, its status, its grouping (single document or envelope) and the button's current label.
    /// Every path that finishes normally must clear IsBusy, or later taps are ignored.
    /// </summary>
    public override async Task LoadAsync()
    {
        // Guards against re-entry. A second tap while a navigation or dialog is still pending does
        // nothing.
        if(IsBusy) return;

        IsBusy = true;

        // sort signers dựa vào order
        var listSignerSorted = SortListSignersByOrderNo();

        // Runs before the navigation parameters are built, so the preview opens on the resolved
        // document rather than whatever was selected before.
        GetExactDocId(listSignerSorted);

        var envelopeStatus = DocumentInfo?.GroupingType;
        var listDocuments = ListDocuments;
        // While signing an envelope, documents that need no action from this user are filtered
        // out. The preview then shows only the documents this signer has to act on.
        if (IsSigningEnvelopeFlow() && CheckExistDoNothingDoc())
        {
            listDocuments = FilterDoNothingListDocuments();
        }
        // This base parameter set is shared by every branch. Branches add keys to it with Add, so
        // the same key must never be added twice along one path, or Add throws.
        var doc = new NavigationParameters
        {
            { "DocumentDetail", null},
            { "KeyDocumentInfo", DocumentInfo?.ShallowCopy()},
            {"KeyListDocuments", listDocuments},
            {"KeyEnvelopeSignInfo", _envelopeSignInfoDto}
        };


        var documentType = DocumentInfo?.Type;
        var documentStatus = DocumentInfo?.Status;

        // Checked before the Rejected/Signed preview rule and before the per-type switch. A
        // completed document with the re-request label goes straight to the re-request flow,
        // whatever its type.
        if (documentStatus == DocumentState.Completed &&
            BottomButtonText == AppResources.DocumentDetail_btnReRequestSignature)
        {
            _analyticsService.LogUserAction("document_detail_screen", "button_request_again");
            await ProcessReRequest();
            IsBusy = false;
            return;
        }
        // Rejected and Signed documents of any type only open the preview. The submenu state is
        // passed along only when the submenu is visible on this screen.
        if (documentStatus == DocumentState.Rejected || documentStatus == DocumentState.Signed)
        {
            _analyticsService.LogUserAction("document_detail_screen", "button_view");
            if (VisibleSubmenu)
            {
                doc.Add("KeySubmenu", _submenuState);
            }
            await _navigationService.PushAsync<PreviewDocumentPageViewModel>(doc);
            IsBusy = false;
            return;
        }


        // When the type is null, no action is taken and the method falls through to clear IsBusy.
        if (documentType != null)
        {
            switch (documentType)
            {
                case DocumentType.SignForm:

                    // For a sign form, the label decides the action. A label other than these two
                    // does nothing.
                    if (BottomButtonText.Equals(AppResources.DocumentDetail_btnCheckTheDocument))
                    {
                        _analyticsService.LogUserAction("document_detail_screen", "button_view");
                        await _navigationService.PushAsync<PreviewDocumentPageViewModel>(doc);
                        break;
                    }

                    if (BottomButtonText.Equals(AppResources.DocumentDetail_btnReRequestSignature))
                    {
                        _analyticsService.LogUserAction("document_detail_screen", "button_request_again");
                        await ProcessReRequest();
                        break;
                    }

                    break;


                case DocumentType.Sign:

                    // With a null status the button acts as a plain view. Only Approved starts any
                    // signing work.
                    if (documentStatus != null)
                    {
                        var currentStatus = documentStatus.GetValueOrDefault();

                        switch (currentStatus)
                        {
                            case DocumentState.Approved:

                                // While assigning signers, the same button shows the send label
                                // and submits the signer change instead of signing.
                                if (BottomButtonText.Equals(AppResources.DocumentDetail_btnSend))
                                {
                                    _analyticsService.LogUserAction("document_detail_screen", "button_send");
                                    await ProcessSignerChange();
                                    break;
                                }
                                else
                                {
                                    if (envelopeStatus == DocumentGroupingType.Document)
                                    {
                                        _analyticsService.LogUserAction("document_detail_screen", "button_sign");
                                    }
                                    else if (envelopeStatus == DocumentGroupingType.Envelope)
                                    {
                                        _analyticsService.LogUserAction("document_detail_screen", "button_view");
                                    }
                                    // An expired document stops here without feedback. The
                                    // analytics event above has already been logged.
                                    if (DocumentInfo.IsExpired == IsExpiration.IsExpired) break;

                                    // Signing needs a valid digital certificate owned by the
                                    // signer. Without one, the alert is shown and the method
                                    // returns early, so IsBusy is reset here.
                                    if (IsDocument && DocumentInfo.Type == DocumentType.Sign && DocumentInfo.Status == DocumentState.Approved)
                                    {
                                        var exitOwnCertificationDigital =
                                            await CheckSignerHasValidDigitalCertification();
                                        if (!exitOwnCertificationDigital)
                                        {
                                            await _pageDialogService.DisplayAlertAsync(string.Empty,
                                                AppResources.DocumentDetail_ErrorInvalidDigitalCertificate,
                                                AppResources.Close);
                                            IsBusy = false;
                                            return;
                                        }
                                    }

                                    // The current user's entry in the signer list. When it is
                                    // null, no coordinates can be attached, so both grouping
                                    // branches bail out.
                                    var signerInfo =
                                        ListSigners?.FirstOrDefault(signer => signer.SignerId == UserInfo.UserId);
                                    // A single document takes its signature field and options from
                                    // the document detail DTO. The field is copied so that edits
                                    // made on the preview do not change the DTO.
                                    if (envelopeStatus == DocumentGroupingType.Document)
                                    {
                                        // ctl load tu dto
                                        if (signerInfo == null || DocumentInfo == null ||
                                            _documentDetailDto?.SignatureField == null) break;

                                        doc.Add("KeyCoordinateSigner", SignatureField.Copy(_documentDetailDto?.SignatureField));
                                        doc.Add("KeySignerInfo", signerInfo);
                                        doc.Add("KeyVerificationUse", _documentDetailDto?.VerificationUse);
                                        doc.Add("InvisibleSignature", _documentDetailDto?.InvisibledSignature);
                                    }
                                    else if (envelopeStatus == DocumentGroupingType.Envelope)
                                    {
                                        // An envelope takes its signature data from the first
                                        // envelope sign info entry only.
                                        var enveSignInfo = _envelopeSignInfoDto?.EnvelopeSignInfoDtos?.FirstOrDefault();
                                        
                                        if (signerInfo == null || DocumentInfo == null) break;
                                        doc.Add("KeyCoordinateSigner", SignatureField.Copy(enveSignInfo.SignatureField));

                                        doc.Add("KeySignerInfo", signerInfo);
                                        doc.Add("KeyVerificationUse", enveSignInfo?.IsVerificationUse);
                                        doc.Add("InvisibleSignature", enveSignInfo?.IsInvisibledSignature);
                                        // The submenu state is added unconditionally for
                                        // envelopes, unlike the view branches that check
                                        // VisibleSubmenu. There is no earlier Add of this key on
                                        // this path, so there is no duplicate.
                                        doc.Add("KeySubmenu", _submenuState);
                                    }

                                    await _navigationService.PushAsync<PreviewDocumentPageViewModel>(doc);
                                    break;
                                }

                            default:
                                break;
                        }

                    }
                    else
                    {
                        _analyticsService.LogUserAction("document_detail_screen", "button_view");
                        if (VisibleSubmenu)
                        {
                            doc.Add("KeySubmenu", _submenuState);
                        }
                        await _navigationService.PushAsync<PreviewDocumentPageViewModel>(doc);
                    }

                    break;

                case DocumentType.ReDocument:

                    if (documentStatus != null)
                    {
                        var currentStatus = documentStatus.GetValueOrDefault();

                        switch (currentStatus)
                        {
                            case DocumentState.Approved:

                                // An access code that fails validation leaves the user on the
                                // screen. The switch break then leads to the shared IsBusy reset.
                                if (!ValidateAccessCode()) break;

                                // A null SignerChangeFromDto counts as no signer change. Only an
                                // explicit true takes the signer-change flow.
                                if (SignerChangeFromDto != true)
                                {
                                    await ProcessNoSignerChange();
                                    IsBusy = false;
                                    return;
                                }

                                await ProcessSignerChange();
                                IsBusy = false;
                                return;

                            default:
                                break;
                        }
                    }
                    else
                    {
                        var userType = GetUserType();

                        // documentType is always ReDocument at this point, so only the ReDocument
                        // case below can run.
                        switch (documentType)
                        {
                            case DocumentType.SignForm:
                            case DocumentType.Sign:

                                _analyticsService.LogUserAction("document_detail_screen", "button_view");
                                await _navigationService.PushAsync<PreviewDocumentPageViewModel>(doc);
                                break;

                            case DocumentType.ReDocument:
                                if (userType == UserType.Requester)
                                {
                                    _analyticsService.LogUserAction("document_detail_screen", "button_view");
                                    await _navigationService.PushAsync<PreviewDocumentPageViewModel>(doc);
                                    break;
                                }

                                // On the first tap, a signer on a protected document must enter
                                // the access code. Once it has been verified, later taps open the
                                // preview.
                                if (userType is UserType.RequestInSigner or UserType.Signer)
                                {
                                    if (HasAccessCode() && !_accessCodeVerified)
                                    {
                                        if (!ValidateAccessCode())
                                        {
                                            // An invalid code shows only the access-code entry and
                                            // hides the other sections until the code is accepted.
                                            VisibleAccessCode = true;
                                            IsSignerChange = false;
                                            VisibleSignerSelection = VisibleReAssign = VisibleListSigners = VisibleDocumentList = false;
                                            break;
                                        }

                                        // Marks the code as verified so the next tap takes the
                                        // preview path. The detail layout is rebuilt now that
                                        // access is granted.
                                        _accessCodeVerified = true;
                                        InitLayoutDetailNull();
                                    }
                                    else
                                    {
                                        _analyticsService.LogUserAction("document_detail_screen", "button_view");
                                        await _navigationService.PushAsync<PreviewDocumentPageViewModel>(doc);
                                        break;
                                    }
                                }
                                break;
                        }
                    }
                    break;

                case DocumentType.Notification:

                    // A notification with a status can be viewed only once it is Signed or
                    // Rejected. Any other status does nothing.
                    if (documentStatus != null)
                    {
                        var status = documentStatus.GetValueOrDefault();

                        switch (status)
                        {
                            case DocumentState.Signed:
                            case DocumentState.Rejected:

                                _analyticsService.LogUserAction("document_detail_screen", "button_view");
                                await _navigationService.PushAsync<PreviewDocumentPageViewModel>(doc);
                                break;
                            default:
                                break;
                        }

                    }
                    else
                    {
                        _analyticsService.LogUserAction("document_detail_screen", "button_view");
                        await _navigationService.PushAsync<PreviewDocumentPageViewModel>(doc);
                    }

                    break;

                case DocumentType.EkycForum:

                    if (documentStatus != null)
                    {
                        var status = documentStatus.GetValueOrDefault();

                        switch (status)
                        {
                            case DocumentState.Approved:

                                // The event is logged before the expiry check, so an expired
                                // document still counts as a tap.
                                _analyticsService.LogUserAction("document_detail_screen", "button_sign_with_my_number");
                                if (DocumentInfo.IsExpired == IsExpiration.IsExpired) break;
                                // Envelopes that need payment or a signing reason cannot be
                                // completed in the app and are sent to the web signing page
                                // instead.
                                if (IsSigningEnvelopeFlow() && (IsEnvelopeRequiredPayment() || IsEnvelopeRequiredSignReason()))
                                {
                                    await RedirectToSignOnWeb();
                                    break;
                                }
                                // A busy cursor covers the registration readiness call. Every path
                                // that leaves after this point must hide it.
                                ShowBusyCursor();
                                var result =
                                    await ReadyForMyNumberRegistration();
                                // When readiness fails, ID-card signing cannot continue, so the
                                // cursor is hidden and the method stops.
                                if (result == false)
                                {
                                    HideBusyCursor();
                                    break; // Ko thể đi tiếp ekyc
                                }

                                var signerInfo =
                                    ListSigners?.FirstOrDefault(signer => signer.SignerId == UserInfo.UserId);
                                // Truyen sang MyNumberIntro
                                doc.Add("MyNumber", _myNumberRegistrationReadyDto);
                                if (envelopeStatus == DocumentGroupingType.Document)
                                {
                                    // ctl load tu dto
                                    if (signerInfo == null || DocumentInfo == null ||
                                        _documentDetailDto?.SignatureField == null) break;

                                    doc.Add("KeyCoordinateSigner", SignatureField.Copy(_documentDetailDto?.SignatureField));
                                    doc.Add("KeySignerInfo", signerInfo);
                                    doc.Add("KeyVerificationUse", _documentDetailDto?.VerificationUse);
                                    doc.Add("InvisibleSignature", _documentDetailDto?.InvisibledSignature);
                                }
                                else if (envelopeStatus == DocumentGroupingType.Envelope)
                                {
                                    var enveSignInfo = _envelopeSignInfoDto?.EnvelopeSignInfoDtos?.FirstOrDefault();
                                    // This early break skips HideBusyCursor, leaving the busy
                                    // cursor showing.
                                    if (signerInfo == null || DocumentInfo == null) break;
                                    doc.Add("KeyCoordinateSigner", SignatureField.Copy(enveSignInfo.SignatureField));
                                    doc.Add("KeySignerInfo", signerInfo);
                                    doc.Add("KeyVerificationUse", enveSignInfo?.IsVerificationUse);
                                    doc.Add("InvisibleSignature", enveSignInfo?.IsInvisibledSignature);
                                    doc.Add("KeySubmenu", _submenuState);
                                }
                                // The signature coordinates go to the ID-card intro screen rather
                                // than to the preview, so signing starts from the card flow.
                                await _navigationService.PushAsync<MyNumberIntroPageViewModel>(doc);

                                HideBusyCursor();
                                break;

                            default:
                                break;
                        }
                    }
                    else
                    {
                        _analyticsService.LogUserAction("document_detail_screen", "button_view");
                        await _navigationService.PushAsync<PreviewDocumentPageViewModel>(doc);
                    }

                    break;
            }

        }
        // Shared reset for every break path. Early returns above clear IsBusy themselves.
        IsBusy = false;
    }
}
