using AgreeApp.Views.ViewModel.Authentication;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.UserRates;

/// <summary>
/// 感謝ポップアップ: shown after the first signature when the user found the app helpful; closing
/// it hands the completed signature back to the preview, as the signature-completed popup does.
/// </summary>
public class ThanksPopupViewModel : SignatureCompletedPageViewModel
{
    public ThanksPopupViewModel(INavigationService navigationService) : base(navigationService)
    {
    }
}
