/*
 * Holds one receiver's contact details, language, comment, download-code setting and per-document
 * send options as bindable properties. Two read-only properties are computed on each read: a
 * display value that picks email or phone, and a validity check over name, contact and download
 * code. Each setter notifies only its own property, not these two.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Views.Model.Settings;
using AgreeApp.Views.Util;
using Prism.Mvvm;

namespace AgreeApp.Views.Model.Request;
public class TemplateReceiverModel : BindableBase
{
    private int _orderNo;
    public int OrderNo
    {
        get => _orderNo;
        set
        {
            SetProperty(ref _orderNo, value);
        }
    }

    private string _name;
    public string Name
    {
        get => _name;
        set
        {
            SetProperty(ref _name, value);
        }
    }
    private string _organizeName;
    public string OrganizeName
    {
        get => _organizeName;
        set
        {
            SetProperty(ref _organizeName, value);
        }
    }

    private string _email;
    public string Email
    {
        get => _email;
        set
        {
            SetProperty(ref _email, value);
        }
    }

    private string _phone;
    public string Phone
    {
        get => _phone;
        set
        {
            SetProperty(ref _phone, value);
        }
    }
    /// <summary>
    /// Only null or empty counts as missing here, with no trimming, so an email of spaces is
    /// returned as it is, while the validity check below treats it as blank.
    /// </summary>
    public string EmailOrPhone
    {
        get
        {
            if (string.IsNullOrEmpty(Email))
            {
                return Phone;
            }
            return Email;
        }
    }
    private LanguageModel _language;
    public LanguageModel Language
    {
        get => _language;
        set
        {
            SetProperty(ref _language, value);
        }
    }

    private string _comment;
    public string Comment
    {
        get => _comment;
        set
        {
            SetProperty(ref _comment, value);
        }
    }

    private DownloadCodeType _downloadCodeType;
    public DownloadCodeType DownloadCodeType
    {
        get => _downloadCodeType;
        set
        {
            SetProperty(ref _downloadCodeType, value);
        }
    }

    private string _downloadCode;
    public string DownloadCode
    {
        get => _downloadCode;
        set
        {
            SetProperty(ref _downloadCode, value);
        }
    }

    private string _downloadCodePhoneNumber;
    public string DownloadCodePhoneNumber
    {
        get => _downloadCodePhoneNumber;
        set
        {
            SetProperty(ref _downloadCodePhoneNumber, value);
        }
    }

    private List<TemplateDocumentSendingOptionModel> _listDocuments;
    public List<TemplateDocumentSendingOptionModel> ListDocuments
    {
        get => _listDocuments;
        set
        {
            SetProperty(ref _listDocuments, value);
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
    public bool IsValidInfomation
    {
        // Contact check: when the trimmed email is blank, the phone must match the phone pattern;
        // otherwise the untrimmed email must match the email pattern. The name must contain a
        // non-blank character.
        get
        {
            // Validate email or phone
            bool emailOrPhoneValid = string.IsNullOrEmpty(Email?.Trim())
                                  ? ValidationUtil.IsValidPhoneRegex(Phone)
                                  : ValidationUtil.IsValidEmailRegex(Email);
            bool nameInfoValid = !string.IsNullOrEmpty(Name?.Trim()); // required
            // Starts true, so NotSet or any value without a case places no rule on the download
            // code.
            bool downloadInfoValid = true;
            switch (DownloadCodeType)
            {
                // A code set by the sender must be half-width alphanumeric, while SMS issuance
                // instead needs a valid number in the separate download-code phone field, not the
                // contact phone.
                case DownloadCodeType.SenderOwnSetting:
                    downloadInfoValid = ValidationUtil.IsValidHalfWidthAlphaNum(DownloadCode);
                    break;
                case DownloadCodeType.SMSAutoIssuance:
                    downloadInfoValid = ValidationUtil.IsValidPhoneRegex(DownloadCodePhoneNumber);
                    break;
                case DownloadCodeType.NotSet:
                    break;
            }
            // All three checks must hold; a valid contact with a blank name still gives false.
            return emailOrPhoneValid && nameInfoValid && downloadInfoValid;
        }
    }
}
