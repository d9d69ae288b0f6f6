namespace AgreeApp.Views.ViewModel.Common;

/// <summary>
/// The in-app browser shown in a SecureWebView; it takes the same parameters as WebViewPageViewModel.
/// </summary>
public class SecureWebViewPageViewModel : WebViewPageViewModel
{
    public SecureWebViewPageViewModel(Prism.Navigation.INavigationService navigationService) : base(navigationService)
    {
    }
}
