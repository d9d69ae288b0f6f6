using System.Threading;
using AgreeApp.Logics.ApiDefinitions.Template;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Ioc;
using AgreeApp.Logics.Service.Interfaces.Common;
using AgreeApp.Logics.Service.Interfaces.Template;
using AgreeApp.Views.Model.Request;
using AgreeApp.Views.ViewModel.Bases;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.Request;

/// <summary>
/// Base of the screens of a request from a template: each receives the request being built under
/// TemplateRequestModel.Key, edits it and hands it on. An edit screen (IsEdit) goes back instead of on.
/// </summary>
public abstract class TemplateRequestViewModelBase : ViewModelBase
{
    protected readonly INavigationService _navigationService;
    protected readonly ITemplateService _templateService;
    private bool _isEdit;
    private bool _isRefreshing;
    private string _stateListMessage;

    protected TemplateRequestViewModelBase(INavigationService navigationService)
    {
        _navigationService = navigationService;
        _templateService = Ioc.Current.Resolve<ITemplateService>();
    }

    public TemplateRequestModel Request { get; private set; }

    public bool IsEdit
    {
        get => _isEdit;
        protected set => SetProperty(ref _isEdit, value);
    }

    public bool IsRefreshing
    {
        get => _isRefreshing;
        set => SetProperty(ref _isRefreshing, value);
    }

    /// <summary>
    /// A message shown instead of the content (nothing to show, or loading failed).
    /// </summary>
    public string StateListMessage
    {
        get => _stateListMessage;
        set
        {
            SetProperty(ref _stateListMessage, value);
            RaisePropertyChanged(nameof(VisibleStateListMessage));
            RaisePropertyChanged(nameof(VisibleBottomButton));
        }
    }

    public bool VisibleStateListMessage => !string.IsNullOrEmpty(StateListMessage);

    public bool VisibleBottomButton => !VisibleStateListMessage;

    public DelegateCommand GoBackCommand => new(async () => await _navigationService.PopAsync());

    public DelegateCommand RefreshCommand => new(async () =>
    {
        await LoadAsync();
        IsRefreshing = false;
    });

    public override async Task InitializeAsync(INavigationParameters parameters)
    {
        await base.InitializeAsync(parameters);
        Request = parameters.GetValue<TemplateRequestModel>(TemplateRequestModel.Key);
        await LoadAsync();
    }

    /// <summary>
    /// Parameters handing the request on to the next screen.
    /// </summary>
    protected NavigationParameters RequestParameters(string key = null, object value = null)
    {
        var parameters = new NavigationParameters { { TemplateRequestModel.Key, Request } };
        if (key != null)
            parameters.Add(key, value);
        return parameters;
    }

    /// <summary>
    /// Goes back in edit mode, else on to the screen of TNext.
    /// </summary>
    protected Task NextOrBackAsync<TNext>() => IsEdit ? _navigationService.PopAsync() : _navigationService.PushAsync<TNext>(RequestParameters());

    /// <summary>
    /// Runs a call under the busy cursor; a failed call's error is shown and null returned.
    /// </summary>
    protected async Task<T> CallAsync<T>(Func<CancellationToken, Task<T>> call) where T : DtoBase
    {
        ShowBusyCursor();
        try
        {
            var dto = await call(CancellationToken.None);
            if (dto.IsStatusOk)
                return dto;
            await ProcessErrorAsync(dto);
            return null;
        }
        finally
        {
            HideBusyCursor();
        }
    }

    /// <summary>
    /// Downloads a template document into the cache folder and returns the file's path.
    /// </summary>
    protected async Task<string> GetDocumentFileAsync(string templateDocumentsId)
    {
        var dto = await CallAsync(token => _templateService.GetTemplateDocument(
            new TemplateGetDocumentRequest { TemplateDocumentsId = templateDocumentsId, DownloadType = DownloadType.DataUriScheme }, token));
        var data = dto?.Result?.DocumentData;
        if (data == null)
            return null;
        var path = Path.Combine(FileSystem.CacheDirectory, $"template_{templateDocumentsId}.pdf");
        await File.WriteAllBytesAsync(path, Convert.FromBase64String(data[(data.IndexOf(',') + 1)..]));
        return path;
    }

    protected static Task ShowMessageAsync(string message) =>
        Ioc.Current.Resolve<IExtendedPageDialogService>().DisplayAlertAsync("", message, null, AppResources.CloseDialogButton);
}
