/*
 * Keeps the last login id on one shared instance and forwards it to Crashlytics as a global key
 * whenever it is set. LogService reads it for login_id when the user isn't logged in.
 */
using AgreeApp.Logics.Service.Interfaces.FirebaseCrashlytics;

namespace AgreeApp.Logics.Util;

public class UserSession
{
    public static readonly UserSession Instance = new();

    private string? _lastLoginId;

    /// <summary>
    /// Crashlyticsに送るlogin_idを保持する
    /// </summary>
    public void SetLastLoginId(string loginId)
    {
        _lastLoginId = loginId;
        CrashlyticsHelper.LogGlobalCustomKeyCrashlytics(loginId, null);
    }

    public string? CurrentLastLoginId => _lastLoginId;
}
