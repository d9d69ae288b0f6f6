using AgreeApp.Logics.Configurations;
using AgreeApp.Logics.Util;
using AgreeApp.Views.ViewModel.Bases;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.UserRates;

/// <summary>
/// お問い合わせポップアップ: shown after the first signature when the user did not find the app
/// helpful; offers the feedback form, and closing it hands the completed signature back to the preview.
/// </summary>
public class ContactPopupViewModel : PopupViewModelBase
{
    private readonly INavigationService _navigationService;

    public ContactPopupViewModel(INavigationService navigationService)
    {
        _navigationService = navigationService;
    }

    private DelegateCommand _contactCommand;
    public DelegateCommand ContactCommand => _contactCommand ??= new DelegateCommand(async () =>
        await OpenUrl(_navigationService, LanguageUtil.CurrentLanguage == "ja" ? UrlConfig.Feedback : UrlConfig.FeedbackEn));

    private DelegateCommand _closeCommand;
    public DelegateCommand CloseCommand => _closeCommand ??= new DelegateCommand(async () =>
    {
        if (IsBusy) return;
        IsBusy = true;
        await _navigationService.PopAsync(new NavigationParameters { { "SignatureCompleted", true } });
        IsBusy = false;
    });
}
