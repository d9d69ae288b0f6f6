/*
 * Drives the preview of a single document or an envelope, either to sign it or only to view it.
 * Current reads the navigation parameters, and ProgressLogicWhenGotoFromDocumentDetail sets up
 * each document's fields and checklist, then loads the PDF. Tapping a field or a checklist row
 * goes through EditFieldAsync; its results pass through UpdateSignaturesSource and
 * UpdateValidateCheckList to CheckIsValidDone, which enables Done. Done asks for a PIN for an
 * invisible signature, asks for confirmation when signing in person, or calls SendSignetRequest,
 * which builds a document or envelope sign request. Per-document state lives in
 * PreviewDocumentModels, indexed by _currentIndex together with _listDocument.
 */
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using AgreeApp.Logics.ApiDefinitions.Documents;
using AgreeApp.Logics.ApiDefinitions.Envelopes;
using AgreeApp.Logics.ApiDefinitions.Template;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Network.Base;
using AgreeApp.Logics.Infrastructure.Network.Refit;
using AgreeApp.Logics.Service.Interfaces.Common;
using AgreeApp.Logics.Service.Interfaces.Documents;
using AgreeApp.Logics.Service.Interfaces.Downloads;
using AgreeApp.Logics.Service.Interfaces.Envelopes;
using AgreeApp.Logics.Service.Interfaces.FireBaseAnalytics;
using AgreeApp.Logics.Service.Interfaces.MyNumber;
using AgreeApp.Logics.Util;
using AgreeApp.Views.Model;
using AgreeApp.Views.Model.Envelopes;
using AgreeApp.Views.Model.PreviewDocuments;
using AgreeApp.Views.ViewModel.Authentication;
using AgreeApp.Views.ViewModel.Bases;
using AgreeApp.Views.ViewModel.DocumentDetail;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.PreviewDocuments;

/// <summary>
/// プレビュー書類画面: the document's PDF with its sign and input fields, the checklist of what
/// is still to be filled in, and Done, which signs with what the screens gathered.
/// </summary>
public partial class PreviewDocumentPageViewModel : ViewModelBase, ISubmenu
{
    /// <summary>
    /// Key of the attach-image checklist row. Field rows are keyed by a hash code instead, and
    /// CheckListTappedCommand tells the two apart by this value.
    /// </summary>
    private const string AttactImageCheckListKey = nameof(AttactImageCheckListKey);

    private readonly INavigationService _navigationService;
    private readonly IDocumentService _documentService;
    private readonly IEnvelopeService _envelopeService;
    private readonly IAnalyticsService _analyticsService;
    private readonly IExtendedPageDialogService _extendedPageDialogService;
    private readonly IStorageService _storageService;
    private readonly IDownloaderService _downloaderService;
    private readonly ISharingService _sharingService;
    private readonly IEncryptionService _encryptionService;

    /// <summary>
    /// Checked only when the in-person copy panel closes; an empty address skips it.
    /// </summary>
    private readonly Regex _regexEmail = new(@"^[A-Za-z0-9.!#$%&'*+/=?^_`{|}~-]+@[A-Za-z0-9](?:[A-Za-z0-9-]*[A-Za-z0-9])?(?:\.[A-Za-z0-9](?:[A-Za-z0-9-]*[A-Za-z0-9])?)+$");
    /// <summary>
    /// A leading 0 followed by 9 or 10 digits. "0312345678" (10 digits in all) and "09012345678"
    /// (11) match; a number with hyphens or a "+" does not.
    /// </summary>
    private readonly Regex _regexPhone = new(@"^0\d{9,10}$");
    private readonly NavigationParameters _signedParameters = new();
    /// <summary>
    /// Maps a field id to the date text picked in DateSelected. FieldText reads date fields from
    /// here rather than from their Content.
    /// </summary>
    private readonly Dictionary<string, string> _dateFieldValues = new();

    /// <summary>
    /// DocumentGetAll, GetDocumentAdditionalField and SendSignetRequest each cancel their own
    /// earlier call before creating a new source, so only the newest call of each kind keeps a live
    /// token.
    /// </summary>
    private CancellationTokenSource _getAllCts, _getAllTsCts, _additionalFieldCts, _signetCts;
    /// <summary>
    /// The field being edited. DateSelected writes to it after the picker closes, so it must be set
    /// before the picker is shown.
    /// </summary>
    private SignatureModel _signatureWorking;
    /// <summary>
    /// The imprint for sign boxes without an id. CheckIsValidDone copies it onto those boxes once
    /// it has an image.
    /// </summary>
    private SignImageModel _mainSignatureInfo = new();
    private SignerInfoModel _signInfo;
    /// <summary>
    /// Background of this signer's fields; null leaves them transparent.
    /// </summary>
    private Color _signColorByOrderNo;
    private EnvelopeSignInfoDto _envelopeSignInfoDto;
    private List<EnvelopeDetailDocumentInfoModel> _listDocument = new();
    private MyNumberRegistrationReadyDto _myNumberRegistrationReadyDto;
    private SubmenuState _submenuState;
    /// <summary>
    /// "KeyCertificateConclusion" means a signer report is shown. Download then shares the saved
    /// file, and paging loads signer reports instead of documents.
    /// </summary>
    private string _navigatedToKey;
    /// <summary>
    /// Indexes both _listDocument and PreviewDocumentModels. ChangeDocumentCommand keeps it within
    /// _listDocument.
    /// </summary>
    private int _currentIndex;
    private bool _isNotStoreDocument;
    private List<FolderRecord> _storageFolders;

    public PreviewDocumentPageViewModel(INavigationService navigationService, IDocumentService documentService, IEnvelopeService envelopeService,
        IAnalyticsService analyticsService, IExtendedPageDialogService extendedPageDialogService, IStorageService storageService,
        IDownloaderService downloaderService, ISharingService sharingService, IEncryptionService encryptionService)
    {
        _navigationService = navigationService;
        _documentService = documentService;
        _envelopeService = envelopeService;
        _analyticsService = analyticsService;
        _extendedPageDialogService = extendedPageDialogService;
        _storageService = storageService;
        _downloaderService = downloaderService;
        _sharingService = sharingService;
        _encryptionService = encryptionService;
        ButtonDoneText = AppResources.Done;
    }

