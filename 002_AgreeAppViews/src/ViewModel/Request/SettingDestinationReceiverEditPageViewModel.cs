/*
 * Edits one receiver of the template request, or adds one when none is passed. InitializeAsync
 * copies the passed receiver into bindable entries and picks its document sending options.
 * DoneCommand builds a new receiver from those entries and checks it. A valid receiver is appended
 * or put in the original's place in Request.Receivers, and then the page pops. The download code
 * picker maps its index through the signer edit page's CodeTypes array, with casts between
 * AccessCodeType and DownloadCodeType.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Views.Model.Request;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.Request;

/// <summary>
/// 閲覧者 edit: a receiver's name, contact, organisation, message, download code and which
/// documents are sent; opened without a receiver it adds one. "Done" needs a complete receiver.
/// </summary>
public class SettingDestinationReceiverEditPageViewModel : TemplateRequestViewModelBase
{
    /// <summary>
    /// Null when the page adds a receiver. Otherwise it is the receiver being edited, which Done
    /// looks up with IndexOf in Request.Receivers to put the new one at its position.
    /// </summary>
    private TemplateReceiverModel _receiver;
    private int _downloadCodeTypeIndex;

    public SettingDestinationReceiverEditPageViewModel(INavigationService navigationService) : base(navigationService)
    {
        Title = AppResources.SettingReceiverInfoTitle;
    }

    public string Name { get; set; }
    public string Email { get; set; }
    public string Phone { get; set; }
    public string OrganizeName { get; set; }
    public string Comment { get; set; }
    public string DownloadCode { get; set; }
    public string DownloadCodePhoneNumber { get; set; }
    public List<TemplateDocumentSendingOptionModel> ListDocuments { get; private set; }

    public List<string> CodeTypeNames { get; } = new() { AppResources.AccessCode_NotSet, AppResources.AccessCode_SenderOwnSetting, AppResources.SettingReceiver_SMS };

    public int DownloadCodeTypeIndex
    {
        get => _downloadCodeTypeIndex;
        set
        {
            // The two visibility flags are computed from the index, so both are raised too: 1
            // shows the code entry, 2 the SMS phone entry, 0 neither.
            SetProperty(ref _downloadCodeTypeIndex, value);
            RaisePropertyChanged(nameof(VisibleDownloadCode));
            RaisePropertyChanged(nameof(VisibleDownloadCodePhoneNumber));
        }
    }

    public bool VisibleDownloadCode => DownloadCodeTypeIndex == 1;
    public bool VisibleDownloadCodePhoneNumber => DownloadCodeTypeIndex == 2;

    public DelegateCommand DoneCommand => new(async () =>
    {
        // A fresh model is built instead of changing _receiver, so a failed check leaves the
        // stored receiver untouched. An add numbers it count + 1 (with two receivers the new one
        // gets 3). A negative picker index falls back to 0.
        var receiver = new TemplateReceiverModel
        {
            OrderNo = _receiver?.OrderNo ?? Request.Receivers.Count + 1, Name = Name?.Trim(), Email = Email?.Trim(), Phone = Phone?.Trim(),
            OrganizeName = OrganizeName?.Trim(), Comment = Comment, DownloadCode = DownloadCode, DownloadCodePhoneNumber = DownloadCodePhoneNumber,
            DownloadCodeType = (DownloadCodeType)SettingDestinationSignerEditPageViewModel.CodeTypes[Math.Max(0, DownloadCodeTypeIndex)],
            ListDocuments = ListDocuments, Language = _receiver?.Language,
        };
        if (!receiver.IsValidInfomation)
        {
            await ShowMessageAsync(AppResources.SettingDestination_WrongFormatEmailOrPhone);
            return;
        }
        if (_receiver == null)
            Request.Receivers.Add(receiver);
        else
            Request.Receivers[Request.Receivers.IndexOf(_receiver)] = receiver;
        await _navigationService.PopAsync();
    });

    public override Task InitializeAsync(INavigationParameters parameters)
    {
        _receiver = parameters.GetValue<TemplateReceiverModel>("KeyReceiver");
        var request = parameters.GetValue<TemplateRequestModel>(TemplateRequestModel.Key);
        (Name, Email, Phone, OrganizeName, Comment) = (_receiver?.Name, _receiver?.Email, _receiver?.Phone, _receiver?.OrganizeName, _receiver?.Comment);
        (DownloadCode, DownloadCodePhoneNumber) = (_receiver?.DownloadCode, _receiver?.DownloadCodePhoneNumber);
        // The stored type is cast to AccessCodeType to find its picker position. A type missing
        // from CodeTypes gives -1, which Math.Max turns into 0 (not set). A new receiver starts at
        // NotSet.
        DownloadCodeTypeIndex = Math.Max(0, Array.IndexOf(SettingDestinationSignerEditPageViewModel.CodeTypes, (AccessCodeType)(_receiver?.DownloadCodeType ?? DownloadCodeType.NotSet)));
        // An edited receiver keeps its own sending options. A new one gets options built from the
        // template's documents, or from an empty list when the detail has none.
        ListDocuments = _receiver?.ListDocuments ?? TemplateRequestModel.SendingOptions(request.Detail.DocumentList ?? new());
        // The page was bound before the entries were filled.
        RaisePropertyChanged(string.Empty);
        return base.InitializeAsync(parameters);
    }
}
