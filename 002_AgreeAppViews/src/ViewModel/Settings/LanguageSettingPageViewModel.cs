/*
 * Lets the user choose Japanese or English. InitializeAsync reads the stored code, "ja" by
 * default, and sets the backing field directly, so the initial selection does not count as a
 * change. Picking a different entry later stores the code, switches the culture to ja-JP or en-US,
 * and then navigates to home through NavigationShortcuts.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using AgreeApp.Logics.Infrastructure.Ioc;
using AgreeApp.Logics.Infrastructure.Network.Base;
using AgreeApp.Logics.Service.Interfaces.Authentication;
using AgreeApp.Logics.Service.Interfaces.Common;
using AgreeApp.Logics.Service.Interfaces.LoginBiometric;
using AgreeApp.Logics.Service.Interfaces.SignaturePad;
using AgreeApp.Views.Markup.Extension;
using AgreeApp.Views.ViewModel.Bases;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.Settings;

/// <summary>
/// 言語設定: the choice is stored under "Language" ("ja"/"en") as App reads it at start; the
/// culture and AppResources switch at once and home is rebuilt so every screen takes the new texts.
/// </summary>
public class LanguageSettingPageViewModel : ViewModelBase
{
    private readonly INavigationService _navigationService;
    private readonly IStorageService _storageService;

    public LanguageSettingPageViewModel(INavigationService navigationService, IStorageService storageService)
    {
        _navigationService = navigationService;
        _storageService = storageService;
    }

    /// <summary>
    /// Each Value is the code stored under "Language". ChangeLanguageAsync maps any code other than
    /// "ja" to en-US.
    /// </summary>
    public List<SettingOption<string>> Languages { get; } = new() { new("ja", "日本語"), new("en", "English") };

    private SettingOption<string> _selectedLanguage;
    public SettingOption<string> SelectedLanguage
    {
        get => _selectedLanguage;
        set
        {
            var previous = _selectedLanguage;
            // A change from no selection (previous is null) or to no selection is ignored.
            // SetProperty gives false for the same entry, so picking the current language again
            // does nothing.
            if (SetProperty(ref _selectedLanguage, value) && previous != null && value != null)
            {
                // Started without awaiting because a property setter cannot await.
                _ = ChangeLanguageAsync(value.Value);
            }
        }
    }

    private DelegateCommand _goBackCommand;
    public DelegateCommand GoBackCommand => _goBackCommand ??= new DelegateCommand(async () => await _navigationService.GoBackAsync());

    public override async Task InitializeAsync(INavigationParameters parameters)
    {
        var language = await _storageService.GetOrCreateAsync("Language", "ja");
        // A stored code that matches no entry falls back to the first entry, Japanese.
        _selectedLanguage = Languages.FirstOrDefault(l => l.Value == language) ?? Languages[0];
        RaisePropertyChanged(nameof(SelectedLanguage));
    }

    private async Task ChangeLanguageAsync(string language)
    {
        await _storageService.SetAsync("Language", language);
        var culture = new CultureInfo(language == "ja" ? "ja-JP" : "en-US");
        Thread.CurrentThread.CurrentUICulture = culture;
        Thread.CurrentThread.CurrentCulture = culture;
        // The Default properties apply to threads that have not set their own culture. The
        // Thread.CurrentThread lines above change the current thread at once.
        CultureInfo.DefaultThreadCurrentCulture = culture;
        CultureInfo.DefaultThreadCurrentUICulture = culture;
        AppResources.Culture = culture;

        await NavigationShortcuts.GoToHomePageAsync(RequestBase.CurrentLoginId, _storageService, Ioc.Current.Resolve<IExtendedPageDialogService>(),
            _platformInfoService, Ioc.Current.Resolve<IBiometricAuthenticationService>(), Ioc.Current.Resolve<IAuthenticateService>(),
            Ioc.Current.Resolve<ISignatureService>());
    }
}
