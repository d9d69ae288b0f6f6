/*
 * Logs screen views to Firebase Analytics but skips back navigation.
 */
using AgreeApp.Logics.Service.Interfaces.FireBaseAnalytics;
using Prism.Navigation;
using NavigationMode = Prism.Navigation.NavigationMode;

namespace AgreeApp.Views.Util;

/// <summary>
/// Firebase Analytics の記録
/// </summary>
public static class FirebaseUtil
{
    /// <summary>
    /// 画面表示を記録する。戻る操作で再表示された時は記録しない。
    /// </summary>
    public static void LogScreenViewIfNeed(INavigationParameters parameters, IAnalyticsService analyticsService, string screenName)
    {
        // Only a Back mode stops logging; null parameters or a missing mode still log, as on a
        // first arrival.
        if (parameters != null
            && parameters.TryGetValue<NavigationMode>(KnownNavigationParameters.NavigationMode, out var mode)
            && mode == NavigationMode.Back)
            return;
        // A null analytics service logs nothing.
        analyticsService?.LogScreenView(screenName);
    }
}