    #region Properties
    private DocumentManagementModel _documentModel;
    public DocumentManagementModel DocumentModel
    {
        get => _documentModel;
        set
        {
            SetProperty(ref _documentModel, value);
            // Renaming here keeps the title in step each time the document model is replaced.
            SetCurrentDocumentSigner();
        }
    }

    /// <summary>
    /// Any grouping other than Envelope counts as a document, including a null DocumentModel.
    /// </summary>
    public bool IsEnvelope => DocumentModel?.GroupingType == DocumentGroupingType.Envelope;
    public bool IsDocument => !IsEnvelope;

    /// <summary>
    /// Starts with one empty model so the bound properties have something to read before anything
    /// loads.
    /// </summary>
    private List<PreviewDocumentModel> _previewDocumentModels = new() { new() };
    public List<PreviewDocumentModel> PreviewDocumentModels { get => _previewDocumentModels; set => SetProperty(ref _previewDocumentModels, value); }

    /// <summary>The document shown (a preview without a document list still has one).</summary>
    private PreviewDocumentModel CurrentPreview
    {
        get
        {
            // An empty list gets a fresh model instead of failing, and the index is clamped. For
            // example, _currentIndex 3 with two models reads index 1.
            if (PreviewDocumentModels.Count == 0)
                PreviewDocumentModels.Add(new());
            return PreviewDocumentModels[Math.Min(_currentIndex, PreviewDocumentModels.Count - 1)];
        }
    }

    /// <summary>The fields on the PDF of the document shown.</summary>
    public List<SignatureModel> SourceSignatures
    {
        get => CurrentPreview.SourceSignatures;
        // Replaces the list on the current model only, then notifies. The check-box toggle passes
        // a new list so the bound view sees the change.
        set { CurrentPreview.SourceSignatures = value; RaisePropertyChanged(); }
    }

    /// <summary>The checklist of the document shown.</summary>
    public ObservableCollection<CheckListModel> CheckLists
    {
        get => CurrentPreview.CheckLists;
        set { CurrentPreview.CheckLists = value; RaisePropertyChanged(); }
    }

    public VerificationUseType VerificationUseType
    {
        get => CurrentPreview.VerificationUseType;
        // VisibleAttachImage depends on every model's VerificationUseType, so it is raised as
        // well.
        set { CurrentPreview.VerificationUseType = value; RaisePropertyChanged(); RaisePropertyChanged(nameof(VisibleAttachImage)); }
    }

    /// <summary>One row per envelope document: whether its checklist is done.</summary>
    public ObservableCollection<CheckListModel> CheckListsAll { get; } = new();

    private string _documentName;
    public string DocumentName { get => _documentName; set => SetProperty(ref _documentName, value); }

    private string _filePath;
    public string FilePath { get => _filePath; set => SetProperty(ref _filePath, value); }

    private string _buttonDoneText;
    public string ButtonDoneText { get => _buttonDoneText; set => SetProperty(ref _buttonDoneText, value); }

    private bool _isEnabledDone;
    public bool IsEnabledDone { get => _isEnabledDone; set => SetProperty(ref _isEnabledDone, value); }

    private bool _hideBottomButton;
    public bool HideBottomButton { get => _hideBottomButton; set => SetProperty(ref _hideBottomButton, value); }

    private bool _visibleDownload;
    public bool VisibleDownload { get => _visibleDownload; set => SetProperty(ref _visibleDownload, value); }

    private bool _visibleFullScreen = true;
    public bool VisibleFullScreen { get => _visibleFullScreen; set => SetProperty(ref _visibleFullScreen, value); }

    private bool _visibleSubmenu;
    public bool VisibleSubmenu { get => _visibleSubmenu; set => SetProperty(ref _visibleSubmenu, value); }

    private IsInvisibledSignature _isInvisibledSignature;
    public IsInvisibledSignature IsInvisibledSignature { get => _isInvisibledSignature; set => SetProperty(ref _isInvisibledSignature, value); }

    private bool _validatedPinCode;
    public bool ValidatedPinCode { get => _validatedPinCode; set => SetProperty(ref _validatedPinCode, value); }

    private List<AttachedImageModel> _imagesAttached = new();
    public List<AttachedImageModel> ImagesAttached { get => _imagesAttached; set => SetProperty(ref _imagesAttached, value); }

    /// <summary>
    /// Shown while signing when any document, not just the current one, requests verification
    /// images.
    /// </summary>
    public bool VisibleAttachImage => !HideBottomButton && PreviewDocumentModels.Any(x => x.VerificationUseType == VerificationUseType.Requested);

    private List<AttachedFileModel> _attachedFileModels = new();
    public List<AttachedFileModel> AttachedFileModels { get => _attachedFileModels; set => SetProperty(ref _attachedFileModels, value); }

    /// <summary>
    /// Entries with IsAdd don't count, here or in the sign request. A list holding only such an
    /// entry is not done.
    /// </summary>
    public bool IsDoneAttachFile => AttachedFileModels?.Any(x => !x.IsAdd) == true;

    private bool _visibleAttachFile;
    public bool VisibleAttachFile { get => _visibleAttachFile; set => SetProperty(ref _visibleAttachFile, value); }

    private bool _attachFileRequired;
    public bool AttachFileRequired { get => _attachFileRequired; set => SetProperty(ref _attachFileRequired, value); }

    /// <summary>The envelope asks this signer for a driver's licence check.</summary>
    public bool VisibleChecklistDriverLicense => IsEnvelope && _envelopeSignInfoDto?.EnvelopeSignInfoDtos.Any(x => x.IsDriverLicenseCheckUse == IsDriverLicenseCheckUse.Required) == true;

    private bool _visibleAttachDriverLicense;
    public bool VisibleAttachDriverLicense { get => _visibleAttachDriverLicense; set => SetProperty(ref _visibleAttachDriverLicense, value); }

    private bool _visibleSeparatorDriverLicense;
    public bool VisibleSeparatorDriverLicense { get => _visibleSeparatorDriverLicense; set => SetProperty(ref _visibleSeparatorDriverLicense, value); }

    /// <summary>
    /// The licence row counts as done once the attach prompt is hidden.
    /// </summary>
    public bool CompletedChecklistDriverLicense => !VisibleAttachDriverLicense;

    public bool VisibleIncompleteChecklistDriverLicenseLabel => VisibleChecklistDriverLicense && !CompletedChecklistDriverLicense;

