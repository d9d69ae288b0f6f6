/*
 * Bindable model for one signer in a template request: contact data, ordering, signer and sign
 * type, the and/or setting, access-code settings, attendant data for in-person signing and
 * per-document actions. Stored properties raise changes through SetProperty. The display and
 * validation values are computed from them on each read and raise no notification of their own
 * when their inputs change. IsInPerson decides which fields count: in-person signers are described
 * by attendant name and division, others by email or phone and by organization or department.
 * OrderNoLogic picks the signer color.
 */
using System.Collections.Generic;
using AgreeApp.Logics.Enums;
using AgreeApp.Views.Model.Settings;
using AgreeApp.Views.Styles;
using AgreeApp.Views.Util;
using Microsoft.Maui.Graphics;
using Prism.Mvvm;

namespace AgreeApp.Views.Model.Request;

public class TemplateSignerModel : BindableBase
{
    private string _userId;

    public string UserId
    {
        get => _userId;
        set => SetProperty(ref _userId, value);
    }

    private string _signerId;

    public string SignerId
    {
        get => _signerId;
        set => SetProperty(ref _signerId, value);
    }

    private string _name;

    public string Name
    {
        get => _name;
        set => SetProperty(ref _name, value);
    }

    private string _organizeName;

    public string OrganizeName
    {
        get => _organizeName;
        set => SetProperty(ref _organizeName, value);
    }

    private string _department;

    public string Department
    {
        get => _department;
        set => SetProperty(ref _department, value);
    }

    private string _departmentDisplay;
    
    /// <summary>
    /// Shown instead of Department by OrganizeNameOrDepartment for in-house signers; the two values
    /// are set independently.
    /// </summary>
    public string DepartmentDisplay
    {
        get => _departmentDisplay;
        set => SetProperty(ref _departmentDisplay, value);
    }

    private string _email;

    public string Email
    {
        get => _email;
        set => SetProperty(ref _email, value);
    }

    private string _phone;

    public string Phone
    {
        get => _phone;
        set => SetProperty(ref _phone, value);
    }

    /// <summary>
    /// In-person signers show AttendantName. Any other signer shows Email when it is non-empty,
    /// else Phone, which may itself be null or empty.
    /// </summary>
    public string EmailOrPhoneOrRepresentative => IsInPerson ? AttendantName : (string.IsNullOrEmpty(Email) ? Phone : Email);

    /// <summary>
    /// True only for a counterparty signer who signs face to face; a null SignerType or SignType
    /// gives false.
    /// </summary>
    public bool IsInPerson => SignerType is SignerTypeTemplate.CounterParty && SignType is AgreeApp.Logics.Enums.SignType.FaceToFace;

    private bool _isEditedInPersonName;

    public bool IsEditedInPersonName
    {
        // For in-person signers this returns the stored flag. For any other signer it ignores the
        // flag and returns true exactly when EmailOrPhoneOrRepresentative is non-empty. The setter
        // always stores the value, so a flag set while the signer is not in person takes effect
        // once the signer becomes in person.
        get => IsInPerson ? _isEditedInPersonName : (!string.IsNullOrEmpty(EmailOrPhoneOrRepresentative) || !string.IsNullOrWhiteSpace(EmailOrPhoneOrRepresentative));
        set => SetProperty(ref _isEditedInPersonName, value);
    }

    private int _orderNoUi;

    /// <summary>
    /// Kept separate from OrderNoLogic; in this class only OrderNoLogic feeds
    /// CorrespondentSignerColor.
    /// </summary>
    public int OrderNoUi
    {
        get => _orderNoUi;
        set => SetProperty(ref _orderNoUi, value);
    }

    private int _orderNoLogic;

    public int OrderNoLogic
    {
        get => _orderNoLogic;
        set => SetProperty(ref _orderNoLogic, value);
    }

    private SignerTypeTemplate? _signerType;

    public SignerTypeTemplate? SignerType
    {
        get => _signerType;
        set => SetProperty(ref _signerType, value);
    }

    private SignType? _signType;

