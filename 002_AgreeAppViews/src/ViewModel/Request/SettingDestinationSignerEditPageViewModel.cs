/*
 * Edits a signer already in the request and never adds one, so _signer must be set before Done
 * runs. InitializeAsync copies the signer passed as "KeySigner" into bindable entries. DoneCommand
 * checks the contacts, writes the trimmed entries straight back onto that same signer object and
 * pops the page, returning no result. CodeTypes is shared with the receiver edit page, which maps
 * its download code picker through the same array.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Views.Model.Request;
using AgreeApp.Views.Util;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.Request;

/// <summary>
/// 署名者 edit: the signer's name, contact, organisation, message and access code, and what the
/// signer does with each document. "Done" keeps the entries unless the e-mail or phone is malformed.
/// </summary>
public class SettingDestinationSignerEditPageViewModel : TemplateRequestViewModelBase
{
    /// <summary>
    /// The access code and download code choices, in the order of the picker.
    /// </summary>
    internal static readonly AccessCodeType[] CodeTypes = { AccessCodeType.NotSet, AccessCodeType.SenderOwnSetting, AccessCodeType.SMSAutoIssuance };
    /// <summary>
    /// The signer being edited. Done writes every change onto this instance instead of handing a
    /// result back.
    /// </summary>
    private TemplateSignerModel _signer;
    private int _accessCodeTypeIndex;

    public SettingDestinationSignerEditPageViewModel(INavigationService navigationService) : base(navigationService)
    {
        Title = AppResources.SettingSignerInfoTitle;
    }

    public string Name { get; set; }
    public string Email { get; set; }
    public string Phone { get; set; }
    public string OrganizeName { get; set; }
    public string Comment { get; set; }
    public string AccessCode { get; set; }
    public string AccessCodePhoneNumber { get; set; }
    public string AttendantName { get; set; }
    public string AttendantEmail { get; set; }
    /// <summary>
    /// False when no signer is loaded, because a null compared with true fails.
    /// </summary>
    public bool IsInPerson => _signer?.IsInPerson == true;
    /// <summary>
    /// True for every type other than in-house, and also when no signer is loaded, since null
    /// differs from InHouse.
    /// </summary>
    public bool IsPartner => _signer?.SignerType != SignerTypeTemplate.InHouse;
    public List<TemplateSignerEditDocumentActionModel> ListDocuments => _signer?.ListDocuments;

    public List<string> CodeTypeNames { get; } = new() { AppResources.AccessCode_NotSet, AppResources.AccessCode_SenderOwnSetting, AppResources.SettingReceiver_SMS };

    public int AccessCodeTypeIndex
    {
        get => _accessCodeTypeIndex;
        set
        {
            // Both visibility flags derive from the index, so both are raised: 1 shows the access
            // code entry, 2 the SMS phone entry, 0 neither.
            SetProperty(ref _accessCodeTypeIndex, value);
            RaisePropertyChanged(nameof(VisibleAccessCode));
            RaisePropertyChanged(nameof(VisibleAccessCodePhoneNumber));
        }
    }

    public bool VisibleAccessCode => AccessCodeTypeIndex == 1;
    public bool VisibleAccessCodePhoneNumber => AccessCodeTypeIndex == 2;

    public DelegateCommand DoneCommand => new(async () =>
    {
        // The signer's e-mail and phone are checked, then the attendant's e-mail, with null given
        // for the attendant's absent phone. Blank values pass, so a signer can be saved with no
        // contact at all.
        if (!IsValidContact(Email, Phone) || !IsValidContact(AttendantEmail, null))
        {
            await ShowMessageAsync(AppResources.SettingDestination_WrongFormatEmailOrPhone);
            return;
        }
        (_signer.Name, _signer.Email, _signer.Phone, _signer.OrganizeName, _signer.Comment) = (Name?.Trim(), Email?.Trim(), Phone?.Trim(), OrganizeName?.Trim(), Comment);
        (_signer.AccessCodeType, _signer.AccessCode, _signer.AccessCodePhoneNumber) = (CodeTypes[AccessCodeTypeIndex], AccessCode, AccessCodePhoneNumber);
        (_signer.AttendantName, _signer.AttendantEmail) = (AttendantName?.Trim(), AttendantEmail?.Trim());
        // The in-person name counts as edited only if an attendant name remains after trimming.
        // Clearing it sets the flag back to false.
        _signer.IsEditedInPersonName = !string.IsNullOrWhiteSpace(_signer.AttendantName);
        await _navigationService.PopAsync();
    });

    public override Task InitializeAsync(INavigationParameters parameters)
    {
        _signer = parameters.GetValue<TemplateSignerModel>("KeySigner");
        (Name, Email, Phone, OrganizeName, Comment) = (_signer.Name, _signer.Email, _signer.Phone, _signer.OrganizeName, _signer.Comment);
        (AccessCode, AccessCodePhoneNumber, AttendantName, AttendantEmail) = (_signer.AccessCode, _signer.AccessCodePhoneNumber, _signer.AttendantName, _signer.AttendantEmail);
        // An access code type outside CodeTypes gives -1 from IndexOf and is shown as index 0, not
        // set.
        AccessCodeTypeIndex = Math.Max(0, Array.IndexOf(CodeTypes, _signer.AccessCodeType));
        // The page was bound before the entries were filled.
        RaisePropertyChanged(string.Empty);
        return base.InitializeAsync(parameters);
    }

    /// <summary>
    /// An entered e-mail address or phone number must be well formed.
    /// </summary>
    internal static bool IsValidContact(string email, string phone) =>
        (string.IsNullOrWhiteSpace(email) || ValidationUtil.IsValidEmailRegex(email.Trim())) && (string.IsNullOrWhiteSpace(phone) || ValidationUtil.IsValidPhoneRegex(phone.Trim()));
}
