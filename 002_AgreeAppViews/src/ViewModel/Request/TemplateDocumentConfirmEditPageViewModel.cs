using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.Request;

/// <summary>
/// 書類確認 reached from the final confirmation: shows the request's documents and goes back.
/// </summary>
public class TemplateDocumentConfirmEditPageViewModel : TemplateDocumentConfirmPageViewModel
{
    public TemplateDocumentConfirmEditPageViewModel(INavigationService navigationService) : base(navigationService)
    {
        IsEdit = true;
    }
}
