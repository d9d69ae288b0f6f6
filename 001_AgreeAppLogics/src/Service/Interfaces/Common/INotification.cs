using System.Collections.Generic;

namespace AgreeApp.Logics.Service.Interfaces.Common;

/// <summary>
/// CreateNotification takes a data dictionary in addition to the title and message.
/// </summary>
public interface INotification
{
    /// <summary>
    /// Create notification.
    /// </summary>
    /// <param name="title">The title of the notification</param>
    /// <param name="message">The message or body of the notification</param>
    void CreateNotification(string title, string message, IDictionary<string, string> data);

    void SetToken(string token);    
}
