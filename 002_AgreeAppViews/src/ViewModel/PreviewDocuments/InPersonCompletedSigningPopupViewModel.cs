using AgreeApp.Views.ViewModel.Authentication;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.PreviewDocuments;

/// <summary>
/// 対面署名の完了ポップアップ: closing it tells the preview underneath that the signature is complete,
/// as the signature-completed popup does.
/// </summary>
public class InPersonCompletedSigningPopupViewModel : SignatureCompletedPageViewModel
{
    public InPersonCompletedSigningPopupViewModel(INavigationService navigationService) : base(navigationService)
    {
    }
}
