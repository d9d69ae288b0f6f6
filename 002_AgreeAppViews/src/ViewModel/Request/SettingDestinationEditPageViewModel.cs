using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.Request;

/// <summary>
/// 宛先情報 reached from the final confirmation: "Done" goes back to it.
/// </summary>
public class SettingDestinationEditPageViewModel : SettingDestinationInfoPageViewModel
{
    public SettingDestinationEditPageViewModel(INavigationService navigationService) : base(navigationService)
    {
        IsEdit = true;
    }
}
