using AgreeApp.Logics.Configurations;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.MyNumber;

/// <summary>
/// マイナンバー画面: how to sign with the individual-number card; Next goes to the PIN entry.
/// In: the document detail's parameters ("MyNumber", sign keys, "KeySubmenu").
/// </summary>
public class MyNumberIntroPageViewModel : MyNumberViewModelBase
{
    public MyNumberIntroPageViewModel(INavigationService navigationService) : base(navigationService)
    {
    }

    public bool VisibleBottomButton => true;

    public bool VisibleButtonHelpLink => true;

    private DelegateCommand _nextCommand;
    public DelegateCommand NextCommand => _nextCommand ??= new DelegateCommand(async () =>
        await _navigationService.PushAsync<MyNumberPasswordPageViewModel>(Forward()));

    private DelegateCommand _myNumberHelpLinkCommand;
    public DelegateCommand MyNumberHelpLinkCommand => _myNumberHelpLinkCommand ??= new DelegateCommand(async () =>
        await OpenUrl(_navigationService, UrlConfig.MyNumberHelpLink));

    public override async void OnNavigatedTo(INavigationParameters parameters)
    {
        base.OnNavigatedTo(parameters);
        // The locked card's screen closes the card flow back to the document.
        if (parameters.ContainsKey("KeyMyNumberClose"))
            await _navigationService.PopAsync();
    }
}
