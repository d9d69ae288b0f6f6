/*
 * Logs through whatever ILogService the Ioc locator resolves, and does nothing when none is
 * registered or no container exists yet; HandleException also passes the exception to the
 * service's Crashlytics reporting.
 */
using AgreeApp.Logics.Infrastructure.Ioc;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Helper.CommonService;

public enum LogTitle
{
    SYSTEM,
}

public enum CustomMessage
{
    CALLBACK_INVOKE_ERROR,
}

/// <summary>
/// Static entry to the registered ILogService for code that has no injected logger.
/// </summary>
public static class InAppLogHandler
{
    public static void Log(string message) => Ioc.Current?.Resolve<ILogService>()?.Log(message, nameof(InAppLogHandler));

    public static void HandleException(Exception exception, LogTitle title, CustomMessage message)
    {
        var logService = Ioc.Current?.Resolve<ILogService>();
        // Yields text such as "[SYSTEM] CALLBACK_INVOKE_ERROR: message"; a null exception leaves
        // nothing after the colon.
        logService?.Log($"[{title}] {message}: {exception?.Message}", nameof(HandleException));
        logService?.LogExceptionToCrashlytics(exception);
    }
}
