using AgreeApp.Views.ViewModel.Bases;
using Prism.Commands;

namespace AgreeApp.Views.ViewModel.Request;

/// <summary>
/// 送信完了 popup: closing it goes back to the final confirmation, which then shows the document list.
/// </summary>
public class TemplateCompletePopupViewModel : PopupViewModelBase
{
    public DelegateCommand CloseCommand => new(async () => await CloseAsync(true));
}