    /// <summary>
    /// In-person signing applies only while signing; a view-only preview (HideBottomButton) never
    /// counts as in person.
    /// </summary>
    public bool IsSigningInpersonSignature => DocumentModel?.IsInpersonSignature == IsInpersonSignature.Yes && !HideBottomButton;

    public bool UseSpacingTopAndListDocument => IsEnvelope && PreviewDocumentModels.Count > 1;

    private bool _isVisibleInPersonSendCopy;
    public bool IsVisibleInPersonSendCopy { get => _isVisibleInPersonSendCopy; set => SetProperty(ref _isVisibleInPersonSendCopy, value); }

    private bool _isShowInPersonSendCopy;
    public bool IsShowInPersonSendCopy { get => _isShowInPersonSendCopy; set => SetProperty(ref _isShowInPersonSendCopy, value); }

    /// <summary>
    /// Done when the copy panel isn't offered, or when ValidateInPersonSendCopyEmailAndSms accepts
    /// the entries.
    /// </summary>
    public bool CompletedChecklistInPersonSendCopy => !IsVisibleInPersonSendCopy || ValidateInPersonSendCopyEmailAndSms();

    private string _emailSendCopy;
    public string EmailSendCopy { get => _emailSendCopy; set => SetProperty(ref _emailSendCopy, value); }

    private string _smsSendCopy;
    public string SMSSendCopy { get => _smsSendCopy; set => SetProperty(ref _smsSendCopy, value); }

    private bool _visibleSMSSendCopy;
    public bool VisibleSMSSendCopy { get => _visibleSMSSendCopy; set => SetProperty(ref _visibleSMSSendCopy, value); }

    private bool _visibleWarningWrongFormatInpersonEmailSendCopy;
    public bool VisibleWarningWrongFormatInpersonEmailSendCopy { get => _visibleWarningWrongFormatInpersonEmailSendCopy; set => SetProperty(ref _visibleWarningWrongFormatInpersonEmailSendCopy, value); }

    private bool _visibleWarningWrongFormatInpersonPhoneSendCopy;
    public bool VisibleWarningWrongFormatInpersonPhoneSendCopy { get => _visibleWarningWrongFormatInpersonPhoneSendCopy; set => SetProperty(ref _visibleWarningWrongFormatInpersonPhoneSendCopy, value); }
    #endregion

    #region Commands
    private DelegateCommand _goBackCommand;
    /// <summary>
    /// The way out depends on the mode. A view-only preview just pops. In-person signing goes
    /// through the suspend popup. A signer is sent to the cancel-signature page with the document
    /// and signer info.
    /// </summary>
    public DelegateCommand GoBackCommand => _goBackCommand ??= new DelegateCommand(async () =>
    {
        if (IsBusy) return;
        IsBusy = true;
        if (HideBottomButton)
            await _navigationService.PopAsync();
        else if (IsSigningInpersonSignature)
            await _navigationService.PushAsync<InPersonSuspendSigningPopupPageViewModel>();
        else
            await _navigationService.PushAsync<CancelSignaturePageViewModel>(new NavigationParameters { { "KeyDocumentInfo", DocumentModel }, { "KeySignerInfo", _signInfo } });
        IsBusy = false;
    });

    private DelegateCommand _doneCommand;
    public DelegateCommand DoneCommand => _doneCommand ??= new DelegateCommand(async () =>
    {
        // IsEnabledDone is checked here because the command is built without a CanExecute.
        if (IsBusy || !IsEnabledDone) return;
        IsBusy = true;
        // The PIN check comes first, so an invisible signature without a validated PIN never
        // reaches the in-person confirmation or the sign request from here.
        if (IsInvisibledSignature == IsInvisibledSignature.InvisibleSignature && !ValidatedPinCode)
            await _navigationService.PushAsync<PinCodeInvisibleSignaturePageViewModel>();
        else if (IsSigningInpersonSignature)
            await _navigationService.PushAsync<InPersonConfirmSigningPopupViewModel>();
        else
            await SendSignetRequest();
        IsBusy = false;
    });

    private DelegateCommand _downloadCommand;
    public DelegateCommand DownloadCommand => _downloadCommand ??= new DelegateCommand(async () =>
    {
        ShowBusyCursor();
        // A signer report is already saved at FilePath, so it is shared as it is; otherwise the
        // signed document is downloaded.
        if (_navigatedToKey == "KeyCertificateConclusion")
            await _sharingService.ShareFileAsync(FilePath, DocumentName);
        else
            await DownloadTsDocument(GetCurrentDocumentInfoId(), null, OperationDocumentAllType.GetSignedDocument);
        HideBusyCursor();
    });

    /// <summary>A field of the PDF (or its checklist row) was tapped.</summary>
    private DelegateCommand<SignatureModel> _selectSignatureCommand;
    /// <summary>
    /// Fields tapped on the PDF and rows tapped in the checklist both end in EditFieldAsync.
    /// </summary>
    public DelegateCommand<SignatureModel> SelectSignatureCommand => _selectSignatureCommand ??= new DelegateCommand<SignatureModel>(async field => await EditFieldAsync(field));

    private DelegateCommand<CheckListModel> _checkListTappedCommand;
    public DelegateCommand<CheckListModel> CheckListTappedCommand => _checkListTappedCommand ??= new DelegateCommand<CheckListModel>(async item =>
    {
        // The attach-image row has its own key. Any other key is matched against the hash codes of
        // the current document's fields. An unmatched key gives null, which EditFieldAsync
        // ignores.
        if (item?.HasCodeKey == AttactImageCheckListKey)
            AttachImageCommand.Execute();
        else
            await EditFieldAsync(SourceSignatures.FirstOrDefault(x => x.GetHashCode().ToString() == item?.HasCodeKey));
    });

    private DelegateCommand _attachImageCommand;
    public DelegateCommand AttachImageCommand => _attachImageCommand ??= new DelegateCommand(async () =>
        await _navigationService.PushAsync<AttachMultipleImagePageViewModel>(new NavigationParameters { { "KeyAttachImage", ImagesAttached } }));

    private DelegateCommand _attachFileCommand;
    public DelegateCommand AttachFileCommand => _attachFileCommand ??= new DelegateCommand(async () =>
        await _navigationService.PushAsync<AttachMultiFilePageViewModel>(new NavigationParameters { { "KeyListAttachMultiFile", AttachedFileModels }, { "KeyEnvelopeSignInfo", _envelopeSignInfoDto } }));

