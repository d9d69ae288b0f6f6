using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.Request;

/// <summary>
/// 送信者情報 reached from the final confirmation: "Done" goes back to it.
/// </summary>
public class TemplateSenderInfoEditPageViewModel : TemplateSenderInfoPageViewModel
{
    public TemplateSenderInfoEditPageViewModel(INavigationService navigationService) : base(navigationService)
    {
        IsEdit = true;
    }
}
