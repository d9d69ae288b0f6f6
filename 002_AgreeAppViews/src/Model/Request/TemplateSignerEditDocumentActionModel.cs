/*
 * Holds one document's signer settings as bindable properties: whether the signer signs it,
 * whether it is shown, identity verification, the licence format check and an attached-image
 * choice. Three read-only values are derived on each read from those nullable enums: whether the
 * attach-image option shows, whether the licence check shows, and an action label. Each setter
 * notifies only its own property, so the derived values are not announced when an input changes.
 */
using AgreeApp.Logics.Enums;
using Prism.Mvvm;

namespace AgreeApp.Views.Model.Request;

public class TemplateSignerEditDocumentActionModel : BindableBase
{
    private string _documentId;
    public string DocumentId
    {
        get => _documentId;
        set
        {
            SetProperty(ref _documentId, value);
        }
    }

    private string _documentName;
    public string DocumentName
    {
        get => _documentName;
        set
        {
            SetProperty(ref _documentName, value);
        }
    }

    private bool _isVisibleLineSeparator;
    public bool IsVisibleLineSeparator
    {
        get => _isVisibleLineSeparator;
        set
        {
            SetProperty(ref _isVisibleLineSeparator, value);
        }
    }

    private bool _enabledEditDocumentAction;
    public bool EnabledEditDocumentAction
    {
        get => _enabledEditDocumentAction;
        set
        {
            SetProperty(ref _enabledEditDocumentAction, value);
        }
    }

    /// <summary>
    /// Nullable so an unset value stays apart from either choice; DocumentAction and
    /// VisibleAttachImage both treat null as unset.
    /// </summary>
    private TemplateDocumentActionIsSign? _isSign;
    public TemplateDocumentActionIsSign? IsSign
    {
        get => _isSign;
        set
        {
            SetProperty(ref _isSign, value);
        }
    }

    private TemplateDocumentActionIsShow? _isShow;
    public TemplateDocumentActionIsShow? IsShow
    {
        get => _isShow;
        set
        {
            SetProperty(ref _isShow, value);
        }
    }
    private VerificationUseType? _isVerificationUse;
    public VerificationUseType? IsVerificationUse
    {
        get { return _isVerificationUse; }
        set { SetProperty(ref _isVerificationUse, value); }
    }

    private IsDriverLicenseCheckUse? _isDriversLicenseFormatCheckUse;

    public IsDriverLicenseCheckUse? IsDriversLicenseFormatCheckUse
    {
        get => _isDriversLicenseFormatCheckUse;
        set => SetProperty(ref _isDriversLicenseFormatCheckUse, value);
    }
    /// <summary>
    /// Lists every TemplateIsAttachedFile value once, built when the instance is created, as the
    /// choices for the attached-image setting.
    /// </summary>
    public IReadOnlyList<TemplateIsAttachedFile> DocumentActions { get; } = Enum.GetValues<TemplateIsAttachedFile>().ToList();

    public bool VisibleAttachImage
    {
        get
        {
            // A null in either input hides the option; otherwise it shows only for a signed
            // document whose verification is Requested.
            if (IsSign == null || IsVerificationUse == null)
                return false;
            return IsSign.Value == TemplateDocumentActionIsSign.Sign
                && IsVerificationUse.GetValueOrDefault() == VerificationUseType.Requested;
        }
    }
    /// <summary>
    /// Kept apart from VisibleAttachImage; hiding the option does not reset this choice.
    /// </summary>
    private TemplateIsAttachedFile? _selectedAttachedImage;
    public TemplateIsAttachedFile? SelectedAttachedImage
    {
        get => _selectedAttachedImage;
        set
        {
            SetProperty(ref _selectedAttachedImage, value);
        }
    }
    /// <summary>
    /// A null value is compared as the enum's zero value; any other value shows the check only when
    /// it equals Required.
    /// </summary>
    public bool VisibleDriverLicenseCheck => IsDriversLicenseFormatCheckUse.GetValueOrDefault() == IsDriverLicenseCheckUse.Required;
    
    /// <summary>
    /// A null in either value gives "-". IS_SEND with IS_SEND gives the confirm text, and
    /// IS_SEND with IS_NOT_SEND gives the do-not-send text. IS_SIGN with IS_SEND gives the signature
    /// text, and IS_SIGN with IS_NOT_SEND gives "-". Unlisted values give an empty string.
    /// </summary>
    public string DocumentAction
    {
        get
        {
            if (IsSign == null || IsShow == null)
                return "-";
            // Labels are read from AppResources on each access, and the outer switch picks by
            // signing, the inner by display, so each label depends on the pair.
            string action = string.Empty;
            switch (IsSign.Value)
            {
                case TemplateDocumentActionIsSign.Unsign:
                    switch (IsShow.Value)
                    {
                        case TemplateDocumentActionIsShow.Display:
                            action = AppResources.SettingSigner_Confirm;
                            break;
                        case TemplateDocumentActionIsShow.NoDisplay:
                            action = AppResources.SettingReceiver_DoNotSend;
                            break;
                    }
                    break;
                case TemplateDocumentActionIsSign.Sign:
                    switch (IsShow.Value)
                    {
                        case TemplateDocumentActionIsShow.Display:
                            action = AppResources.SettingSigner_Signature;
                            break;
                        case TemplateDocumentActionIsShow.NoDisplay:
                            action = "-";
                            break;
                    }
                    break;
            }
            return action;
        }
    }
}