    public bool VisibleDocumentStorage => _envelopeSignInfoDto?.IsDocumentStorage == IsDocumentStorage.Yes;

    private DelegateCommand _documentStorageCommand;
    public DelegateCommand DocumentStorageCommand => _documentStorageCommand ??= new DelegateCommand(async () =>
        await _navigationService.PushAsync<DocumentStorageLocationPageViewModel>(new NavigationParameters
            { { "KeyEnvelopeSignInfo", _envelopeSignInfoDto }, { "KeyIsNotStoreDocument", _isNotStoreDocument }, { "KeyStorageFolders", _storageFolders } }));

    private DelegateCommand _driverLicenseCommand;
    public DelegateCommand DriverLicenseCommand => _driverLicenseCommand ??= new DelegateCommand(async () =>
        await _navigationService.PushAsync<DriverLicenseVerificationPageViewModel>(new NavigationParameters { { "KeyDocumentInfo", DocumentModel }, { "KeySignerInfo", _signInfo } }));

    private DelegateCommand _openSubmenuCommand;
    public DelegateCommand OpenSubmenuCommand => _openSubmenuCommand ??= new DelegateCommand(async () =>
        await _navigationService.NavigateAsync("EnvelopeSubmenuPopupPageViewModel", new NavigationParameters { { "KeySubmenu", _submenuState } }));

    private DelegateCommand _openInPersonSendCopyCommand;
    public DelegateCommand OpenInPersonSendCopyCommand => _openInPersonSendCopyCommand ??= new DelegateCommand(() => IsShowInPersonSendCopy = true);

    private DelegateCommand _closeInPersonSendCopyCommand;
    public DelegateCommand CloseInPersonSendCopyCommand => _closeInPersonSendCopyCommand ??= new DelegateCommand(() =>
    {
        // An empty entry passes; only a non-empty entry that fails its pattern raises a warning.
        // Either warning keeps the panel open.
        VisibleWarningWrongFormatInpersonEmailSendCopy = !string.IsNullOrEmpty(EmailSendCopy) && !_regexEmail.IsMatch(EmailSendCopy);
        VisibleWarningWrongFormatInpersonPhoneSendCopy = !string.IsNullOrEmpty(SMSSendCopy) && !_regexPhone.IsMatch(SMSSendCopy);
        if (VisibleWarningWrongFormatInpersonEmailSendCopy || VisibleWarningWrongFormatInpersonPhoneSendCopy)
            return;
        IsShowInPersonSendCopy = false;
        // The checklist state and Done are recomputed only after both entries are accepted.
        RaisePropertyChanged(nameof(CompletedChecklistInPersonSendCopy));
        CheckIsValidDone();
    });

    private DelegateCommand<string> _changeDocumentCommand;
    /// <summary>Shows the previous ("-1") or next ("1") document of the envelope (in a signer report, its signer report).</summary>
    public DelegateCommand<string> ChangeDocumentCommand => _changeDocumentCommand ??= new DelegateCommand<string>(async step =>
    {
        // step is "-1" or "1". For example, at index 0 of three documents "-1" gives -1 and is
        // ignored, while "1" moves to index 1. A step that isn't a number makes int.Parse throw.
        var index = _currentIndex + int.Parse(step);
        if (index < 0 || index >= _listDocument.Count) return;
        _currentIndex = index;
        SetCurrentDocumentSigner();
        // Raised by hand because these properties read through CurrentPreview, which changed with
        // the index.
        RaisePropertyChanged(nameof(SourceSignatures));
        RaisePropertyChanged(nameof(CheckLists));
        RaisePropertyChanged(nameof(VerificationUseType));
        ShowBusyCursor();
        // A signer report is fetched by the control number of the newly shown document; otherwise
        // that document's PDF is loaded.
        if (_navigatedToKey == "KeyCertificateConclusion")
            await GetSignerReport(GetCurrentDocumentDataForEnvelope().DetailListSignersInfo.ControlNumber);
        else
            await DocumentGetAll(GetCurrentDocumentInfoId());
        HideBusyCursor();
    });
    #endregion

    #region Navigation
    /// <summary>Takes what every way here passes: the document, its envelope documents and sign info.</summary>
    private void Current(INavigationParameters parameters)
    {
        // Each value is taken only when present, so a call without a key keeps the earlier value.
        if (parameters.TryGetValue("KeyDocumentInfo", out DocumentManagementModel documentInfo))
            DocumentModel = documentInfo;
        // An empty or null list is ignored, and the previous one stays.
        if (parameters.TryGetValue("KeyListDocuments", out List<EnvelopeDetailDocumentInfoModel> listDocument) && listDocument?.Count > 0)
            _listDocument = listDocument;
        if (parameters.TryGetValue("KeyEnvelopeSignInfo", out EnvelopeSignInfoDto envelopeSignInfo))
            _envelopeSignInfoDto = envelopeSignInfo;
        // The not-store flag is read only together with the folders.
        if (parameters.TryGetValue("KeyStorageFolders", out List<FolderRecord> storageFolders))
            (_storageFolders, _isNotStoreDocument) = (storageFolders, parameters.GetValue<bool>("KeyIsNotStoreDocument"));
        // These ways in load a document, so the busy cursor is shown at once.
        if (parameters.ContainsKey("DocumentDetail") || parameters.ContainsKey("KeyPreviewDocumentOnly") || parameters.ContainsKey("KeyCertificateConclusion"))
            ShowBusyCursor();
    }

