using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.Request;

/// <summary>
/// 入力者情報 reached from the final confirmation: "Done" goes back to it.
/// </summary>
public class TemplateInputInformationEditPageViewModel : TemplateInputInformationPageViewModel
{
    public TemplateInputInformationEditPageViewModel(INavigationService navigationService) : base(navigationService)
    {
        IsEdit = true;
    }
}
