using AgreeApp.Logics.Enums;

namespace AgreeApp.Views.ViewModel.Bases;

/// <summary>
/// What a tapped document push notification asks the document list to show.
/// </summary>
public class DocumentNotificationPayload
{
    public NotificationVersion Version { get; set; }

    /// <summary>
    /// Status filter to show; null keeps the list's current filter.
    /// </summary>
    public DocumentState? Status { get; set; }
}
