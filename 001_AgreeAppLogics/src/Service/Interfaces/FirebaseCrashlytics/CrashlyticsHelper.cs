using AgreeApp.Logics.Infrastructure.Ioc;

namespace AgreeApp.Logics.Service.Interfaces.FirebaseCrashlytics;

public static class CrashlyticsHelper
{
    /// <summary>
    /// Sets the login_id and user_id keys that every later crash report carries (null as empty).
    /// </summary>
    public static void LogGlobalCustomKeyCrashlytics(string loginId, string userId)
    {
        var crashlyticsService = Ioc.Current?.Resolve<ICrashlyticsService>();
        crashlyticsService?.SetCustomKey("login_id", loginId ?? string.Empty);
        crashlyticsService?.SetCustomKey("user_id", userId ?? string.Empty);
    }
}