    public SignType? SignType
    {
        get => _signType;
        set => SetProperty(ref _signType, value);
    }

    private IsOrSignTemplate? _isOrSign;

    public IsOrSignTemplate? IsOrSign
    {
        get => _isOrSign;
        set => SetProperty(ref _isOrSign, value);
    }

    private bool _isVisibleLineSeparator;

    public bool IsVisibleLineSeparator
    {
        get => _isVisibleLineSeparator;
        set => SetProperty(ref _isVisibleLineSeparator, value);
    }

    private bool _isEnabledSwitchAndOrSigners;

    public bool IsEnabledSwitchAndOrSigners
    {
        get => _isEnabledSwitchAndOrSigners;
        set => SetProperty(ref _isEnabledSwitchAndOrSigners, value);
    }

    private bool _visibleAndOrSign;

    public bool VisibleAndOrSign
    {
        get => _visibleAndOrSign;
        set => SetProperty(ref _visibleAndOrSign, value);
    }

    public string SwitchAndOrSignerText
    {
        get
        {
            var result = string.Empty;
            // A null or any other IsOrSign value leaves the text empty.
            switch (IsOrSign)
            {
                case IsOrSignTemplate.And:
                    result = AppResources.SettingDestination_AndSign;
                    break;
                case IsOrSignTemplate.Or:
                    result = AppResources.SettingDestination_OrSign;
                    break;
            }

            return result;
        }
    }

    public Color CorrespondentSignerColor
    {
        get
        {
            var result = Microsoft.Maui.Graphics.Colors.Transparent;

            // Zero and negative order numbers get Transparent. This guard also keeps the
            // arithmetic below from producing a negative remainder, which would match no color
            // case.
            if (OrderNoLogic <= 0)
            {
                return result;
            }

            // Order numbers cycle through ten base colors, and each completed cycle of ten raises
            // levelAlpha by one. Example: OrderNoLogic 23 gives levelAlpha 22/10 = 2 and itemKey
            // 22%10+1 = 3, the aqua color.
            var levelAlpha = (OrderNoLogic - 1) / 10; // Base on 10 colors
            var itemKey = ((OrderNoLogic - 1) % 10) + 1;
            switch (itemKey)
            {
                case 1:
                    result = Styles.Colors.Signer1stColorSkyBlue;
                    break;
                case 2:
                    result = Styles.Colors.Signer2ndColorLightRed;
                    break;
                case 3:
                    result = Styles.Colors.Signer3rdColorAqua;
                    break;
                case 4:
                    result = Styles.Colors.Signer4thColorLightGreen;
                    break;
                case 5:
                    result = Styles.Colors.Signer5thColorBrown;
                    break;
                case 6:
                    result = Styles.Colors.Signer6thColorOrange;
                    break;
                case 7:
                    result = Styles.Colors.Signer7thColorPurple;
                    break;
                case 8:
                    result = Styles.Colors.Signer8thColorGrass;
                    break;
                case 9:
                    result = Styles.Colors.Signer9thColorLightPurple;
                    break;
                case 10:
                    result = Styles.Colors.Signer10thColorGray;
                    break;
            }

            // Each level removes 20 percent of the opacity, so level 2 gives (100-40)/100 = 0.6.
            // From OrderNoLogic 51 on, levelAlpha is 5 or more, opacity is zero or below, and the
            // color becomes TextColorRed instead.
            var opacity = ((float)100 - (20 * levelAlpha))/100;
            if (opacity > 0)
            {
                result = result.MultiplyAlpha(opacity);
            }
            else
            {
                result = Styles.Colors.TextColorRed;
            }
            return result;
        }
    }

    public string OrganizeNameOrDepartment
    {
        get
        {
            // Counterparty signers show AttendantDivisionName when signing face to face and
            // OrganizeName otherwise. In-house signers show DepartmentDisplay rather than
            // Department. A null or any other SignerType gives an empty string.
            switch (SignerType)
            {
                case AgreeApp.Logics.Enums.SignerTypeTemplate.CounterParty:
                    if (SignType == AgreeApp.Logics.Enums.SignType.FaceToFace)
                    {
                        return AttendantDivisionName;
                    }
                    return OrganizeName;
                case AgreeApp.Logics.Enums.SignerTypeTemplate.InHouse:
                    return DepartmentDisplay;
            }
            return string.Empty;
        }
    }

