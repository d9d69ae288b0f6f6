/*
 * Sends exceptions to Crashlytics along with custom keys taken from the shared login state, and
 * builds time-stamped log lines. When logged in, user_id comes from MemoryStorage and login_id
 * from RequestBase. Otherwise user_id is empty and login_id is the last id kept by UserSession. A
 * path key is added when the exception carries a Uri in its Data.
 */
using AgreeApp.Logics.ApiDefinitions.Envelopes;
using AgreeApp.Logics.Infrastructure.Ioc;
using AgreeApp.Logics.Infrastructure.Network.Base;
using AgreeApp.Logics.Service.Interfaces.Common;
using AgreeApp.Logics.Service.Interfaces.FirebaseCrashlytics;
using AgreeApp.Logics.Util;

namespace AgreeApp.Logics.Services.Implements.Common;

public class LogService(ICrashlyticsService crashlyticsService) : ILogService
{
    private readonly ICrashlyticsService _crashlyticsService = crashlyticsService;

    private static string BuidMessage(string rawMsg, string caller)
    {
        // Example: an empty or null rawMsg with caller "Load" at 09:05:03 local time gives
        // "[09:05:03] Load ...".
        return $"[{DateTime.Now:HH:mm:ss}] {caller} {(string.IsNullOrEmpty(rawMsg) ? "..." : rawMsg)}";
    }

    private void LogInternal(string message, string caller)
    {
        BuidMessage(message, caller);
    }

    void ILogService.Log(string message, string caller)
    {
        LogInternal(message, caller);
    }

    void ILogService.Log(Exception exception)
    {
        // A null caller interpolates as an empty string, so the line reads "[hh:mm:ss]  " followed
        // by the exception text.
        LogInternal(exception.ToString(), null!);
    }

    public void LogExceptionToCrashlytics(Exception exception)
    {
        if (exception == null)
        {
            return;
        }

        var parameters = new Dictionary<string, string>();

        if (MemoryStorage.Instance.IsLoggedIn)
        {
            parameters.Add("user_id", MemoryStorage.Instance.UserId ?? string.Empty);
            parameters.Add("login_id", RequestBase.CurrentLoginId);
        }
        else
        {
            parameters.Add("user_id", string.Empty);
            parameters.Add("login_id", UserSession.Instance.CurrentLastLoginId);
        }

        // The first Uri value in exception.Data, if any, supplies the key, and only its
        // AbsolutePath is sent, so the host and query are left out.
        var uri = exception.Data?.Values?.OfType<Uri>()?.FirstOrDefault();
        if (uri is not null)
        {
            parameters.Add("path", uri.AbsolutePath);
        }

        _crashlyticsService.RecordExceptionWithCustomKeys(exception, parameters);
    }
}
