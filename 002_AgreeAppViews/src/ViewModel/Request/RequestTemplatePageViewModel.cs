/*
 * Lists the templates a request can be started from and opens the one tapped. LoadAsync fetches a
 * single page of changeable templates and replaces the list with it. The SelectedTemplate setter
 * hands a tapped template to OpenTemplate, which pushes the document confirmation page with the
 * template under "KeyTemplate".
 */
using System.Collections.ObjectModel;
using AgreeApp.Logics.ApiDefinitions.Template;
using AgreeApp.Logics.Enums;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.Request;

/// <summary>
/// リクエスト画面: the templates a request can start from (/sp/template/search); a tapped one
/// opens its documents.
/// </summary>
public class RequestTemplatePageViewModel : TemplateRequestViewModelBase
{
    /// <summary>
    /// Only page 1 is requested, so at most this many templates are ever shown.
    /// </summary>
    private const int PerPage = 100;

    public RequestTemplatePageViewModel(INavigationService navigationService) : base(navigationService)
    {
        Title = AppResources.RequestTemplateTitle;
    }

    public ObservableCollection<TemplateListRecord> ListTemplates { get; } = new();

    /// <summary>
    /// Selecting a template opens its documents; the selection itself is not kept.
    /// </summary>
    public TemplateListRecord SelectedTemplate
    {
        // Always reading null means the list never holds a selection, so the same template can be
        // tapped again.
        get => null;
        set
        {
            RaisePropertyChanged();
            if (value != null)
                OpenTemplate(value);
        }
    }

    private async void OpenTemplate(TemplateListRecord template)
    {
        // IsBusy stops a second tap from pushing the page again while a push is still in flight.
        if (IsBusy)
            return;
        IsBusy = true;
        await _navigationService.PushAsync<TemplateDocumentConfirmPageViewModel>(new NavigationParameters { { "KeyTemplate", template } });
        IsBusy = false;
    }

    public override async Task LoadAsync()
    {
        var dto = await CallAsync(token => _templateService.SearchTemplate(
            new TemplateSearchRequest { IsChangeable = RequestTemplateIsChangeable.Yes, Page = 1, PerPage = PerPage }, token));
        // With no result, the current list and message stay as they were. A result with no
        // template list empties the list and shows the no-templates message.
        if (dto == null)
            return;
        ListTemplates.Clear();
        foreach (var template in dto.Result?.TemplateList ?? new())
            ListTemplates.Add(template);
        StateListMessage = ListTemplates.Count == 0 ? AppResources.RequestTemplate_NoTemplates : null;
    }
}