    private async Task ProgressLogicWhenGotoFromDocumentDetail(INavigationParameters parameters)
    {
        // With no document, or no id for the current one, the page just pops.
        if (DocumentModel == null || string.IsNullOrEmpty(GetCurrentDocumentInfoId()))
        {
            await ProgressLogicDataFromDetailNotVaild();
            return;
        }

        SetCurrentDocumentSigner();
        // Only the signer's way here carries the signer; every other way only shows the document.
        if (!parameters.ContainsKey("KeySignerInfo"))
        {
            // Without signer info the preview is view-only: the bottom buttons are hidden and only
            // the PDF is loaded.
            HideBottomButton = true;
            await DocumentGetAll(GetCurrentDocumentInfoId());
            return;
        }

        if (IsDocument)
        {
            // A single document is set up from the current preview model alone.
            await InitializeSignatureSourcesAsync(parameters, null, CurrentPreview);
            return;
        }

        var signInfos = _envelopeSignInfoDto?.EnvelopeSignInfoDtos ?? new();
        // Each envelope document is paired with the preview model at the same index, and the
        // shorter list bounds the loop. If InitializeSignatureSourcesAsync returns true, setup
        // stops there: the licence state and the PDF load are skipped.
        for (var index = 0; index < signInfos.Count && index < PreviewDocumentModels.Count; index++)
        {
            if (await InitializeSignatureSourcesAsync(parameters, signInfos[index], PreviewDocumentModels[index]))
                return;
        }

        // The licence prompt and its separator show when the envelope requires a licence check and
        // no document has one completed.
        VisibleAttachDriverLicense = VisibleSeparatorDriverLicense = VisibleChecklistDriverLicense
            && !signInfos.Any(x => x.IsDriverLicenseChecked == IsDriverLicenseChecked.Completed);
        await DocumentGetAll(GetCurrentDocumentInfoId());
    }

    private async Task ProgressLogicDataFromDetailNotVaild()
    {
        await _navigationService.PopAsync();
    }

    /// <summary>
    /// Prefills the copy address with the signer's email and shows the SMS field. The checklist
    /// state is raised again because the prefilled address can change it.
    /// </summary>
    private void CacheSendCopyInfo()
    {
        EmailSendCopy = _signInfo?.Email;
        VisibleSMSSendCopy = true;
        RaisePropertyChanged(nameof(CompletedChecklistInPersonSendCopy));
    }

    /// <summary>
    /// One flag per user id, false until UpdateUserRateShown stores true.
    /// </summary>
    private async Task<bool> CheckUserRateShown() => await _storageService.GetOrCreateAsync($"UserRateShown_{MemoryStorage.Instance.UserId}", false);

    private Task UpdateUserRateShown() => _storageService.SetAsync($"UserRateShown_{MemoryStorage.Instance.UserId}", true);
    #endregion

    #region Document
    /// <summary>
    /// For an envelope this is the document at _currentIndex. When the index is past the list, and
    /// for a single document, it is the document model's own id.
    /// </summary>
    private string GetCurrentDocumentInfoId() => IsEnvelope && GetCurrentDocumentDataForEnvelope() is { } envelopeDocument
        ? envelopeDocument.DocumentInfoId
        : DocumentModel?.DocumentInfoId;

    private EnvelopeDetailDocumentInfoModel GetCurrentDocumentDataForEnvelope() => _listDocument.ElementAtOrDefault(_currentIndex);

    /// <summary>Names the screen after the document shown.</summary>
    private void SetCurrentDocumentSigner()
    {
        // An envelope falls back to its envelope name when the current document has none or the
        // index is out of range.
        DocumentName = IsEnvelope ? GetCurrentDocumentDataForEnvelope()?.DocumentName ?? DocumentModel?.EnvelopeName : DocumentModel?.DocumentName;
        Title = DocumentName;
        RaisePropertyChanged(nameof(UseSpacingTopAndListDocument));
    }

    private void UpdateButtonDownloadVisibility()
    {
        // Download shows only in view-only mode, and then only for a completed document or a
        // signer report.
        VisibleDownload = HideBottomButton && (DocumentModel?.Status == DocumentState.Completed || _navigatedToKey == "KeyCertificateConclusion");
        RaisePropertyChanged(nameof(VisibleAttachImage));
        RaisePropertyChanged(nameof(IsSigningInpersonSignature));
    }

    /// <summary>
    /// Trims the number; null gives an empty string.
    /// </summary>
    private static string FormatControlNumber(string controlNumber) => controlNumber?.Trim() ?? string.Empty;