    public bool IsValidInfomation
    {
        get
        {
            var isFillName = !string.IsNullOrEmpty(Name);
            // In-person signers count as filled only through the stored IsEditedInPersonName flag;
            // others need a non-empty email or, failing that, a non-empty phone.
            var isFillEmail = IsInPerson ? IsEditedInPersonName : !string.IsNullOrEmpty(EmailOrPhoneOrRepresentative);
            
            var isValidAccessCode = true;
            // Only the two access-code types below are checked; every other value passes.
            switch (AccessCodeType)
            {
                case AccessCodeType.SenderOwnSetting:
                    isValidAccessCode = ValidationUtil.IsValidHalfWidthAlphaNum(AccessCode);
                    break;
                case AccessCodeType.SMSAutoIssuance:
                    isValidAccessCode = ValidationUtil.IsValidPhoneRegex(AccessCodePhoneNumber);
                    break;
            }

            // The signer is valid only when name, contact and access code all pass, so an empty
            // Name alone makes it invalid.
            return isFillName & isFillEmail & isValidAccessCode;
        }
    }

    private string _comment;

    public string Comment
    {
        get => _comment;
        set => SetProperty(ref _comment, value);
    }

    private string _attendantDivisionName;

    /// <summary>
    /// Used as the organization line for face-to-face counterparty signers, while AttendantName
    /// serves as their contact line.
    /// </summary>
    public string AttendantDivisionName
    {
        get => _attendantDivisionName;
        set => SetProperty(ref _attendantDivisionName, value);
    }

    private string _attendantName;

    public string AttendantName
    {
        get => _attendantName;
        set => SetProperty(ref _attendantName, value);
    }

    private string _attendantEmail;

    public string AttendantEmail
    {
        get => _attendantEmail;
        set => SetProperty(ref _attendantEmail, value);
    }

    private AccessCodeType _accessCodeType;
    public AccessCodeType AccessCodeType
    {
        get => _accessCodeType;
        set => SetProperty(ref _accessCodeType, value);
    }

    /// <summary>
    /// Checked by IsValidInfomation only when AccessCodeType is SenderOwnSetting, just as
    /// AccessCodePhoneNumber is checked only for SMSAutoIssuance.
    /// </summary>
    private string _accessCode;

    public string AccessCode
    {
        get => _accessCode;
        set => SetProperty(ref _accessCode, value);
    }

    private string _accessCodePhoneNumber;

    public string AccessCodePhoneNumber
    {
        get => _accessCodePhoneNumber;
        set => SetProperty(ref _accessCodePhoneNumber, value);
    }

    private ChangeSignerPermission? _isSignerChange;

    public ChangeSignerPermission? IsSignerChange
    {
        get => _isSignerChange;
        set => SetProperty(ref _isSignerChange, value);
    }

    private TemplateIsAttachedFile? _isAttachedFile;

    public TemplateIsAttachedFile? IsAttachedFile
    {
        get => _isAttachedFile;
        set => SetProperty(ref _isAttachedFile, value);
    }

    private TemplateIsSendMail? _isSendMail;

    public TemplateIsSendMail? IsSendMail
    {
        get => _isSendMail;
        set => SetProperty(ref _isSendMail, value);
    }

    private LanguageModel _language;

    public LanguageModel Language
    {
        get => _language;
        set => SetProperty(ref _language, value);
    }

    private List<TemplateSignerEditDocumentActionModel> _listDocuments;

    /// <summary>
    /// SetProperty compares list references, so adding or removing items in the current list raises
    /// no notification; assign a new list to notify.
    /// </summary>
    public List<TemplateSignerEditDocumentActionModel> ListDocuments
    {
        get => _listDocuments;
        set => SetProperty(ref _listDocuments, value);
    }
}
