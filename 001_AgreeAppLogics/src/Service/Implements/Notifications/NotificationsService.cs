/*
 * Fetches a JSON list of app notifications from a language-specific URL, marks each item unread
 * unless its id is in the current user's read list, and publishes whether anything is unread
 * through an event-aggregator event. Read ids live in secure storage as one
 * NotificationsStorageModel keyed by the user's email. Reading and updating therefore both load
 * the whole map, change one user's entry and write it back. Callers subscribe to the unread flag
 * and call GetNotificationsAndRequestUpdateUiHasUnreadNotification to fetch and publish. They call
 * UpdateReadNotifications when a notification is read, and that call does not republish the flag
 * itself.
 */
using AgreeApp.Logics.Service.Interfaces.Common;
using AgreeApp.Logics.Service.Interfaces.Notifications;
using AgreeApp.Logics.Service.Interfaces.Profile;
using Newtonsoft.Json;
using Prism.Events;
using System.Net.Http;

namespace AgreeApp.Logics.Service.Implements.Notifications;

public class NotificationsService : INotificationsService
{
    /// <summary>
    /// The base address comes from the AGREE_API_ROOT environment variable when it is set,
    /// otherwise from a built-in default, and it is read once because the fields are static.
    /// </summary>
    static readonly string NotificationsRoot = Environment.GetEnvironmentVariable("AGREE_API_ROOT") ?? "https://news.example";
    static readonly string NotificationsUrl = NotificationsRoot + "/files/json/information_app.json";
    static readonly string NotificationsUrlEn = NotificationsRoot + "/files/json/information_app_en.json";
    /// <summary>
    /// Used both as the HttpClient timeout and as the length of the separate delay that races the
    /// request in GetNotificationsInternal.
    /// </summary>
    const int TimeOutInSeconds = 10;

    private readonly HttpClient _httpClient = new HttpClient()
    {
        Timeout = TimeSpan.FromSeconds(TimeOutInSeconds)
    };

    private readonly IStorageService _storageService;

    private HasUnreadNotificationEvent _notificationsLoadedEvent;

    public NotificationsService(EventAggregator eventAggregator, IStorageService storageService)
    {
        _notificationsLoadedEvent = eventAggregator.GetEvent<HasUnreadNotificationEvent>();
        _storageService = storageService;
    }

    /// <summary>
    /// When the user has no entry yet, GetDidReadNotificationsForCurrentUser returns a new empty
    /// model, so the first read notification creates the entry before the whole map is saved.
    /// </summary>
    public async Task UpdateReadNotifications(string id)
    {
        var username = await _storageService.GetSecureAsync<string>(nameof(UpdateCurrentUserFormModel.Email));
        var notificationsStorage = await ReadNotificationsFromStorage();
        var notificationsByCurrentUser = await GetDidReadNotificationsForCurrentUser(notificationsStorage);
        notificationsByCurrentUser.Ids.Add(id);
        notificationsStorage.NotificationsByUsers[username] = notificationsByCurrentUser;
        await UpdateNotificationsStorage(notificationsStorage);
    }

    public void RequestUpdateUIHasUnreadNotification(bool hasUnreadNotification)
    {
        _notificationsLoadedEvent.Publish(hasUnreadNotification);
    }

    public void SubscribeUpdateUIHasUnreadNotification(Action<bool> actionHasUnreadNotification)
    {
        _notificationsLoadedEvent.Subscribe(actionHasUnreadNotification);
    }

    public void UnsubscribeUpdateUIHasUnreadNotification(Action<bool> actionHasUnreadNotification)
    {
        _notificationsLoadedEvent.Unsubscribe(actionHasUnreadNotification);
    }

    /// <summary>
    /// Succeed publishes true when at least one item is unread, and CommonError publishes false so
    /// no unread badge stays on after a failure. Any other status, such as Cancelled, publishes
    /// nothing and leaves the UI as it was.
    /// </summary>
    public async Task<NotificationsDto> GetNotificationsAndRequestUpdateUiHasUnreadNotification(CancellationTokenSource cts)
    {
        var dto = await GetNotificationsInternal(cts);
        switch (dto.ResponseStatus)
        {
            case ResponseStatus.Succeed:
                var hasUnreadNotification = dto.Response.List.Any(item => item.IsUnread);
                RequestUpdateUIHasUnreadNotification(hasUnreadNotification);
                break;
            case ResponseStatus.CommonError:
                RequestUpdateUIHasUnreadNotification(false);
                break;
            default:
                break;
        }

        return dto;
    }