    /// <summary>
    /// Files are written to the app's local data folder.
    /// </summary>
    private static string GetTargetFullPath(string fileName) =>
        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), fileName);

    /// <summary>The document's file name: ".pdf" is added only where the name lacks it.</summary>
    private static string PdfFileName(string name) => name?.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase) == true ? name : $"{name}.pdf";

    /// <summary>The document's status as the server now has it for this user; the one it had when that can't be had.</summary>
    private async Task<DocumentState?> GetLatestStatus()
    {
        // Searches by envelope or document id for one row. That row's status is used; when the
        // status is not OK or no row comes back, the model's own status is returned.
        var dto = await _envelopeService.SearchEnvelope(new EnvelopeSearchRequest
        {
            EnvelopeId = IsEnvelope ? DocumentModel.EnvelopeId : null, DocumentId = IsDocument ? DocumentModel.DocumentId : null, Page = 1, PerPage = 1,
        }, new ParallelInfo(), CancellationToken.None);
        return (dto.IsStatusOk ? dto.EnvelopeSearchInfoDtos.FirstOrDefault()?.Status : null) ?? DocumentModel.Status;
    }

    private async Task DocumentGetAll(string documentInfoId)
    {
        // The earlier load is cancelled, so when paging quickly only the newest request keeps a
        // live token.
        _getAllCts?.Cancel();
        _getAllCts = new CancellationTokenSource();
        var request = new DocumentAllRequest
        {
            DocumentInfoId = documentInfoId,
            DownloadType = DownloadType.DataUriScheme,
            Operation = DocumentModel?.Status == DocumentState.Completed ? OperationDocumentAllType.GetSignedDocument : OperationDocumentAllType.GetDocument,
        };
        var result = await _documentService.GetAll(request, _getAllCts.Token);
        // A failed connection leaves FilePath as it was; an error status goes through
        // ProcessErrorAsync.
        if (result?.ConnectionResult != ConnectionResult.Succeeded)
            return;
        if (!result.IsStatusOk)
        {
            await ProcessErrorAsync(result);
            return;
        }
        // SavePdf returns null for empty data, which clears FilePath.
        FilePath = await SavePdf(result.Result?.DocumentData, DocumentName);
    }

    private async Task GetSignerReport(string controlNumber)
    {
        // Always asks for the report with signature and timestamp, delivered as a data URI.
        var request = new DocumentGetSignerReportRequest
        {
            ControlNumber = controlNumber,
            DownloadType = DownloadType.DataUriScheme,
            IsSign = SignerReportIsSign.ExecteSignatureAndTimeStamp,
        };
        var result = await _documentService.GetSignerReport(request, CancellationToken.None);
        if (result?.ConnectionResult != ConnectionResult.Succeeded)
            return;
        if (!result.IsStatusOk)
        {
            await ProcessErrorAsync(result);
            return;
        }
        FilePath = await SavePdf(result.Result?.DocumentData, DocumentName);
    }

    /// <summary>Writes the PDF of a data URI (or plain base64) to the device; null when there is none.</summary>
    private static async Task<string> SavePdf(string data, string name)
    {
        if (string.IsNullOrEmpty(data))
            return null;
        var path = GetTargetFullPath(PdfFileName(name));
        // Everything after the first comma is decoded. "data:application/pdf;base64,XXXX" decodes
        // "XXXX", and bare base64 (IndexOf gives -1, so the start is 0) decodes whole. The path
        // depends only on the name, so a document with the same name overwrites the file.
        await File.WriteAllBytesAsync(path, Convert.FromBase64String(data[(data.IndexOf(',') + 1)..]));
        return path;
    }

    /// <summary>Downloads the PDF (kept encrypted as PdfEncrypt.pdf), decrypts it as the document's file and shares it.</summary>
    private async Task DownloadDocument(string url, string documentName)
    {
        if (string.IsNullOrEmpty(url))
            return;
        // The download always uses the same file name, so each one replaces the previous encrypted
        // copy.
        var encryptedPath = await _downloaderService.DownloadFile(url, "PdfEncrypt.pdf");
        if (encryptedPath == null)
            return;
        var targetPath = GetTargetFullPath(PdfFileName(documentName));
        // The decrypted bytes are written under the document's name, and that file is the one
        // shared.
        await File.WriteAllBytesAsync(targetPath, _encryptionService.DecryptBytesFromBytes(await File.ReadAllBytesAsync(encryptedPath)));
        await _sharingService.ShareFileAsync(targetPath, documentName);
    }
    #endregion

    #region Fields and checklist
    /// <summary>
    /// Returns null on a failed connection or an error status, so callers must check the result.
    /// </summary>
    private async Task<DocumentAdditionalFieldResult> GetDocumentAdditionalField(string documentInfoId)
    {
        _additionalFieldCts?.Cancel();
        _additionalFieldCts = new CancellationTokenSource();
        var result = await _documentService.AdditionalField(documentInfoId, _additionalFieldCts.Token);
        if (result?.ConnectionResult != ConnectionResult.Succeeded)
            return null;
        if (!result.IsStatusOk)
        {
            await ProcessErrorAsync(result);
            return null;
        }
        return result.Result;
    }

    /// <summary>
    /// Adds one field to the fields on the PDF and its row to the checklist (keyed by the field's
    /// hash code). A field that is not the main signature is required only when the server says so.
    /// </summary>
    private void InitSourceSignaturesAndCheckList(ref List<SignatureModel> sourceSignatures, ref List<CheckListModel> checkLists, BaseSignatureField field)
    {
        // Only an exact BaseSignatureField is the main signature. A derived field is never main,
        // even when the switch below treats it as a sign box.
        var isMainSignature = field.GetType() == typeof(BaseSignatureField);
        // Text and date fields scale their font from the field's setting; the others get the
        // result for null.
        var fontSize = CalculateFillFieldFontSizeFromSignatureFieldFontSize(field switch { FreeTextField t => t.FontSizeScale, DateField d => d.FontSizeScale, _ => null });
        var signature = new SignatureModel
        {
            Id = field.Id ?? string.Empty,
            Type = field switch { CheckBoxField => SignatureType.CheckBox, FreeTextField => SignatureType.FreeText, DateField => SignatureType.Date, _ => SignatureType.SignatureAndSeal },
            IndexPage = field.PageNo,
            Location = new Rect(field.PointStartX, field.PointStartY, field.PointEndX - field.PointStartX, field.PointEndY - field.PointStartY),
            TitleBackgroundColor = _signColorByOrderNo ?? Colors.Transparent,
            ContentBackgroundColor = _signColorByOrderNo ?? Colors.Transparent,
            ContentColor = Colors.Black,
            ContentFontSize = fontSize,
            Placeholder = (field as FreeTextField)?.PlaceholderText ?? string.Empty,
            Content = (field as FreeTextField)?.FreeText ?? string.Empty,
            Checked = field is CheckBoxField { IsDefaultChecked: CheckBoxState.Checked },
            FormatDateType = (field as DateField)?.DateFieldFormatType ?? DateFormatType.YearMonthDayJP,
            BorderWidth = 1,
        };
        signature.Title = signature.Type switch
        {
            SignatureType.CheckBox => AppResources.Preview_FieldCheckBox,
            SignatureType.FreeText => AppResources.Comment,
            SignatureType.Date => AppResources.Preview_FieldDate,
            _ => AppResources.SettingSigner_Signature,
        };
        // A field that already has content is shown as filled.
        signature.Show = !string.IsNullOrEmpty(signature.Content);
        var isAutomaticDate = field is DateField { IsSetUpSignDate: IsSetUpSignDate.Setting };
        sourceSignatures.Add(signature);
        // The row is found again by this key in CheckIsValidDone, UpdateValidateCheckList and
        // CheckListTappedCommand, so the field object must keep the same hash code.
        checkLists.Add(new CheckListModel
        {
            HasCodeKey = signature.GetHashCode().ToString(),
            Title = AppResources.NotEntered,
            Description = signature.Title,
            Obligatory = isMainSignature || field.Required == SignFieldRequried.Requried,
            ItemType = isAutomaticDate ? ItemCheckListType.SigningDateAutomatic : ItemCheckListType.Normal,
            IsVaild = isAutomaticDate || signature.Checked || signature.Show,
        });
    }

    /// <summary>
    /// Updates every row with that key across all documents, then recomputes Done.
    /// </summary>
    private void UpdateValidateCheckList(string hasCodeKey, bool isValid)
    {
        foreach (var item in PreviewDocumentModels.SelectMany(x => x.CheckLists).Where(x => x.HasCodeKey == hasCodeKey))
            item.IsVaild = isValid;
        CheckIsValidDone();
    }

    /// <summary>
    /// A sign box is done once it has an imprint (the main one for the main boxes); Done is enabled
    /// when every required row of every document, the attachments, the driver's licence and the
    /// in-person copy are done.
    /// </summary>
    private void CheckIsValidDone()
    {
        foreach (var model in PreviewDocumentModels)
        {
            foreach (var signature in model.SourceSignatures.Where(x => x.Type == SignatureType.SignatureAndSeal))
            {
                // Boxes without an id take the main imprint, or lose it while the main imprint has
                // no image. Every sign box's row is then done exactly when the box has an image,
                // overriding any earlier state.
                if (string.IsNullOrEmpty(signature.Id))
                    signature.MainSignatureInfo = _mainSignatureInfo?.SignImage != null ? _mainSignatureInfo : null;
                var checkItem = model.CheckLists.FirstOrDefault(x => x.HasCodeKey == signature.GetHashCode().ToString());
                if (checkItem != null)
                    checkItem.IsVaild = signature.MainSignatureInfo?.SignImage != null;
            }
        }

        // CheckListsAll row N summarises document N; any extra rows or models are left alone.
        for (var index = 0; index < CheckListsAll.Count && index < PreviewDocumentModels.Count; index++)
            CheckListsAll[index].IsVaild = PreviewDocumentModels[index].CheckLists.All(x => x.IsVaild);

        // A view-only preview never enables Done. Optional rows don't block it: an empty optional
        // comment beside a done sign box still enables Done.
        IsEnabledDone = !HideBottomButton
            && PreviewDocumentModels.SelectMany(x => x.CheckLists).All(x => x.IsVaild || !x.Obligatory)
            && (!AttachFileRequired || IsDoneAttachFile)
            && (!VisibleChecklistDriverLicense || CompletedChecklistDriverLicense)
            && CompletedChecklistInPersonSendCopy;
    }

    /// <summary>What tapping a field does: a sign box picks an imprint, a check box toggles, text and dates are asked for.</summary>
    private async Task EditFieldAsync(SignatureModel field)
    {
        // Nothing is edited in view-only mode or while busy.
        if (field == null || HideBottomButton || IsBusy)
            return;
        // Remembered so that DateSelected knows which field the picked date belongs to.
        _signatureWorking = field;
        switch (field.Type)
        {
            case SignatureType.SignatureAndSeal:
                // The imprint page is told whether this is a main box, what handwriting the box
                // already has, and whether the in-person guest may only handwrite.
                await _navigationService.PushAsync<ImprintSelectedPageViewModel>(new NavigationParameters
                {
                    { "KeyIsMainSignature", string.IsNullOrEmpty(field.Id) },
                    { ParameterKey.KeyPreviewDocumentEditSignImage, field.MainSignatureInfo?.HandwrittenData },
                    { ParameterKey.KeyPushSignaturePadPageInPerson, IsSigningInpersonSignature && _envelopeSignInfoDto?.InPersonRestrictHandwrite == InPersonRestrictHandwrite.RestrictHandwrite },
                });
                break;
            case SignatureType.CheckBox:
                field.Checked = !field.Checked;
                UpdateSignaturesSource(field, isChecked: field.Checked);
                // A new list instance makes the bound PDF view see the toggle.
                SourceSignatures = new List<SignatureModel>(SourceSignatures);
                break;
            case SignatureType.FreeText:
                // Null means the prompt was cancelled and the old text stays. An empty string is
                // still applied.
                var text = await _extendedPageDialogService.DisplayPromptAsync(field.Title, field.Placeholder, AppResources.Done, AppResources.Cancel, initialValue: field.Content);
                if (text != null)
                    UpdateSignaturesSource(field, newText: text);
                break;
            case SignatureType.Date:
                // The picked date comes back through DateSelected.
                var datePicker = GetDatePicker();
                datePicker.IsVisible = true;
                datePicker.Focus();
                break;
        }
    }

    /// <summary>The hidden date picker of the page chose a date for the date field being edited.</summary>
    public void DateSelected(DateTime date)
    {
        // The picker is hidden on every selection; the date is dropped unless a date field is
        // being edited.
        GetDatePicker().IsVisible = false;
        if (_signatureWorking?.Type != SignatureType.Date)
            return;
        // Uses the yyyy/MM/dd pattern whatever the field's FormatDateType is. This text is what
        // the sign request sends.
        var text = date.ToString("yyyy/MM/dd");
        _dateFieldValues[_signatureWorking.Id] = text;
        // The rendered label, at the field's font size, is what the PDF shows.
        var image = _platformInfoService.RenderIImage(new Label { Text = text, TextColor = Colors.Black, FontSize = _signatureWorking.ContentFontSize });
        UpdateSignaturesSource(_signatureWorking, image);
    }
    #endregion

    #region Sign
    /// <summary>Signs through /sp/document/sign or /sp/envelope/sign with what the screens gathered.</summary>
    private async Task SendSignetRequest()
    {
        // A new sign request cancels one still running.
        _signetCts?.Cancel();
        _signetCts = new CancellationTokenSource();
        ShowBusyCursor();
        var verificationImages = new List<string>();
        // Only entries that are not IsAdd and have an image are sent, each converted to base64.
        foreach (var image in ImagesAttached?.Where(x => !x.IsAdd && x.Image != null) ?? [])
            verificationImages.Add(await Base64Utilities.ImageSourceToBase64(image.Image));
        var mainImage = _mainSignatureInfo?.SignImage == null ? null : await Base64Utilities.ImageSourceToBase64(_mainSignatureInfo.SignImage);
        var isInvisible = IsInvisibledSignature == IsInvisibledSignature.InvisibleSignature;

        DtoBase result;
        if (IsDocument)
        {
            var request = new DocumentSignetRequest
            {
                DocumentInfoId = GetCurrentDocumentInfoId(),
                DocumentToken = _signInfo?.SignToken,
                SignerId = _signInfo?.SignerId,
                SignImage = _mainSignatureInfo?.Type ?? SignImageType.ThisTimeOnly,
                SignatureId = _mainSignatureInfo?.Type == SignImageType.UserRegistered ? _mainSignatureInfo.SignId : null,
                SignImageData = _mainSignatureInfo?.Type == SignImageType.UserRegistered ? null : mainImage,
                Language = LanguageUtil.CurrentLanguage,
                VerificationImage = verificationImages,
                FreeTextFields = SourceSignatures.Where(x => x.Type is SignatureType.FreeText or SignatureType.Date && !string.IsNullOrEmpty(x.Id))
                    .Select(x => new FreeTextFieldSignetRequest { Id = x.Id, Comment = FieldText(x) }).ToList(),
                CheckBoxFields = SourceSignatures.Where(x => x.Type == SignatureType.CheckBox)
                    .Select(x => new CheckBoxFieldSignetRequest { Id = x.Id, Checked = x.Checked ? CheckBoxState.Checked : CheckBoxState.UnChecked }).ToList(),
                AdditionalSignFields = new(),
            };
            // Additional boxes (those with an id) that have an image are sent as image data,
            // whether the imprint is registered or not.
            foreach (var field in SourceSignatures.Where(x => x.Type == SignatureType.SignatureAndSeal && !string.IsNullOrEmpty(x.Id) && x.MainSignatureInfo?.SignImage != null))
                request.AdditionalSignFields.Add(new AdditionalSignFieldSignetRequest { Id = field.Id, SignatureImageBytes = await Base64Utilities.ImageSourceToBase64(field.MainSignatureInfo.SignImage) });
            result = await _documentService.Signet(request, _signetCts.Token);
        }
        else
        {
            var request = new EnvelopeSignRequest
            {
                EnvelopeId = DocumentModel?.EnvelopeId,
                EnvelopeSignerId = _signInfo?.SignerId,
                EnvelopeSignToken = _signInfo?.SignToken,
                IsSpEnvelopeSign = IsSpEnvelopeSign.SmartPhone,
                IsNotStore = _isNotStoreDocument ? IsAllowNotStoreDocument.Yes : IsAllowNotStoreDocument.No,
                FolderList = _storageFolders?.Select(f => new FolderItem { Id = f.FolderId }).ToList(),
                InPersonSignerEmail = IsVisibleInPersonSendCopy ? EmailSendCopy : null,
                InPersonSignerSms = IsVisibleInPersonSendCopy ? SMSSendCopy : null,
                AttachmentFileList = AttachedFileModels?.Where(x => !x.IsAdd).Select(x => new AttachmentFile { FileName = x.FileName, FileData = x.Base64Encode }).ToList(),
                EnvelopeSignRequestDocumentInfo = new(),
            };
            // One entry per sign info. A document with no preview model at its index sends empty
            // field lists.
            var signInfos = _envelopeSignInfoDto?.EnvelopeSignInfoDtos ?? new();
            for (var index = 0; index < signInfos.Count; index++)
            {
                var sources = PreviewDocumentModels.ElementAtOrDefault(index)?.SourceSignatures ?? new();
                var images = new List<EnvelopeAdditionalSignatureRequest>();
                // Main boxes have an empty id, which EnvelopeImage turns into a null
                // AdditionalSignatureId.
                foreach (var field in sources.Where(x => x.Type == SignatureType.SignatureAndSeal && x.MainSignatureInfo?.SignImage != null))
                    images.Add(await EnvelopeImage(field.Id, field.MainSignatureInfo));
                // The invisible marker is added for a document set invisible. It is also added for
                // every document when the signature is invisible and the envelope doesn't mix
                // invisible and visible documents.
                if (signInfos[index].IsInvisibledSignature == IsInvisibledSignature.InvisibleSignature || (isInvisible && !_envelopeSignInfoDto.IsMixedInvisibleAndNotInvisible))
                    images.Add(new EnvelopeAdditionalSignatureRequest { SignImageType = EnvelopeSignImageType.InvisibleSignatureImage });
                request.EnvelopeSignRequestDocumentInfo.Add(new EnvelopeSignRequestDocumentInfo
                {
                    DocumentId = signInfos[index].DocumentId,
                    SignatureList = images,
                    FreeTextFields = sources.Where(x => x.Type == SignatureType.FreeText).Select(x => new FreeTextFieldEnvelopeSignRequest { Id = x.Id, Comment = FieldText(x) }).ToList(),
                    DateFields = sources.Where(x => x.Type == SignatureType.Date).Select(x => new DateFieldEnvelopeSignRequest { Id = x.Id, Comment = FieldText(x) }).ToList(),
                    CheckBoxFields = sources.Where(x => x.Type == SignatureType.CheckBox)
                        .Select(x => new CheckBoxFieldEnvelopeSignRequest { Id = x.Id, Checked = x.Checked ? CheckBoxState.Checked : CheckBoxState.UnChecked }).ToList(),
                    VerificationImage = signInfos[index].IsVerificationUse == VerificationUseType.Requested ? verificationImages : null,
                });
            }
            result = await _envelopeService.SignEnvelope(request, _signetCts.Token);
        }
        HideBusyCursor();

        // A failed connection leaves the page as it is. An error whose dialog was shown pops back
        // with "SignatureError".
        if (result?.ConnectionResult != ConnectionResult.Succeeded)
            return;
        if (!result.IsStatusOk)
        {
            if (await ProcessErrorAsync(result) == ProcessResult.DialogShown)
                await _navigationService.PopAsync(new NavigationParameters { { "SignatureError", true } });
            return;
        }

        // Only a successful signature is logged, and the completion popup matches the signing
        // mode.
        _analyticsService.LogUserAction("preview_screen", "button_done");
        if (IsSigningInpersonSignature)
            await _navigationService.PushAsync<InPersonCompletedSigningPopupViewModel>();
        else
            await _navigationService.PushAsync<SignatureCompletedPageViewModel>();
    }

    /// <summary>
    /// Date fields send the picked text, or null when no date was picked.
    /// </summary>
    private string FieldText(SignatureModel field) =>
        field.Type == SignatureType.Date ? _dateFieldValues.GetValueOrDefault(field.Id) : field.Content;

    /// <summary>
    /// Main boxes get no AdditionalSignatureId. A registered imprint is sent by id and type; any
    /// other is sent as base64 image data.
    /// </summary>
    private static async Task<EnvelopeAdditionalSignatureRequest> EnvelopeImage(string fieldId, SignImageModel signImage) => new()
    {
        AdditionalSignatureId = string.IsNullOrEmpty(fieldId) ? null : fieldId,
        SignImageType = signImage.Type == SignImageType.UserRegistered ? EnvelopeSignImageType.UserRegisteredImage : EnvelopeSignImageType.BinaryDataImage,
        SignatureId = signImage.Type == SignImageType.UserRegistered ? signImage.SignId : null,
        SignImageData = signImage.Type == SignImageType.UserRegistered ? null : await Base64Utilities.ImageSourceToBase64(signImage.SignImage),
    };
    #endregion
}
