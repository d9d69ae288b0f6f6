/*
 * Lets the sender fill the template's insert items on copies, so the request keeps its old values
 * until Next. LoadAsync rebuilds ListInsertItems from Request.InsertItems and hooks each copy so
 * that any change re-evaluates IsEnabledButtonNext. NextCommand writes the trimmed values back by
 * item id and moves on.
 */
using System.Collections.ObjectModel;
using AgreeApp.Views.Model.Request;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.Request;

/// <summary>
/// 入力項目: the values the sender fills into the template's items; the required ones must be filled.
/// Reached from the final confirmation ("KeyIsEdit"), it goes back to it.
/// </summary>
public class TemplateConfirmSignaturePositionInputPageViewModel : TemplateRequestViewModelBase
{
    public TemplateConfirmSignaturePositionInputPageViewModel(INavigationService navigationService) : base(navigationService)
    {
        Title = AppResources.ConfirmSignaturePositionInputTitle;
    }

    public ObservableCollection<TemplateInsertItemModel> ListInsertItems { get; } = new();

    /// <summary>
    /// An item blocks Next only if it is required and its value is empty or whitespace. With no
    /// items at all, the button is enabled.
    /// </summary>
    public bool IsEnabledButtonNext => ListInsertItems.All(i => !i.IsRequired || !string.IsNullOrWhiteSpace(i.Value));

    public DelegateCommand NextCommand => new(async () =>
    {
        if (!IsEnabledButtonNext)
            return;
        // Each copy came from Request.InsertItems, so First finds its source by InsertItemId.
        foreach (var item in ListInsertItems)
            Request.InsertItems.First(i => i.InsertItemId == item.InsertItemId).Value = item.Value?.Trim();
        await NextOrBackAsync<TemplateConfirmationBeforeSendingPageViewModel>();
    });

    public override Task InitializeAsync(INavigationParameters parameters)
    {
        IsEdit = parameters.ContainsKey("KeyIsEdit");
        return base.InitializeAsync(parameters);
    }

    public override Task LoadAsync()
    {
        // Clearing first keeps a reload from doubling the rows and drops edits that were not
        // confirmed with Next.
        ListInsertItems.Clear();
        foreach (var item in Request.InsertItems)
        {
            var copy = new TemplateInsertItemModel { InsertItemId = item.InsertItemId, Name = item.Name, IsRequired = item.IsRequired, Value = item.Value };
            copy.PropertyChanged += (_, _) => RaisePropertyChanged(nameof(IsEnabledButtonNext));
            ListInsertItems.Add(copy);
        }
        RaisePropertyChanged(nameof(IsEnabledButtonNext));
        return Task.CompletedTask;
    }
}
