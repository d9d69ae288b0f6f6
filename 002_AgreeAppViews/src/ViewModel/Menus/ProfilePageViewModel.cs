/*
 * Shows the user's profile and one imprint image. LoadAsync runs on each navigation to the page:
 * it fetches the user by the stored UserId, copies the fields into bindable properties, and
 * updates the user name in MemoryStorage. It then fetches the signatures to pick the image and
 * count them. EditCommand hands the loaded user, the image and the count to the edit page. A
 * CancellationTokenSource shared between loads lets a new load cancel one still running.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AgreeApp.Logics.ApiDefinitions.Profile;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Service.Interfaces.FireBaseAnalytics;
using AgreeApp.Logics.Service.Interfaces.Profile;
using AgreeApp.Logics.Service.Interfaces.SignaturePad;
using AgreeApp.Logics.Util;
using AgreeApp.Views.Model.Homes;
using AgreeApp.Views.ViewModel.Bases;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.Menus;

/// <summary>
/// プロフィール: the user's data (/sp/user/search) and imprint (/sp/signature/get; the default one,
/// else the first), reloaded each time the screen shows, e.g. after the profile was edited.
/// </summary>
public class ProfilePageViewModel : ViewModelBase
{
    private readonly INavigationService _navigationService;
    private readonly IProfileService _profileService;
    private readonly ISignatureService _signatureService;
    private readonly IAnalyticsService _analyticsService;
    /// <summary>
    /// Recreated by each LoadAsync after the previous one is cancelled.
    /// </summary>
    private CancellationTokenSource _cts;
    /// <summary>
    /// Null until a load succeeds and returns a user; EditCommand does nothing while it is null.
    /// </summary>
    private UserInfo _userInfo;

    public ProfilePageViewModel(INavigationService navigationService, IProfileService profileService, ISignatureService signatureService,
        IAnalyticsService analyticsService)
    {
        _navigationService = navigationService;
        _profileService = profileService;
        _signatureService = signatureService;
        _analyticsService = analyticsService;
    }

    private string _name;
    public string Name { get => _name; set => SetProperty(ref _name, value); }

    private string _mailAddress;
    public string MailAddress { get => _mailAddress; set => SetProperty(ref _mailAddress, value); }

    private string _companyName;
    public string CompanyName { get => _companyName; set => SetProperty(ref _companyName, value); }

    private string _belong;
    public string Belong { get => _belong; set => SetProperty(ref _belong, value); }

    private string _roleName;
    public string RoleName { get => _roleName; set => SetProperty(ref _roleName, value); }

    private ImageSource _imprintImage;
    public ImageSource ImprintImage { get => _imprintImage; set => SetProperty(ref _imprintImage, value); }

    private int _countSignature;
    public int CountSignature { get => _countSignature; set => SetProperty(ref _countSignature, value); }

    private DelegateCommand _goBackCommand;
    public DelegateCommand GoBackCommand => _goBackCommand ??= new DelegateCommand(async () => await _navigationService.GoBackAsync());

    private DelegateCommand _editCommand;
    /// <summary>
    /// Opens the profile edit with what EditProfilePageViewModel reads: the flag under this
    /// screen's key, the user and imprint image in "EditProfileUserInfo", the imprint count.
    /// </summary>
    public DelegateCommand EditCommand => _editCommand ??= new DelegateCommand(async () =>
    {
        if (IsBusy || _userInfo == null)
            return;

        IsBusy = true;
        // The list holds the user first and the imprint image second, when there is one, so it has
        // one or two items.
        var userInfo = new List<object> { _userInfo };
        if (ImprintImage != null)
        {
            userInfo.Add(ImprintImage);
        }
        // The first key is "ProfilePageViewModel", which tells the edit page where it was opened
        // from.
        await _navigationService.PushAsync<EditProfilePageViewModel>(new NavigationParameters
        {
            { nameof(ProfilePageViewModel), true },
            { "EditProfileUserInfo", userInfo },
            { "EditProfileCountSignature", CountSignature },
        });
        IsBusy = false;
    });

    /// <summary>
    /// The page reloads on every navigation to it, including the return from the edit page, so
    /// edits show without further code.
    /// </summary>
    public override async void OnNavigatedTo(INavigationParameters parameters)
    {
        base.OnNavigatedTo(parameters);
        Views.Util.FirebaseUtil.LogScreenViewIfNeed(parameters, _analyticsService, "profile_screen");
        await LoadAsync();
    }

    public override async Task LoadAsync()
    {
        // Cancels a load that is still running, so its results cannot overwrite those of this
        // newer load.
        _cts?.Cancel();
        _cts = new CancellationTokenSource();

        // Searches by the UserId held in MemoryStorage and uses the first user in the result list.
        var userDto = await _profileService.GetAllUsers(new UserSearchRequest { UserId = MemoryStorage.Instance.UserId }, _cts.Token);
        if (!userDto.IsStatusOk)
        {
            await ProcessErrorAsync(userDto);
            return;
        }
        _userInfo = userDto.Result?.ListUsers?.FirstOrDefault();
        if (_userInfo != null)
        {
            // Also writes the name to MemoryStorage, which the menu reads in OnAppearing, so an
            // edited name shows there too.
            Name = MemoryStorage.Instance.UserName = _userInfo.Name;
            MailAddress = _userInfo.Email;
            CompanyName = _userInfo.OrganizeName;
            Belong = _userInfo.Division;
            // RoleName becomes null when the role value matches none of the known roles.
            RoleName = UserRoleModel.GetUserRole(UserRoleModel.GetUserRoles(), _userInfo.Role)?.RoleName;
        }

        var signatureDto = await _signatureService.GetSignature(SignatureIncludingData.Include, _cts.Token);
        // If this call fails, the user fields set above stay shown, but the image and count keep
        // their earlier values.
        if (!signatureDto.IsStatusOk)
        {
            await ProcessErrorAsync(signatureDto);
            return;
        }
        var defaultImprintId = await _signatureService.GetDefaultImprintId();
        // Example: signatures A and B with default Id B gives B. With a default Id that matches
        // neither, it gives A. With no signatures it gives null, and the image is cleared.
        var imprint = signatureDto.Signatures.FirstOrDefault(s => s.Id == defaultImprintId) ?? signatureDto.Signatures.FirstOrDefault();
        ImprintImage = imprint?.SignatureImageSource;
        // This count is what EditCommand passes on as "EditProfileCountSignature".
        CountSignature = signatureDto.Signatures.Count;
    }
}
