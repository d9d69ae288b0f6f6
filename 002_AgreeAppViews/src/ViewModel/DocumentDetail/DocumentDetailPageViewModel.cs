/*
 * Backs the detail screen for one document or one envelope. It loads the current user, status,
 * detail, signers, documents and attachments through the profile, document and envelope services,
 * and lays them out for the page. The public loading methods share state through DocumentInfo,
 * EnvelopeStatusDto, ListSigners, UserInfo and the private DTO fields, so the signer list has to
 * exist before the document list and the submenu state are built from it. LoadAsync, run by the
 * bottom button, branches on status, document type and the button's current label. It can
 * re-request, hand signing to another signer, check an access code, redirect to the web, or push
 * the preview or MyNumber intro page with the sign field and signer in the parameters. IsBusy
 * keeps LoadAsync and the push commands from running twice at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AgreeApp.Logics.ApiDefinitions.Documents;
using AgreeApp.Logics.ApiDefinitions.Envelopes;
using AgreeApp.Logics.ApiDefinitions.Profile;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Network.Refit;
using AgreeApp.Logics.Service.Interfaces.Common;
using AgreeApp.Logics.Service.Interfaces.Contract;
using AgreeApp.Logics.Service.Interfaces.Documents;
using AgreeApp.Logics.Service.Interfaces.Envelopes;
using AgreeApp.Logics.Service.Interfaces.FireBaseAnalytics;
using AgreeApp.Logics.Service.Interfaces.MyNumber;
using AgreeApp.Logics.Service.Interfaces.Profile;
using AgreeApp.Logics.Service.Interfaces.Workflow;
using AgreeApp.Logics.Util;
using AgreeApp.Views.Model;
using AgreeApp.Views.Model.Envelopes;
using AgreeApp.Views.ViewModel.Bases;
using AgreeApp.Views.ViewModel.MyNumber;
using AgreeApp.Views.ViewModel.PreviewDocuments;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;

namespace AgreeApp.Views.ViewModel.DocumentDetail;

public partial class DocumentDetailPageViewModel : ViewModelBase, ISubmenu
{
    /// <summary>
    /// The current user's part in the document: its sender, a signer, or both.
    /// </summary>
    private enum UserType
    {
        Requester,
        RequestInSigner,
        Signer,
    }

    private readonly INavigationService _navigationService;
    private readonly IPageDialogService _pageDialogService;
    private readonly IExtendedPageDialogService _extendedPageDialogService;
    private readonly IAnalyticsService _analyticsService;
    private readonly IDocumentService _documentService;
    private readonly IEnvelopeService _envelopeService;
    private readonly IWorkflowService _workflowService;
    private readonly IProfileService _profileService;
    private readonly IContractService _contractService;
    private readonly IMyNumberService _myNumberService;
    /// <summary>
    /// Filled by InitDocumentDetailAndStatus. For a single document, LoadAsync reads its
    /// SignatureField, VerificationUse and InvisibledSignature, and SignerChangeFromDto is derived
    /// from its Detail.
    /// </summary>
    private DocumentDetailDto _documentDetailDto;
    /// <summary>
    /// Stored by GetEnvelopeSignInfo even when the call fails. LoadAsync passes the whole DTO to
    /// the preview as KeyEnvelopeSignInfo and, for an envelope, uses only its first entry's sign
    /// field and flags.
    /// </summary>
    private EnvelopeSignInfoDto _envelopeSignInfoDto;
    /// <summary>
    /// Passed under the "MyNumber" key to the MyNumber intro page once ReadyForMyNumberRegistration
    /// has not returned false.
    /// </summary>
    private MyNumberRegistrationReadyDto _myNumberRegistrationReadyDto;
    /// <summary>
    /// Null until GetDocumentsFilteredByTypeForEnvelope runs.
    /// IsSigningDocumentsFilteredByTypeOnlyWebSupport compares it with the unfiltered sign info.
    /// </summary>
    private List<EnvelopeSignInfo> _documentsFilteredByType;
    /// <summary>
    /// Built by CreateSubmenuState, either directly or lazily by OpenSubmenuCommand. The detail and
    /// preview pushes pass it only under the conditions each branch checks, so it may still be null
    /// there.
    /// </summary>
    private SubmenuState _submenuState;
    /// <summary>
    /// PushPreviewDocumentFromPopupStartInPerson pushes whatever parameters this holds at that
    /// moment.
    /// </summary>
    private NavigationParameters _cachedParamsInperson;
    /// <summary>
    /// Set once the access code of a RealSeal document without status has passed
    /// ValidateAccessCode. After that, the next press of the bottom button opens the preview
    /// instead of asking for the code again.
    /// </summary>
    private bool _accessCodeVerified;
    private bool _selfSignContractUnlocked;

    public DocumentDetailPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService,
        IExtendedPageDialogService extendedPageDialogService, IAnalyticsService analyticsService, IDocumentService documentService,
        IEnvelopeService envelopeService, IWorkflowService workflowService, IProfileService profileService,
        IContractService contractService, IMyNumberService myNumberService)
    {
        _navigationService = navigationService;
        _pageDialogService = pageDialogService;
        _extendedPageDialogService = extendedPageDialogService;
        _analyticsService = analyticsService;
        _documentService = documentService;
        _envelopeService = envelopeService;
        _workflowService = workflowService;
        _profileService = profileService;
        _contractService = contractService;
        _myNumberService = myNumberService;
    }

    #region Properties
    private DocumentManagementModel _documentInfo;
    public DocumentManagementModel DocumentInfo { get => _documentInfo; set => SetProperty(ref _documentInfo, value); }

    private string _nameOfDocumentOrEnvelope;
    public string NameOfDocumentOrEnvelope { get => _nameOfDocumentOrEnvelope; set => SetProperty(ref _nameOfDocumentOrEnvelope, value); }

    public EnvelopeStatusDto EnvelopeStatusDto { get; private set; }

    private List<SignerInfoModel> _listSigners = new();
    public List<SignerInfoModel> ListSigners { get => _listSigners; set => SetProperty(ref _listSigners, value); }

    private List<EnvelopeDetailDocumentInfoModel> _listDocuments = new();
    public List<EnvelopeDetailDocumentInfoModel> ListDocuments { get => _listDocuments; set => SetProperty(ref _listDocuments, value); }

    private List<ApproverInfoModel> _listApprovers = new();
    public List<ApproverInfoModel> ListApprovers { get => _listApprovers; set => SetProperty(ref _listApprovers, value); }

    private List<EnvelopeSignerAttachmentInfoModel> _attachmentFileList = new();
    public List<EnvelopeSignerAttachmentInfoModel> AttachmentFileList { get => _attachmentFileList; set => SetProperty(ref _attachmentFileList, value); }

    private string _bottomButtonText;
    public string BottomButtonText { get => _bottomButtonText; set => SetProperty(ref _bottomButtonText, value); }

    private bool _isEnabledBottomButton;
    public bool IsEnabledBottomButton { get => _isEnabledBottomButton; set => SetProperty(ref _isEnabledBottomButton, value); }

    private bool _visibleAccessCode;
    public bool VisibleAccessCode { get => _visibleAccessCode; set => SetProperty(ref _visibleAccessCode, value); }

    /// <summary>
    /// Starts true, so AccessCode drives the bottom button as soon as the code field becomes
    /// visible.
    /// </summary>
    private bool _isEnabledAccessCode = true;
    public bool IsEnabledAccessCode { get => _isEnabledAccessCode; set => SetProperty(ref _isEnabledAccessCode, value); }

    private string _accessCode;
    /// <summary>
    /// While the code is asked for, the button is enabled only once something is typed.
    /// </summary>
    public string AccessCode
    {
        get => _accessCode;
        set
        {
            SetProperty(ref _accessCode, value);
            // Both flags must hold. With the field hidden or disabled, typing leaves the button
            // state to the other layout code.
            if (VisibleAccessCode && IsEnabledAccessCode)
                IsEnabledBottomButton = !string.IsNullOrEmpty(value);
        }
    }

    private bool _visibleReAssign;
    public bool VisibleReAssign { get => _visibleReAssign; set => SetProperty(ref _visibleReAssign, value); }

    private bool _isEnabledReAssign = true;
    public bool IsEnabledReAssign { get => _isEnabledReAssign; set => SetProperty(ref _isEnabledReAssign, value); }

    private bool _visibleSignerSelection;
    public bool VisibleSignerSelection { get => _visibleSignerSelection; set => SetProperty(ref _visibleSignerSelection, value); }

    public List<string> SignerSelections { get; } = new() { AppResources.DocumentDetail_SignBySelf, AppResources.DocumentDetail_ChangeSigner };

    /// <summary>
    /// -1 means no choice yet, which keeps the bottom button disabled through the setter below.
    /// </summary>
    private int _signerSelection = -1;
    /// <summary>
    /// 0 signs as oneself, 1 hands the signing to another signer (shows the re-assign inputs);
    /// the button works once one is chosen.
    /// </summary>
    public int SignerSelection
    {
        get => _signerSelection;
        set
        {
            // SetProperty returns true only when the value changes, so picking the same entry
            // again does not touch the button or the e-mail warning.
            if (SetProperty(ref _signerSelection, value))
            {
                IsEnabledBottomButton = value >= 0;
                // Choosing 1 shows the re-assign inputs only when IsSignerChange is also true. Any
                // other value, or a false IsSignerChange, hides them.
                VisibleReAssign = IsSignerChange && value == 1;
                // Switching choice clears a leftover invalid-e-mail warning from the re-assign
                // inputs.
                VisibleInvalidEmailFormat = false;
            }
        }
    }

    private bool _isSignerChange;
    public bool IsSignerChange { get => _isSignerChange; set => SetProperty(ref _isSignerChange, value); }

    /// <summary>
    /// Whether the signer may hand signing to someone else (is_signer_change of the detail or status).
    /// </summary>
    public bool? SignerChangeFromDto { get; private set; }

    private bool _visibleListSigners;
    public bool VisibleListSigners { get => _visibleListSigners; set => SetProperty(ref _visibleListSigners, value); }

    private bool _visibleDocumentList;
    public bool VisibleDocumentList { get => _visibleDocumentList; set => SetProperty(ref _visibleDocumentList, value); }

    private bool _visibleListApprovers;
    public bool VisibleListApprovers { get => _visibleListApprovers; set => SetProperty(ref _visibleListApprovers, value); }

    private bool _visibleSubmenu;
    public bool VisibleSubmenu { get => _visibleSubmenu; set => SetProperty(ref _visibleSubmenu, value); }

    /// <summary>
    /// Read by GoBackOnly and BackToRootAsync to tell the previous screen whether to reload.
    /// BackToRootAsyncWithInPerson sets it.
    /// </summary>
    public bool DocumentOrEnvelopeStatusHasBeenChanged { get; set; }

    private List<UserInfo> _certifiedUsers = new();
    public List<UserInfo> CertifiedUsers { get => _certifiedUsers; set => SetProperty(ref _certifiedUsers, value); }

    private UserInfo _selectedCertifiedUser;
    public UserInfo SelectedCertifiedUser { get => _selectedCertifiedUser; set => SetProperty(ref _selectedCertifiedUser, value); }

    /// <summary>
    /// False while re-assign is disabled or there is no certified user. A null list also gives
    /// false, because null?.Count &gt; 0 is false.
    /// </summary>
    public bool EnabledCertifiedUsersPicker => IsEnabledReAssign && CertifiedUsers?.Count > 0;

    private bool _visibleNoInHouseSigners;
    public bool VisibleNoInHouseSigners { get => _visibleNoInHouseSigners; set => SetProperty(ref _visibleNoInHouseSigners, value); }

    private string _destinationSignerName;
    public string DestinationSignerName { get => _destinationSignerName; set => SetProperty(ref _destinationSignerName, value); }

    private string _destinationSignerEmailOrSMS;
    public string DestinationSignerEmailOrSMS { get => _destinationSignerEmailOrSMS; set => SetProperty(ref _destinationSignerEmailOrSMS, value); }

    private bool _visibleInvalidEmailFormat;
    public bool VisibleInvalidEmailFormat { get => _visibleInvalidEmailFormat; set => SetProperty(ref _visibleInvalidEmailFormat, value); }

    private string _changeSignerCommentForEnvelope;
    public string ChangeSignerCommentForEnvelope { get => _changeSignerCommentForEnvelope; set => SetProperty(ref _changeSignerCommentForEnvelope, value); }

    /// <summary>
    /// The logged-in user (/sp/user/search), loaded with the detail.
    /// </summary>
    public UserInfo UserInfo { get; private set; }

    /// <summary>
    /// Both IsDocument and IsEnvelope are false while DocumentInfo is null or has another grouping
    /// type.
    /// </summary>
    public bool IsDocument => DocumentInfo?.GroupingType == DocumentGroupingType.Document;

    public bool IsEnvelope => DocumentInfo?.GroupingType == DocumentGroupingType.Envelope;
    #endregion

    #region Commands
    private DelegateCommand _goBackCommand;
    public DelegateCommand GoBackCommand => _goBackCommand ??= new DelegateCommand(async () => await GoBackOnly());

    private DelegateCommand _bottomButtonCommand;
    /// <summary>
    /// The bottom button's whole behaviour lives in the LoadAsync override below.
    /// </summary>
    public DelegateCommand BottomButtonCommand => _bottomButtonCommand ??= new DelegateCommand(async () => await LoadAsync());

    private DelegateCommand<DetailListSignersInfoModel> _selectedDocumentCommand;
    public DelegateCommand<DetailListSignersInfoModel> SelectedDocumentCommand => _selectedDocumentCommand ??= new DelegateCommand<DetailListSignersInfoModel>(async info =>
    {
        // Ignores taps while another action runs and taps that carry no item.
        if (IsBusy || info == null) return;
        IsBusy = true;
        await _navigationService.PushAsync<DetailSignersPageViewModel>(new NavigationParameters
        {
            { "DetailListSignersInfoModel", info }, { "DocumentDetail", DocumentInfo }, { "KeySubmenu", VisibleSubmenu ? _submenuState : null },
        });
        // Cleared only after the push has completed, so a second tap during the transition is
        // dropped.
        IsBusy = false;
    });

    private DelegateCommand<AttachmentFileInfoModel> _selectedAttachFileCommand;
    public DelegateCommand<AttachmentFileInfoModel> SelectedAttachFileCommand => _selectedAttachFileCommand ??= new DelegateCommand<AttachmentFileInfoModel>(async file =>
    {
        // Same busy and null guard as the document command. The envelope id is null when
        // DocumentInfo is null.
        if (IsBusy || file == null) return;
        IsBusy = true;
        await _navigationService.PushAsync<PreviewAttachmentFilePageViewModel>(new NavigationParameters
        {
            { "KeyAttachmentFile", file }, { "EnvelopeId", DocumentInfo?.EnvelopeId },
        });
        IsBusy = false;
    });

    private DelegateCommand _openSubmenuCommand;
    public DelegateCommand OpenSubmenuCommand => _openSubmenuCommand ??= new DelegateCommand(async () =>
    {
        if (IsBusy) return;
        IsBusy = true;
        // The state is built on first open and then reused, so later changes to ListSigners or
        // DocumentInfo do not reach it until CreateSubmenuState runs again.
        if (_submenuState == null) CreateSubmenuState();
        // The popup receives ListDocuments itself, not the do-nothing-filtered list that LoadAsync
        // may build.
        await _navigationService.PushAsync<EnvelopeSubmenuPopupPageViewModel>(new NavigationParameters { { "KeySubmenu", _submenuState }, { "KeyListDocuments", ListDocuments } });
        IsBusy = false;
    });
    #endregion


    public override async Task LoadAsync()
    {
        // A press that arrives while busy is dropped without effect.
        if(IsBusy) return;

        IsBusy = true;

        // sort signers dựa vào order
        var listSignerSorted = SortListSignersByOrderNo();

        GetExactDocId(listSignerSorted);

        var envelopeStatus = DocumentInfo?.GroupingType;
        var listDocuments = ListDocuments;
        // Only when both IsSigningEnvelopeFlow and CheckExistDoNothingDoc return true does the
        // list from FilterDoNothingListDocuments replace ListDocuments in the parameters.
        if (IsSigningEnvelopeFlow() && CheckExistDoNothingDoc())
        {
            listDocuments = FilterDoNothingListDocuments();
        }
        // Shared base parameters for every push below. Each branch adds its own keys before
        // pushing, such as the sign field, the signer, the verification use and KeySubmenu.
        var doc = new NavigationParameters
        {
            { "DocumentDetail", null},
            { "KeyDocumentInfo", DocumentInfo?.ShallowCopy()},
            {"KeyListDocuments", listDocuments},
            {"KeyEnvelopeSignInfo", _envelopeSignInfoDto}
        };


        // Type and status are read once, so the branches below see the values from the moment of
        // the press.
        var documentType = DocumentInfo?.Type;
        var documentStatus = DocumentInfo?.Status;

        // Checked before the Suspended/Completed preview rule and before the per-type switch. A
        // requesting document with the re-request label goes straight to the re-request flow,
        // whatever its type.
        if (documentStatus == DocumentState.Requesting &&
            BottomButtonText == AppResources.DocumentDetail_btnReRequestSignature)
        {
            _analyticsService.LogUserAction("document_detail_screen", "button_request_again");
            await ProcessReRequest();
            IsBusy = false;
            return;
        }
        // Suspended and Completed documents of any type only open the preview. The submenu state is
        // passed along only when the submenu is visible on this screen.
        if (documentStatus == DocumentState.Suspended || documentStatus == DocumentState.Completed)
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


        // A null type falls through to the final IsBusy reset without any navigation.
        if (documentType != null)
        {
            switch (documentType)
            {
                case DocumentType.Self:

                    // For Self documents the button label alone decides the action. Any label
                    // other than these two does nothing.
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


                case DocumentType.ContractSeal:

                    // With a null status the button acts as a plain view. Only CorrespondenceRequired
                    // starts any signing work.
                    if (documentStatus != null)
                    {
                        // GetValueOrDefault cannot lose information here, because the null case
                        // was excluded just above.
                        var currentStatus = documentStatus.GetValueOrDefault();

                        switch (currentStatus)
                        {
                            case DocumentState.CorrespondenceRequired:

                                // The send label means the user has filled in the re-assign
                                // inputs, so the press goes to ProcessSignerChange instead of
                                // signing.
                                if (BottomButtonText.Equals(AppResources.DocumentDetail_btnSend))
                                {
                                    _analyticsService.LogUserAction("document_detail_screen", "button_send");
                                    await ProcessSignerChange();
                                    break;
                                }
                                else
                                {
                                    // The logged event differs by grouping: a single document logs
                                    // a sign press and an envelope logs a view press. Neither
                                    // event depends on the checks that follow.
                                    if (envelopeStatus == DocumentGroupingType.Document)
                                    {
                                        _analyticsService.LogUserAction("document_detail_screen", "button_sign");
                                    }
                                    else if (envelopeStatus == DocumentGroupingType.Envelope)
                                    {
                                        _analyticsService.LogUserAction("document_detail_screen", "button_view");
                                    }
                                    // An expired document logs the press but navigates nowhere.
                                    if (DocumentInfo.IsExpired == IsExpiration.Expired) break;

                                    // The digital certificate is checked only for a single
                                    // document; envelopes go straight to the signer lookup. On
                                    // failure the alert is shown and IsBusy is reset here, because
                                    // the return skips the reset at the end.
                                    if (IsDocument && DocumentInfo.Type == DocumentType.ContractSeal && DocumentInfo.Status == DocumentState.CorrespondenceRequired)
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

                                    // Matched by UserInfo.UserId. For a single document,
                                    // GetDocumentStatus gives a signer that id only when its
                                    // e-mail equals the user's, so an e-mail mismatch leads to the
                                    // break below.
                                    var signerInfo =
                                        ListSigners?.FirstOrDefault(signer => signer.UserId == UserInfo.UserId);
                                    if (envelopeStatus == DocumentGroupingType.Document)
                                    {
                                        // ctl load tu dto
                                        if (signerInfo == null || DocumentInfo == null ||
                                            _documentDetailDto?.SignatureField == null) break;

                                        // The preview receives SignatureField.Copy of the DTO's
                                        // field, not the field object held by _documentDetailDto.
                                        doc.Add("KeyCoordinateSigner", SignatureField.Copy(_documentDetailDto?.SignatureField));
                                        doc.Add("KeySignerInfo", signerInfo);
                                        doc.Add("KeyVerificationUse", _documentDetailDto?.VerificationUse);
                                        doc.Add("InvisibleSignature", _documentDetailDto?.InvisibledSignature);
                                    }
                                    else if (envelopeStatus == DocumentGroupingType.Envelope)
                                    {
                                        // An envelope uses only the first sign info entry's field
                                        // and flags. When there are no entries the branch breaks
                                        // without navigating.
                                        var enveSignInfo = _envelopeSignInfoDto?.EnvelopeSignInfoDtos?.FirstOrDefault();
                                        
                                        if (signerInfo == null || DocumentInfo == null || enveSignInfo == null) break;
                                        doc.Add("KeyCoordinateSigner", SignatureField.Copy(enveSignInfo.SignatureField));

                                        doc.Add("KeySignerInfo", signerInfo);
                                        doc.Add("KeyVerificationUse", enveSignInfo?.IsVerificationUse);
                                        doc.Add("InvisibleSignature", enveSignInfo?.IsInvisibledSignature);
                                        // Unlike the Suspended/Completed branch, the signing path
                                        // passes the submenu state whether or not the submenu is
                                        // visible.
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

                case DocumentType.RealSeal:

                    if (documentStatus != null)
                    {
                        var currentStatus = documentStatus.GetValueOrDefault();

                        switch (currentStatus)
                        {
                            case DocumentState.CorrespondenceRequired:

                                // When the access code does not validate, nothing else happens on
                                // this press.
                                if (!ValidateAccessCode()) break;

                                // A null SignerChangeFromDto counts as not allowed, the same as
                                // false.
                                if (SignerChangeFromDto != true)
                                {
                                    await ProcessNoSignerChange();
                                    // Both paths reset IsBusy themselves, because the return skips
                                    // the reset at the end of the method.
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
                        // The user's role decides between a plain preview for a requester and the
                        // access-code gate for a signer.
                        var userType = GetUserType();

                        // documentType is always RealSeal at this point, so only the RealSeal
                        // case below can run.
                        switch (documentType)
                        {
                            case DocumentType.Self:
                            case DocumentType.ContractSeal:

                                _analyticsService.LogUserAction("document_detail_screen", "button_view");
                                await _navigationService.PushAsync<PreviewDocumentPageViewModel>(doc);
                                break;

                            case DocumentType.RealSeal:
                                if (userType == UserType.Requester)
                                {
                                    _analyticsService.LogUserAction("document_detail_screen", "button_view");
                                    await _navigationService.PushAsync<PreviewDocumentPageViewModel>(doc);
                                    break;
                                }

                                if (userType is UserType.RequestInSigner or UserType.Signer)
                                {
                                    // Example: a signer with an access code presses once.
                                    // ValidateAccessCode fails, so the code field is shown and the
                                    // other sections are hidden. A later press that validates sets
                                    // _accessCodeVerified and lays the screen out again. The press
                                    // after that takes the else branch and opens the preview.
                                    if (HasAccessCode() && !_accessCodeVerified)
                                    {
                                        if (!ValidateAccessCode())
                                        {
                                            // Only the code input stays visible, so the user can
                                            // enter a code before the next press.
                                            VisibleAccessCode = true;
                                            IsSignerChange = false;
                                            VisibleSignerSelection = VisibleReAssign = VisibleListSigners = VisibleDocumentList = false;
                                            break;
                                        }

                                        _accessCodeVerified = true;
                                        // InitLayoutDetailNull runs again after the code is
                                        // accepted.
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

                case DocumentType.Confirm:

                    // A notification with a status can be viewed only once it is Completed or
                    // Suspended. Any other status does nothing.
                    if (documentStatus != null)
                    {
                        var status = documentStatus.GetValueOrDefault();

                        switch (status)
                        {
                            case DocumentState.Completed:
                            case DocumentState.Suspended:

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

                case DocumentType.MyNumber:

                    if (documentStatus != null)
                    {
                        var status = documentStatus.GetValueOrDefault();

                        switch (status)
                        {
                            case DocumentState.CorrespondenceRequired:

                                // The press is logged before the expiry check, so an expired
                                // document still records the event.
                                _analyticsService.LogUserAction("document_detail_screen", "button_sign_with_my_number");
                                if (DocumentInfo.IsExpired == IsExpiration.Expired) break;
                                // In the signing envelope flow, an envelope that needs payment or
                                // a sign reason is handed to RedirectToSignOnWeb instead of the
                                // in-app card flow.
                                if (IsSigningEnvelopeFlow() && (IsEnvelopeRequiredPayment() || IsEnvelopeRequiredSignReason()))
                                {
                                    await RedirectToSignOnWeb();
                                    break;
                                }
                                // Every exit after ShowBusyCursor in this case calls
                                // HideBusyCursor, including each early break below.
                                ShowBusyCursor();
                                var result =
                                    await ReadyForMyNumberRegistration();
                                // The check is against false only, so any other result continues
                                // to the intro page.
                                if (result == false)
                                {
                                    HideBusyCursor();
                                    break; // Ko thể đi tiếp ekyc
                                }

                                // Same current-user match as in the ContractSeal branch, keyed on
                                // UserInfo.UserId.
                                var signerInfo =
                                    ListSigners?.FirstOrDefault(signer => signer.UserId == UserInfo.UserId);
                                // Truyen sang MyNumberIntro
                                doc.Add("MyNumber", _myNumberRegistrationReadyDto);
                                if (envelopeStatus == DocumentGroupingType.Document)
                                {
                                    // ctl load tu dto
                                    if (signerInfo == null || DocumentInfo == null ||
                                        _documentDetailDto?.SignatureField == null)
                                    {
                                        HideBusyCursor();
                                        break;
                                    }

                                    doc.Add("KeyCoordinateSigner", SignatureField.Copy(_documentDetailDto?.SignatureField));
                                    doc.Add("KeySignerInfo", signerInfo);
                                    doc.Add("KeyVerificationUse", _documentDetailDto?.VerificationUse);
                                    doc.Add("InvisibleSignature", _documentDetailDto?.InvisibledSignature);
                                }
                                else if (envelopeStatus == DocumentGroupingType.Envelope)
                                {
                                    var enveSignInfo = _envelopeSignInfoDto?.EnvelopeSignInfoDtos?.FirstOrDefault();
                                    // This early break hides the busy cursor before leaving.
                                    if (signerInfo == null || DocumentInfo == null || enveSignInfo == null)
                                    {
                                        HideBusyCursor();
                                        break;
                                    }
                                    doc.Add("KeyCoordinateSigner", SignatureField.Copy(enveSignInfo.SignatureField));
                                    doc.Add("KeySignerInfo", signerInfo);
                                    doc.Add("KeyVerificationUse", enveSignInfo?.IsVerificationUse);
                                    doc.Add("InvisibleSignature", enveSignInfo?.IsInvisibledSignature);
                                    doc.Add("KeySubmenu", _submenuState);
                                }
                                // The document and envelope paths both end here, with the same
                                // keys as the signing preview plus "MyNumber".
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
        // Every switch path that ends in break reaches this reset. Only the early returns reset
        // IsBusy themselves.
        IsBusy = false;
    }

    #region Loading
    /// <summary>
    /// Opening from the list shows the busy overlay until the page has loaded the detail.
    /// </summary>
    public override Task InitializeAsync(INavigationParameters parameters)
    {
        // Only the key's presence is checked, so a "DocumentDetail" entry holding null still shows
        // the loading overlay.
        if (parameters.ContainsKey("DocumentDetail"))
            ShowLoading();
        return base.InitializeAsync(parameters);
    }

    /// <summary>
    /// /sp/envelope/status of the opened envelope; the page checks the result.
    /// </summary>
    public async Task GetEnvelopeStatus()
    {
        // The envelope id is null when DocumentInfo is null. The result is stored without checking
        // its status.
        EnvelopeStatusDto = await _envelopeService.GetEnvelopeStatus(new EnvelopeStatusRequest { EnvelopeId = DocumentInfo?.EnvelopeId }, CancellationToken.None);
    }

    public void GetListSignerFromEnvelopeStatus()
    {
        // Each envelope signer is mapped with its sign status converted to the document enum.
        // WithSeparators then orders the list and marks the row separators.
        ListSigners = WithSeparators(EnvelopeStatusDto.EnvelopeSignerInfoListDtos.Select(s => new SignerInfoModel
        {
            OrderNo = s.OrderNo, SignerId = s.EnvelopeSignerId, UserId = s.UserId, SignToken = s.EnvelopeSignToken, Name = s.Name, OrganizeName = s.OrganizeName,
            Email = s.Email, SignedStatus = EnumHelper.ConvertEnvelopeSignStatusToDocumentSignStatus(s.SignedStatus), SignTypeForEnvelope = s.SignType,
            AccessCode = s.AccessCode, IsSignerChange = s.IsSignerChange, PaymentType = s.PaymentType, SignedDateDisplay = s.SigningDateTime,
        }));
    }

    /// <summary>
    /// Signers of a single document (/sp/document/status). That API names no user, so the
    /// current user is recognised by e-mail address.
    /// </summary>
    private async Task<bool> GetDocumentStatus()
    {
        // DocumentInfo must be set, since its DocumentInfoId is read directly.
        var dto = await _documentService.GetDocumentStatus(new DocumentStatusRequest { DocumentInfoId = DocumentInfo.DocumentInfoId }, CancellationToken.None);
        if (!dto.IsStatusOk)
        {
            // On failure the error is handled here and false makes InitDocumentDetailAndStatus
            // stop before loading the detail.
            await ProcessErrorAsync(dto);
            return false;
        }
        // A missing Result yields an empty signer list instead of an exception.
        ListSigners = WithSeparators((dto.Result?.SigningInfoDtos ?? new()).Select(s => new SignerInfoModel
        {
            OrderNo = s.OrderNo, SignerId = s.SignerId, SignToken = s.DocumentToken, Name = s.Name, OrganizeName = s.Organize, Email = s.Email,
            UserId = string.Equals(s.Email, UserInfo.Email, StringComparison.OrdinalIgnoreCase) ? UserInfo.UserId : null,
            SignedStatus = s.SignedStatus, SignedDateDisplay = s.SigningDateTime,
        }));
        return true;
    }

    private static List<SignerInfoModel> WithSeparators(IEnumerable<SignerInfoModel> signers)
    {
        // Example: signers with OrderNumber 3, 1 and 2 are ordered 1, 2, 3. The first two get a
        // separator and the last does not.
        var list = signers.OrderBy(s => s.OrderNumber).ToList();
        // The comparison is by reference against the final element. An empty list runs the lambda
        // zero times, so list[^1] is never read.
        list.ForEach(s => s.IsVisibleLineSeparator = s != list[^1]);
        return list;
    }

    /// <summary>
    /// The envelope's documents, each carrying the envelope's signers for the signers screen.
    /// </summary>
    public void GetListDocumentFromEnvelopeStatus()
    {
        // A missing Result gives an empty document list.
        var documents = EnvelopeStatusDto.Result?.EnvelopeDetailDocumentInfoList ?? new();
        // Every document shares the same ListSigners instance, so GetListSignerFromEnvelopeStatus
        // must run first. With three documents, indexes 0 and 1 get a separator and index 2 does
        // not.
        ListDocuments = documents.Select((d, i) => new EnvelopeDetailDocumentInfoModel
        {
            DocumentName = d.DocumentName, DocumentInfoId = d.DocumentInfoId, DocumentId = d.DocumentId, IsVisibleLineSeparator = i < documents.Count - 1,
            DetailListSignersInfo = new DetailListSignersInfoModel
            {
                DocumentName = d.DocumentName, DocumentInfoId = d.DocumentInfoId, ControlNumber = d.ControlNumber, DocumentStatus = DocumentInfo.Status,
                ListSignersInfo = ListSigners, GroupingType = DocumentInfo.GroupingType, EnvelopeStatus = EnvelopeStatusDto.Result?.EnvelopeStatus,
            },
        }).ToList();
    }

    public void GetDocumentInfoIdFromListDocumentForEnvelope()
    {
        // Fills the id only when it is still null. It stays null if the envelope has no documents.
        DocumentInfo.DocumentInfoId ??= ListDocuments.FirstOrDefault()?.DocumentInfoId;
    }

    /// <summary>
    /// The submenu acts for the current signer; a sender who does not sign acts through the
    /// signer who declined, or the first signer whose token it sees.
    /// </summary>
    public void CreateSubmenuState()
    {
        // The signer here is the current user with a sign still pending. When it is found, it is
        // both the actor and what enables CanReject.
        var signer = GetThisSignerFromInChargeSigners();
        // Without a pending signer, the list is ranked to prefer the current user's row, then a
        // rejected row, and the first of these with a sign token is taken. Example: [B rejected
        // with token, current user without token] picks B, because the user's row lacks a token.
        var actor = signer ?? ListSigners?.OrderByDescending(s => s.UserId == MemoryStorage.Instance.UserId)
            .ThenByDescending(s => s.SignedStatus == SignedStatus.EnvelopeSignRejected).FirstOrDefault(s => s.SignToken != null);
        _submenuState = new SubmenuState
        {
            DocumentInfo = DocumentInfo, EnvelopeId = DocumentInfo?.EnvelopeId, EnvelopeSignerId = actor?.SignerId, EnvelopeSignToken = actor?.SignToken,
            CanReject = DocumentInfo?.Status == DocumentState.CorrespondenceRequired && signer != null,
            IsRejected = SubmenuUtils.CheckEnvelopeStatusIsRejected(DocumentInfo), IsInPerson = DocumentInfo?.IsInpersonSignature,
        };
    }

    /// <summary>
    /// Sets the document type from the signer's sign type; false when neither tells it.
    /// </summary>
    public bool TryConvertEnvelopeSignTypeToDocumentType(SignType? signType, IsManaged? isManaged)
    {
        // Returns false without changing anything when DocumentInfo is null, or when there is no
        // sign type and isManaged is not Yes. A managed document with no sign type is still
        // converted.
        if (DocumentInfo == null || (signType == null && isManaged != IsManaged.Yes))
            return false;
        // A null isManaged is converted as No.
        DocumentInfo.Type = EnumHelper.ConvertEnumSignTypeToDocumentType(signType, isManaged ?? IsManaged.No);
        return true;
    }

    /// <summary>
    /// The current user's entry among the signers who have not signed yet.
    /// </summary>
    public SignerInfoModel GetThisSignerFromInChargeSigners()
    {
        // Only rows whose status is Unopened or OpenedButUnsigned count, so a user who has already
        // signed or declined gets null.
        return ListSigners?.FirstOrDefault(s => s.UserId == MemoryStorage.Instance.UserId && s.SignedStatus is SignedStatus.Unopened or SignedStatus.OpenedButUnsigned);
    }

    /// <summary>
    /// False when the user has no pending row or that row's token is null or empty.
    /// </summary>
    public bool CheckConditionToSignEnvelope() => !string.IsNullOrEmpty(GetThisSignerFromInChargeSigners()?.SignToken);

    public async Task<bool> GetEnvelopeSignInfo()
    {
        // When the user is not a pending signer, the request goes out with a null signer id and
        // token.
        var signer = GetThisSignerFromInChargeSigners();
        _envelopeSignInfoDto = await _envelopeService.GetEnvelopeSignInfo(new EnvelopeSignInfoRequest
        {
            EnvelopeId = DocumentInfo.EnvelopeId, EnvelopeSignerId = signer?.SignerId, EnvelopeSignToken = signer?.SignToken,
        }, CancellationToken.None);
        // The DTO is kept in _envelopeSignInfoDto even when the call fails; only the return value
        // tells the two cases apart.
        if (_envelopeSignInfoDto.IsStatusOk)
            return true;
        await ProcessErrorAsync(_envelopeSignInfoDto);
        return false;
    }

    /// <summary>
    /// The documents this signer signs that the app can sign in this flow: individual-number
    /// card documents only in a card flow.
    /// </summary>
    public void GetDocumentsFilteredByTypeForEnvelope()
    {
        // Documents that are not MyNumber documents are always kept. MyNumber documents are kept
        // only when the opened item itself is a MyNumber document.
        _documentsFilteredByType = _envelopeSignInfoDto?.EnvelopeSignInfoDtos
            .Where(d => d.DocumentType != DocumentType.MyNumber || DocumentInfo.Type == DocumentType.MyNumber).ToList();
    }

    public bool IsSigningDocumentsFilteredByTypeOnlyWebSupport()
    {
        // Example: in a signing flow, two sign entries that are both MyNumber documents on a
        // non-MyNumber item leave the filtered list empty, so this returns true. With no sign
        // entries it is false.
        return IsSigningEnvelopeFlow() && _envelopeSignInfoDto?.EnvelopeSignInfoDtos.Count > 0 && _documentsFilteredByType?.Count == 0;
    }

    /// <summary>
    /// Loads the current user, the document's detail (and for a single document its signers),
    /// the envelope's attachments, then lays the screen out.
    /// </summary>
    public async Task<bool> InitDocumentDetailAndStatus()
    {
        // The user must be loaded first, because GetDocumentStatus matches signers against
        // UserInfo.Email.
        UserInfo = await GetCurrentUserInfo();
        // For an envelope the && short-circuits, so GetDocumentStatus is never called. A null user
        // stops loading before any other request.
        if (UserInfo == null || (IsDocument && !await GetDocumentStatus()))
            return false;
        _documentDetailDto = await _documentService.GetDocumentDetail(new DocumentDetailRequest
        {
            DocumentInfoId = DocumentInfo.DocumentInfoId, ControlNumber = DocumentInfo.ControlNumber, Operation = OperationType.Get,
        }, CancellationToken.None);
        if (!_documentDetailDto.IsStatusOk)
        {
            await ProcessErrorAsync(_documentDetailDto);
            return false;
        }
        // After this line the value is always true or false, never null; anything but Allow gives
        // false.
        SignerChangeFromDto = _documentDetailDto.Detail?.IsSignerChange == ChangeSignerPermission.Allow;
        // Attachments are fetched only for envelopes, so a single document keeps an empty
        // AttachmentFileList.
        if (IsEnvelope)
            await GetAttachments();
        // The layout runs last, once the user, the signers, the detail and the attachments are in
        // place.
        await InitLayout();
        return true;
    }

    private async Task GetAttachments()
    {
        var dto = await _envelopeService.GetSignerAttachment(new EnvelopeSignerAttachmentRequest { EnvelopeId = DocumentInfo.EnvelopeId }, CancellationToken.None);
        // A missing Result gives an empty list. Each signer's files get a separator on every entry
        // except their last one.
        AttachmentFileList = (dto.Result?.SignerAttachmentList ?? new()).Select(a => new EnvelopeSignerAttachmentInfoModel
        {
            EnvelopeSignerId = a.EnvelopeSignerId, Name = a.Name, OrganizeName = a.OrganizeName, Email = a.Email, Phone = a.Phone,
            AttachmentFileList = a.AttachmentFileList.Select((f, i) => new AttachmentFileInfoModel
            {
                EnvelopeSignerAttachmentInfoId = f.EnvelopeSignerAttachmentInfoId, FileName = f.FileName, EnvelopeSignerIdParent = a.EnvelopeSignerId,
                VisibleSeparator = i < a.AttachmentFileList.Count - 1,
            }).ToList(),
        }).ToList();
    }

    /// <summary>
    /// Reads the document's row again from the list API, so status and expiry are current.
    /// </summary>
    public async Task<bool> EnsureLatestDocumentInfo()
    {
        // Searches for exactly one row, by envelope id for an envelope or by document id for a
        // document. When DocumentInfo is neither, both ids are null.
        var dto = await _envelopeService.SearchEnvelope(new EnvelopeSearchRequest
        {
            EnvelopeId = IsEnvelope ? DocumentInfo.EnvelopeId : null, DocumentId = IsDocument ? DocumentInfo.DocumentId : null, Page = 1, PerPage = 1,
        }, new ParallelInfo(), CancellationToken.None);
        // A failed call and an empty result both yield null and thus false, and DocumentInfo is
        // left untouched.
        var latest = dto.IsStatusOk ? dto.EnvelopeSearchInfoDtos.FirstOrDefault() : null;
        if (latest == null)
            return false;
        // Only the status, the expiry and the envelope status are copied onto the existing
        // DocumentInfo. Its other fields keep their loaded values.
        DocumentInfo.Status = latest.Status;
        DocumentInfo.IsExpired = latest.IsExpired;
        DocumentInfo.EnvelopeStatus = latest.EnvelopeStatus;
        return true;
    }

    /// <summary>
    /// A signer whose licence checks are used up can no longer sign here.
    /// </summary>
    public async Task ShowPopupDriverLicenseCheckLimitOverIfNeeded()
    {
        // The current user is found in the envelope status by MemoryStorage.Instance.UserId. A
        // missing EnvelopeStatusDto skips the popup.
        var signer = EnvelopeStatusDto?.EnvelopeSignerInfoListDtos.FirstOrDefault(s => s.UserId == MemoryStorage.Instance.UserId);
        if (DocumentInfo?.Status != DocumentState.CorrespondenceRequired || signer?.IsDriverLicenseCheckLimitOver != IsDriverLicenseCheckLimitOver.Yes)
            return;
        // The button is disabled before the alert, so it stays off after the alert is closed.
        IsEnabledBottomButton = false;
        await _extendedPageDialogService.DisplayAlertAsync(string.Empty, AppResources.DriverLicenseVerificationPopupPage_AllAttemptsFailedDescription, null, AppResources.Close);
    }

    public async Task ShowMessageDocumentUnAvailable()
    {
        await _pageDialogService.DisplayAlertAsync(string.Empty, AppResources.DocumentDetail_DocumentUnavailable, AppResources.Close);
    }
    #endregion

    #region Navigation
    /// <summary>
    /// Goes back to the list, telling it to reload when this screen changed the document.
    /// </summary>
    public Task GoBackOnly()
    {
        // The flag is sent back only when it is true; otherwise PopAsync gets no parameters.
        return _navigationService.PopAsync(DocumentOrEnvelopeStatusHasBeenChanged ? new NavigationParameters { { "DocumentOrEnvelopeStatusHasBeenChanged", true } } : null);
    }

    public Task GoBackWithParams(NavigationParameters parameters) => _navigationService.PopAsync(parameters);

    public Task BackToRootAsync()
    {
        // Unlike GoBackOnly, the flag is always sent here, whether it is true or false.
        return _navigationInternalService.GoBackToRootInvokeCurrentPageOnNavigatedToAsync(new NavigationParameters { { "DocumentOrEnvelopeStatusHasBeenChanged", DocumentOrEnvelopeStatusHasBeenChanged } });
    }

    /// <summary>
    /// No new parameters are built here; the push reuses the cached set as it stands.
    /// </summary>
    public Task PushPreviewDocumentFromPopupStartInPerson() => _navigationService.PushAsync<PreviewDocumentPageViewModel>(_cachedParamsInperson);

    public Task BackToRootAsyncWithInPerson()
    {
        // The flag is set first so that BackToRootAsync sends true.
        DocumentOrEnvelopeStatusHasBeenChanged = true;
        return BackToRootAsync();
    }
    #endregion
}