    private async Task<NotificationsDto> GetNotificationsInternal(CancellationTokenSource cts)
    {
        try
        {
            var notificationUrl = await NotificationUrlByLanguage();
            var httpClientTask = _httpClient.GetAsync(notificationUrl, cts.Token);
            var timeOutTask = Task.Delay(TimeSpan.FromSeconds(TimeOutInSeconds), cts.Token);

            // WhenAny does not throw, so cancellation or a failed request only surfaces later,
            // when the HTTP task is awaited.
            await Task.WhenAny(httpClientTask, timeOutTask);

            // The request is still running and the caller has not cancelled, so the delay won.
            // Cancelling the shared source also aborts the request, and the result is a common
            // error rather than Cancelled.
            if (httpClientTask.IsCompleted == false && !cts.IsCancellationRequested)
            {
                cts.Cancel();
                return NotificationsDto.CommonError();
            }

            // Reached when the request finished or the caller cancelled. In the cancelled case
            // this await throws TaskCanceledException, which maps to Cancelled below.
            var httpResponse = await httpClientTask;
            var json = await httpResponse.Content.ReadAsStringAsync();
            var response = JsonConvert.DeserializeObject<NotificationsResponse>(json);
            var notificationsStorage = await ReadNotificationsFromStorage();
            var notificationsByCurrentUser = await GetDidReadNotificationsForCurrentUser(notificationsStorage);
            // Example: stored read ids {"a"} and response items a and b give a with IsUnread false
            // and b with IsUnread true.
            var modifiedNotifications = response.List.Select(item => new NotificationModelFromResponse()
            {
                Content = item.Content,
                Id = item.Id,
                StartAt = item.StartAt,
                Title = item.Title,
                IsUnread = !notificationsByCurrentUser.Ids.Contains(item.Id)
            })
            .ToList();
            var notificationsModel = new NotificationsModelFromResponse()
            {
                List = modifiedNotifications
            };
            return NotificationsDto.FromReponse(notificationsModel);
        }
        catch (TaskCanceledException)
        {
            return NotificationsDto.Cancelled();
        }
        catch
        {
            // Any other failure becomes a common error, including an unsupported language thrown
            // by NotificationUrlByLanguage or a JSON or storage error.
            return NotificationsDto.CommonError();
        }
    }

    private async Task<string> NotificationUrlByLanguage()
    {
        // The language defaults to ja when nothing is stored. Only ja and en map to a URL, and any
        // other value throws.
        var selectedLanguage = await _storageService.GetOrCreateAsync("Language", "ja");

        switch (selectedLanguage)
        {
            case "ja":
                return NotificationsUrl;
            case "en":
                return NotificationsUrlEn;
            default:
                throw new ArgumentOutOfRangeException($"Language: {selectedLanguage} was not supported yet");
        }
    }

    /// <summary>
    /// Read failures are swallowed and an empty model is returned. UpdateReadNotifications would
    /// then save that empty map plus the new id.
    /// </summary>
    private async Task<NotificationsStorageModel> ReadNotificationsFromStorage()
    {
        var defaultValue = new NotificationsStorageModel();
        var result = defaultValue;
        try
        {
            result = await _storageService.GetSecureOrCreateAsync("NotificationsByUsers", defaultValue);
        }
        catch (Exception)
        {

        }
        return result;
    }

    /// <summary>
    /// Returns the stored entry for the email held in secure storage. It returns a new empty model
    /// when the user has no entry or the lookup throws.
    /// </summary>
    private async Task<DidReadNotificationsStorageModel> GetDidReadNotificationsForCurrentUser(NotificationsStorageModel notificationsStorage)
    {
        var defaultValue = new DidReadNotificationsStorageModel();
        try
        {
            var currentUsername = await _storageService.GetSecureAsync<string>(nameof(UpdateCurrentUserFormModel.Email));
            if (notificationsStorage.NotificationsByUsers.TryGetValue(currentUsername, out var didReadNotifications)) { return didReadNotifications; }
        }
        catch (Exception)
        {

        }
        return defaultValue;
    }

    private async Task UpdateNotificationsStorage(NotificationsStorageModel notificationsStorage)
    {
        await _storageService.SetSecureAsync("NotificationsByUsers", notificationsStorage);
    }
}
