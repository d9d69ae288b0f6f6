/*
 * Holds the types for news notifications: the JSON shape read from the news file, the same items
 * with an unread flag for display, and the per-user record of read ids. A DTO reports success with
 * a response, or a cancelled or common-error status.
 */
using Newtonsoft.Json;
using Prism.Events;

namespace AgreeApp.Logics.Service.Interfaces.Notifications;

/// <summary>
/// Published with whether any notification is unread.
/// </summary>
public class HasUnreadNotificationEvent : PubSubEvent<bool>
{
}

/// <summary>
/// The news JSON file: {"list": [{"id", "title", "content", "start_at"}]}.
/// </summary>
public class NotificationsResponse
{
    /// <summary>
    /// Starts as an empty list, so JSON without the "list" key still yields a usable list.
    /// </summary>
    [JsonProperty("list")]
    public List<NotificationResponseItem> List { get; set; } = new();
}

public class NotificationResponseItem
{
    [JsonProperty("id")]
    public string Id { get; set; }

    [JsonProperty("title")]
    public string Title { get; set; }

    [JsonProperty("content")]
    public string Content { get; set; }

    [JsonProperty("start_at")]
    public DateTime? StartAt { get; set; }
}

public class NotificationModelFromResponse : NotificationResponseItem
{
    public bool IsUnread { get; set; }
}

public class NotificationsModelFromResponse
{
    public List<NotificationModelFromResponse> List { get; set; } = new();
}

/// <summary>
/// Read notification ids per user, kept in secure storage.
/// </summary>
public class NotificationsStorageModel
{
    /// <summary>
    /// Maps each user key to that user's read ids.
    /// </summary>
    public Dictionary<string, DidReadNotificationsStorageModel> NotificationsByUsers { get; set; } = new();
}

public class DidReadNotificationsStorageModel
{
    public List<string> Ids { get; set; } = new();
}

public class NotificationsDto
{
    public ResponseStatus ResponseStatus { get; set; }

    public NotificationsModelFromResponse Response { get; set; }

    /// <summary>
    /// Only FromReponse sets Response. The error and cancelled results leave it null, so check
    /// ResponseStatus first.
    /// </summary>
    public static NotificationsDto CommonError() => new() { ResponseStatus = ResponseStatus.CommonError };

    public static NotificationsDto Cancelled() => new() { ResponseStatus = ResponseStatus.Cancelled };

    public static NotificationsDto FromReponse(NotificationsModelFromResponse response) => new() { ResponseStatus = ResponseStatus.Succeed, Response = response };
}
