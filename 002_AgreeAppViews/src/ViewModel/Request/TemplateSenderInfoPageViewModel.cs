/*
 * Fills in the sender step of a template request. On load, a request that already has a sender
 * name keeps its values. Otherwise the logged-in user is looked up through the profile service,
 * and the stored user name is used if that fails. NextCommand writes the trimmed values back onto
 * the shared request and goes on, or goes back in edit mode. The load task is kept so that the
 * page's later ShowLoading call can hold the busy cursor until the load ends.
 */
using AgreeApp.Logics.ApiDefinitions.Profile;
using AgreeApp.Logics.Infrastructure.Ioc;
using AgreeApp.Logics.Service.Interfaces.Profile;
using AgreeApp.Logics.Util;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.Request;

/// <summary>
/// 送信者情報: the sender's name (required) and department, at first those of the logged-in user.
/// </summary>
public class TemplateSenderInfoPageViewModel : TemplateRequestViewModelBase
{
    /// <summary>
    /// Task of the latest LoadAsync. It stays null until the first load starts, and ShowLoading
    /// treats null as already finished.
    /// </summary>
    private Task _loading;
    private string _senderName;
    private string _senderDepartment;

    public TemplateSenderInfoPageViewModel(INavigationService navigationService) : base(navigationService)
    {
    }

    public string SenderName
    {
        get => _senderName;
        set
        {
            SetProperty(ref _senderName, value);
            // The Next button's enabled state depends on the name, so it is raised again with
            // every change.
            RaisePropertyChanged(nameof(IsEnabledButtonNext));
        }
    }

    public string SenderDepartment
    {
        get => _senderDepartment;
        set => SetProperty(ref _senderDepartment, value);
    }

    public bool IsRequired => true;

    public bool IsEnabledButtonNext => !string.IsNullOrWhiteSpace(SenderName);

    public DelegateCommand NextCommand => new(async () =>
    {
        if (!IsEnabledButtonNext)
            return;
        Request.SenderName = SenderName.Trim();
        Request.SenderDepartment = SenderDepartment?.Trim();
        await NextOrBackAsync<SettingDestinationInfoPageViewModel>();
    });

    /// <summary>
    /// The page asks for the loading overlay once it has its size; it stays until the sender is loaded.
    /// </summary>
    public new async void ShowLoading()
    {
        ShowBusyCursor();
        await (_loading ?? Task.CompletedTask);
        HideBusyCursor();
    }

    /// <summary>
    /// The task is stored before it is returned, so a ShowLoading call made while it runs waits for
    /// this same load.
    /// </summary>
    public override Task LoadAsync() => _loading = LoadSenderAsync();

    private async Task LoadSenderAsync()
    {
        // When the request already carries a sender name, both fields are taken from it and the
        // server is not asked.
        if (Request.SenderName != null)
        {
            SenderName = Request.SenderName;
            SenderDepartment = Request.SenderDepartment;
            return;
        }
        var dto = await CallAsync(token => Ioc.Current.Resolve<IProfileService>().GetAllUsers(new UserSearchRequest { UserId = MemoryStorage.Instance.UserId }, token));
        // The search is narrowed by user ID, and the entry is still picked by ID. If the call
        // failed (CallAsync returns null after showing the error) or no listed user has this ID,
        // the name falls back to the one in MemoryStorage and the department stays null.
        var user = dto?.Result?.ListUsers?.FirstOrDefault(u => u.UserId == MemoryStorage.Instance.UserId);
        SenderName = user?.Name ?? MemoryStorage.Instance.UserName;
        SenderDepartment = user?.Division;
    }
}
