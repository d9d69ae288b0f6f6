/*
 * Backs the profile edit screen: it shows the user's name, mail, company, division, role and
 * default seal (imprint), and lets the user change the name, division, role and seal.
 * OnNavigatedTo is the hub: it loads the starting UserInfo and seal image from the profile screen,
 * and takes back values from the text-input, imprint-creation, imprint-selection and signature-pad
 * screens. Seal creation from a camera or photo-library image goes through MediaFileToBase64 and
 * RegisterImprintAsync, which cache the new signature id. DoneCommand sends only the changed
 * fields, applies any cached signature id as the default imprint, and then returns to the previous
 * page.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AgreeApp.Logics.ApiDefinitions.Profile;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Network.Base;
using AgreeApp.Logics.Service.Interfaces.Common;
using AgreeApp.Logics.Service.Interfaces.FireBaseAnalytics;
using AgreeApp.Logics.Service.Interfaces.MenuTablet;
using AgreeApp.Logics.Service.Interfaces.Permission;
using AgreeApp.Logics.Service.Interfaces.Profile;
using AgreeApp.Logics.Service.Interfaces.SignaturePad;
using AgreeApp.Logics.Util;
using AgreeApp.Views.Markup.Extension;
using AgreeApp.Views.Model;
using AgreeApp.Views.Model.Homes;
using AgreeApp.Views.ViewModel.Bases;
using AgreeApp.Views.ViewModel.Imprints;
using Microsoft.Maui.Controls;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;

namespace AgreeApp.Views.ViewModel.Menus
{
    /// <summary>
    /// <see cref="EditProfilePageViewModel"/>
    /// </summary>
    public class EditProfilePageViewModel : ViewModelBase, IMediaForeground
    {
        #region NOTE: -- DEFINITION

        /// <summary>
        /// Each of the three sources belongs to one kind of request and is cancelled before a new
        /// request of that kind starts, so only the latest call of each kind is left running.
        /// </summary>
        private CancellationTokenSource _ctsProfile = null;
        private CancellationTokenSource _ctsUpdateProfile = null;
        private CancellationTokenSource _ctsGetSignature = null;

        private readonly INavigationService _navigationService;
        private readonly IProfileService _profileService;
        private readonly IPageDialogService _pageDialogService;
        private readonly IStorageService _storageService;
        private readonly ISignatureService _signatureService;
        private readonly IEncryptionService _encryptionService;
        private readonly IPlatformInfoService _platformInfoService;
        private readonly IAnalyticsService _analyticsService;
        private readonly IMenuTabletService _menuTabletService;
        private readonly IPermissionService _permissionService;
        /// <summary>
        /// The UserInfo received from the profile screen; DoneCommand compares the edited values
        /// with it and needs it set before it runs.
        /// </summary>
        private UserInfo _userInfoOld;
        /// <summary>
        /// Signature id to make the default imprint on Done; filled from a selected imprint's id or
        /// from a successful registration.
        /// </summary>
        public string _signatureIdCached;
        
        #endregion

        #region NOTE: -- PROPERTIES

        /// <summary>
        /// 役職一覧データ
        /// </summary>
        private List<UserRoleModel> _userRoleModels = UserRoleModel.GetUserRoles();
        /// <summary>
        /// Built once per view model from UserRoleModel.GetUserRoles; OnNavigatedTo looks up the
        /// current role in this list.
        /// </summary>
        public List<UserRoleModel> UserRoleModels => _userRoleModels;

        private string _name;
        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }
        
        private string _mailAddress;
        public string MailAddress
        {
            get => _mailAddress;
            set => SetProperty(ref _mailAddress, value);
        }

        private string _companyName;
        public string CompanyName
        {
            get => _companyName;
            set => SetProperty(ref _companyName, value);
        }

        private string _belong;
        public string Belong
        {
            get => _belong;
            set => SetProperty(ref _belong, value);
        }

        private UserRoleModel _roleSelected;
        public UserRoleModel RoleSelected
        {
            get => _roleSelected;
            set => SetProperty(ref _roleSelected, value);
        }
        
        private bool _canSelectRole;
        public bool CanSelectRole
        {
            get => _canSelectRole;
            set => SetProperty(ref _canSelectRole, value);
        }

        private string _timezone;

        public string Timezone
        {
            get => _timezone;
            set => SetProperty(ref _timezone, value);
        }

        #endregion

        #region NOTE: -- COMMANDS

        private DelegateCommand _goBackCommand;
        /// <summary>
        /// IsBusy guards against a second tap while the back navigation is still running.
        /// </summary>
        public DelegateCommand GoBackCommand =>
            _goBackCommand ??= new DelegateCommand(async () =>
            {
                if (IsBusy) return;
                IsBusy = true;
                await _navigationService.GoBackAsync();
                IsBusy = false;
            });

        /// <summary>
        /// 完了ボタンタップコマンド
        /// </summary>
        private DelegateCommand _nameCommand;
        public DelegateCommand DoneCommand =>
            _nameCommand ??= new DelegateCommand(async () =>
            {
                if (IsBusy) return;
                IsBusy = true;
                _ctsUpdateProfile?.Cancel();
                _ctsUpdateProfile = new CancellationTokenSource();

                // The request starts with the user id from MemoryStorage; a field left null means
                // that field is unchanged.
                var request = new UserUpdateRequest()
                {
                    UserId = MemoryStorage.Instance.UserId,
                };
                // Only edited values are sent: if Name still equals the original, Name is null in
                // the request; the same holds for Division and Role.
                request.Name = _userInfoOld.Name != Name ? Name : null;
                request.Division = _userInfoOld.Division != Belong ? Belong : null;
                // With no role selected, RoleSelected?.UserRole is null, so Role is null too
                // unless the original role was also null.
                request.Role = (_userInfoOld.Role == RoleSelected?.UserRole) ? null : RoleSelected?.UserRole;
                
                var response = await _profileService.UpdateUser(request, _ctsUpdateProfile.Token);
                switch (response.ConnectionResult)
                {
                    case ConnectionResult.Succeeded:
                        // After a successful update, one analytics event is logged for each field
                        // that differs from the original.
                        if (response.IsStatusOk)
                        {
                            // Log personal información events
                            if (_userInfoOld.Name != Name)
                            {
                                _analyticsService.LogUserAction("edit_profile_screen", "user_name_updated");
                            }
                            if (_userInfoOld.Division != Belong)
                            {
                                _analyticsService.LogUserAction("edit_profile_screen", "division_updated");
                            }
                            if (_userInfoOld.Role != RoleSelected?.UserRole)
                            {
                                _analyticsService.LogUserAction("edit_profile_screen", "role_updated");
                            }
                            
                            // The seal chosen or registered on this screen becomes the default
                            // imprint only after the profile update has succeeded.
                            if (!string.IsNullOrEmpty(_signatureIdCached))
                            {
                                await _signatureService.SetDefaultImprint(_signatureIdCached);
                            }
                            
                            // The tablet menu flyout is asked to refresh before the page is left.
                            _menuTabletService.RequestUpdateUIFlyout("RefreshFlyoutEvent");
                            await _navigationService.GoBackAsync();
                        }
                        else
                        {
                            if (!response.IsStatusOk)
                            {
                                // Status errors go to the base class's ProcessErrorAsync; a failed
                                // connection does nothing here, and in both cases the user stays
                                // on the page.
                                await ProcessErrorAsync(response);
                            }
                        }

                        break;
                    case ConnectionResult.Failed:
                        break;
                }
            
                IsBusy = false;
            });

        /// <summary>
        /// Decides whether the role picker is enabled: only Manager and ManagerAndSigner return
        /// true; every other role and null return false.
        /// </summary>
        private bool CheckRole(UserRole? userRole)
        {
            if (userRole == null) return false;
            switch (userRole)
            {
                case UserRole.Manager:
                case UserRole.ManagerAndSigner:
                    return true;
                case UserRole.DocsManager:
                case UserRole.DocsManagerAndSigner:
                case UserRole.DocsViewer:
                case UserRole.Signer:
                    return false;
                case null:
                default:
                    return false;
            }
        }
        
        /// <summary>
        /// 項目タップコマンド
        /// </summary>
        private DelegateCommand<string> _itemTappedCommmand;
        public DelegateCommand<string> ItemTappedCommmand =>
            _itemTappedCommmand ??= new DelegateCommand<string>(async parameter =>
            {
                if (IsBusy) return;
                IsBusy = true;
                // The parameter is compared with localized labels, so the view must pass the
                // AppResources.Name or AppResources.Belong text; any other value navigates
                // nowhere.
                if (parameter.Equals(AppResources.Name))
                {
                    var name = Name;
                    // The current value goes to the shared input page under this key, and
                    // OnNavigatedTo reads a value back under the same key.
                    var navParams = new NavigationParameters
                    {
                        { "EditProfileInputName", name },
                    };
                    await _navigationService.NavigateAsync("EditProfileInputPageViewModel", navParams);
                }
                else if (parameter.Equals(AppResources.Belong))
                {
                    var division = Belong;
                    var navParams = new NavigationParameters
                    {
                        { "EditProfileInputDivision", division },
                    };
                    await _navigationService.NavigateAsync("EditProfileInputPageViewModel", navParams);
                }
                IsBusy = false;
            });
        
        
        private DelegateCommand _createNewCommand;
        public DelegateCommand CreateNewCommand =>
            _createNewCommand ??= new DelegateCommand(async () =>
            {
                if (IsBusy) return;
                IsBusy = true;
            
                _analyticsService.LogUserAction("edit_profile_screen", "button_create_seal");
                
                // The action sheet returns the label of the tapped button; Cancel matches none of
                // the three checks below, so nothing happens.
                var answer = await _pageDialogService.DisplayActionSheetAsync(null, AppResources.Cancel, null,
                    AppResources.CreateImprint, AppResources.TakeWithACamera, AppResources.SelectFromPhotoLibrary);
                if (answer == AppResources.CreateImprint)
                {
                    // The creation screen is opened in Normal state with the flag asking it to
                    // update the default imprint.
                    var navParams = new NavigationParameters
                    {
                        {"KeyCreationImprintState", CreationImprintState.Normal},
                        {ParameterKey.KeyRequireUpdateDefaultImprint, true},
                    };
                    await _navigationService.PushAsync<CreationImprintPageViewModel>(navParams);
                }
                if (answer == AppResources.TakeWithACamera)
                {
                    // A null photo means the user cancelled the camera or picker, so nothing is
                    // registered.
                    var photo = await MediaPickerHelper.TakePhotoAsync();
                    if (photo != null)
                    {
                        await MediaFileToBase64(photo, true);
                    }
                }
                if ( answer == AppResources.SelectFromPhotoLibrary)
                {
                    var photo = await MediaPickerHelper.PickPhotoAsync();
                    if ( photo != null)
                    {
                        await MediaFileToBase64(photo, false);
                    } 
                }
                
                IsBusy = false;

            });

        
        private DelegateCommand _selectImprintCommand;
        /// <summary>
        /// Opens the registered imprints; the one chosen comes back in OnNavigatedTo.
        /// </summary>
        public DelegateCommand SelectImprintCommand =>
            _selectImprintCommand ??= new DelegateCommand(async () =>
            {
                if (IsBusy) return;
                IsBusy = true;
                await _navigationService.PushAsync<SelectRegisterImprintPageViewModel>();
                IsBusy = false;
            });

        /// <summary>
        /// The string converts implicitly to a file-based ImageSource, so the "avatar" image is
        /// shown until a seal is loaded.
        /// </summary>
        private ImageSource _imprintImage = "avatar";
        public ImageSource ImprintImage
        {
            get => _imprintImage;
            set => SetProperty(ref _imprintImage, value);
        }
        
        /// <summary>
        /// Nullable, and left null until some value is assigned with setNew; adding to null leaves
        /// it null.
        /// </summary>
        private int? _countCurrentSignature;
        public int? CountCurrentSignature
        {
            get { return _countCurrentSignature; }
            set { SetProperty(ref _countCurrentSignature, value); }
        }
        #endregion
        
        #region NOTE : -- CONSTRUCTOR
        public EditProfilePageViewModel(INavigationService navigationService, IPageDialogService pageDialogService,
            IProfileService profileService, ISignatureService signatureService, IPlatformInfoService platformInfoService, IAnalyticsService analyticsService,
            IEncryptionService encryptionService, IStorageService storageService, IMenuTabletService menuTabletService,
            IPermissionService permissionService)
        {
            _navigationService = navigationService;
            _pageDialogService = pageDialogService;
            _profileService = profileService;
            _signatureService = signatureService;
            _platformInfoService = platformInfoService;
            _analyticsService = analyticsService;
            _encryptionService = encryptionService;
            _storageService = storageService;
            _menuTabletService = menuTabletService;
            _permissionService = permissionService;
        }

        #endregion

        #region NOTE: -- FUNCTION
        /// <summary>
        /// No page-specific setup; all loading happens in OnNavigatedTo.
        /// </summary>
        public override async Task InitializeAsync(INavigationParameters parameters)
        {
            await base.InitializeAsync(parameters);
        }
        
        public async override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            
            Views.Util.FirebaseUtil.LogScreenViewIfNeed(parameters, _analyticsService, "edit_profile_screen");
            
            if (parameters.ContainsKey("EditProfileInputName"))
            {
                var name = parameters.GetValue<string>("EditProfileInputName");
                // Whitespace is trimmed, and a blank return keeps the current value: "  Taro "
                // becomes "Taro", while "   " leaves Name as it was.
                Name = string.IsNullOrEmpty(name?.Trim()) ? Name : name?.Trim();
            }
            if (parameters.ContainsKey("EditProfileInputDivision"))
            {
                var division = parameters.GetValue<string>("EditProfileInputDivision");
                Belong = string.IsNullOrEmpty(division?.Trim()) ? Belong : division?.Trim();
            }
    
            // Any return from the seal or signature screens goes through the shared handler, which
            // may also refresh the count from the server.
            if (parameters.ContainsKey("KeyImprintToSelectImprintPage") || parameters.ContainsKey("KeyFromToSignaturePad") || parameters.ContainsKey("TotalSignatures") || parameters.ContainsKey("KeyFromToSignaturePad"))
            {
                await ProgressGoBackFromCrateSignatureScreen(parameters);
            }
            
            // The first visit from the profile screen carries this key; its payload is a mixed
            // list under "EditProfileUserInfo" that holds a UserInfo and possibly an ImageSource,
            // each found by its type.
            if (parameters.ContainsKey("ProfilePageViewModel"))
            {
                var lists = parameters.GetValue<List<object>>("EditProfileUserInfo");

                if (lists != null)
                {
                    var userInfo = lists.FirstOrDefault(t => t is UserInfo) as UserInfo;
                    if (userInfo != null)
                    {
                        _userInfoOld = userInfo;
                        Name = userInfo.Name;
                        MailAddress = userInfo.Email;
                        CompanyName = userInfo.OrganizeName;
                        Belong = userInfo.Division;
                        // The role is matched against UserRoleModels, and that role alone decides
                        // whether the picker can be used.
                        RoleSelected = UserRoleModel.GetUserRole(UserRoleModels, userInfo.Role);
                        CanSelectRole = CheckRole(RoleSelected?.UserRole);
                    }
                    var source = lists.FirstOrDefault(t => t is ImageSource) as ImageSource;
                    // An empty image source is skipped so the "avatar" placeholder stays.
                    if (source != null && !source.IsEmpty)
                    {
                        ImprintImage = source;
                        UpdateCountCurrentSignature(1);
                    }
                }
                
                Timezone = MemoryStorage.Instance.Timezone;
                // An explicit count from the profile screen replaces whatever the increment above
                // produced.
                if (parameters.TryGetValue("EditProfileCountSignature", out int value))
                {
                    UpdateCountCurrentSignature(value, true);
                }
            }
        }

        /// <summary>
        /// Applies values returned by the seal screens; isContain records whether any of them
        /// carried usable data.
        /// </summary>
        private async Task ProgressGoBackFromCrateSignatureScreen(INavigationParameters parameters)
        {
            var isContain = false;
            if (parameters.ContainsKey("KeyImprintToSelectImprintPage"))
            {
                ImprintImage = parameters.GetValue<ImageSource>("KeyImprintToSelectImprintPage");
                isContain = true;
                UpdateCountCurrentSignature(1);
            }
            
            // A signature-pad image counts only if it is present and not empty.
            if (parameters.TryGetValue("KeyFromToSignaturePad", out ImageSource signatureImage) && signatureImage != null && !signatureImage.IsEmpty)
            {
                ImprintImage = signatureImage;
                isContain = true;
                UpdateCountCurrentSignature(1);
            }
            
            // A negative total is ignored; for example, -1 leaves the count unchanged and, with no
            // image returned, leads to a fetch from the server.
            if (parameters.TryGetValue("TotalSignatures", out int totalSignatures) && totalSignatures >= 0)
            {   
                UpdateCountCurrentSignature(totalSignatures, true);
                isContain = true;
            }
            
            // A selected imprint id is cached only when an image or total came back with it.
            if (isContain && parameters.TryGetValue("KeyImprintToSelectId", out string keyImprintToSelectId))
            {
                _signatureIdCached = keyImprintToSelectId;
            }
            
            // When nothing usable came back, the signature count is fetched from the server
            // instead.
            await (isContain ? Task.CompletedTask : AllowCanSelectSignatureIfNeed());
        }

        private async Task AllowCanSelectSignatureIfNeed()
        {
            _ctsGetSignature?.Cancel();
            _ctsGetSignature = new CancellationTokenSource();
            // SignatureIncludingData.NotInclude is passed because only the number of signatures is used
            // here.
            var response = await _signatureService.GetSignature(SignatureIncludingData.NotInclude, _ctsGetSignature.Token);
            switch (response.ConnectionResult)
            {
                case ConnectionResult.Succeeded:
                    if (response.IsStatusOk)
                    {
                        // The count is set, not added, from the number of signatures the server
                        // lists.
                        UpdateCountCurrentSignature(response.Signatures.Count(), true);
                    }
                    else
                    {
                        if (!response.IsStatusOk)
                        {
                            await ProcessErrorAsync(response);
                        }
                    }

                    break;
                case ConnectionResult.Failed:
                    break;
            }
        }
        
        /// <summary>
        /// MediaFileを「Base64」に変換後、サーバーに送信
        /// </summary>
        private async Task MediaFileToBase64(MediaFile photo, bool isCamera)
        {
            // Only a photo that yields an ImageSource is registered; the preview image and the
            // base64 data come from the same file.
            if (photo != null && photo.TryGetImageSource(out var image))
            {
                // Base64
                var base64Image = photo.ImageBase64;
                // The base64 data goes through the platform service's orientation adjustment
                // before upload.
                base64Image = _platformInfoService.AdjsutOrentionImageWithExtensionFile(base64Image);
                
                // サーバーに送信
                await RegisterImprintAsync(image, base64Image, "noname", null, isCamera);
            }
        }
        
        /// <summary>
        /// The previous registration request is cancelled before the null-data check, so a call
        /// with null data still cancels it.
        /// </summary>
        private async Task RegisterImprintAsync(ImageSource image, string data, string fileName, string signatureId, bool isCamera)
        {
            _ctsProfile?.Cancel();
            _ctsProfile = new CancellationTokenSource();

            if (data == null)
            {
                return;
            }
            var response = await _signatureService.RegisterImprint(data, fileName, _ctsProfile.Token);
            switch (response.ConnectionResult)
            {
                case ConnectionResult.Succeeded:
                    if (response.IsStatusOk)
                    {
                        // On success the new id is cached for DoneCommand, and the preview and
                        // count are updated.
                        _signatureIdCached = response?.SignatureId;
                        ImprintImage = image;
                        UpdateCountCurrentSignature(1);
                        // A camera photo logs both "camera_seal" and "image_seal"; a library photo
                        // logs only "image_seal".
                        if (isCamera)
                        {
                            _analyticsService.LogCreateSeal("camera_seal");
                        }
                        _analyticsService.LogCreateSeal("image_seal");
                    }
                    else
                    {
                        if (!response.IsStatusOk)
                        {
                            // Statuses "62" and "1001" show the maximum-signatures message, "15"
                            // shows the file-size message, and any other status goes to
                            // ProcessErrorAsync.
                            if (response.Status == "62" || response.Status == "1001")
                            {
                                await _pageDialogService.DisplayAlertAsync("", AppResources.MaximumRegisterSignaturesMessage, null, AppResources.CloseDialogButton);
                            }
                            else if (response.Status == "15")
                            {
                                await _pageDialogService.DisplayAlertAsync("", AppResources.FileSizeTooLargeMessage, null, AppResources.CloseDialogButton);
                            }
                            else
                            {
                                await ProcessErrorAsync(response);
                            }
                        }
                    }
                    break;
                case ConnectionResult.Failed:
                    break;
            }
        }

        /// <summary>
        /// Update lại trạng thái của số lượng hình ảnh đã tạo
        /// </summary>
        /// <param name="addValue">Giá trị mà bạn muốn cộng thêm</param>
        /// <param name="setNew">Gán giá trị mới thay vì cộng thêm</param>
        public void UpdateCountCurrentSignature(int addValue, bool setNew = false)
        {
            // With setNew the value replaces the count; otherwise it is added: from 3, adding 1
            // gives 4, while setNew with 5 gives 5.
            if (setNew)
            {
                CountCurrentSignature = addValue;
            }
            else
            {
                CountCurrentSignature += addValue;
            }
        }

        #endregion
    }
}
