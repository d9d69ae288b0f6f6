/*
 * Collects device and page helpers, a URL check against a fixed host list, and a
 * maintenance-window check. The check fetches and activates Firebase Remote Config and reads
 * "server_release_info". It converts the from/to times from Tokyo time to the device zone through
 * DateTimeUtil. It returns a DTO only while the device's current time lies inside that window, and
 * null otherwise.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Ioc;
using AgreeApp.Logics.Service.Interfaces.Common;
using AgreeApp.Logics.Service.Interfaces.FirebaseRemoteConfig;
using Prism.Common;

namespace AgreeApp.Logics.Util;

public static class CommonUtilities
{
    /// <summary>
    /// Hosts must match exactly after lowercasing, so any subdomain or other host not listed is
    /// rejected.
    /// </summary>
    private static readonly IReadOnlyList<string> _trustDomains = new[]
        {
            "www.sign-service.example",
            "secure.sign-service.example"
        };

    /// <summary>
    /// Android機種かおかを取得する。 (false: iOS)
    /// </summary>
    public static bool IsAndroidPlatform => DevicePlatform.Android == DeviceInfo.Platform;

    public static bool IsTablet => DeviceInfo.Idiom == DeviceIdiom.Tablet;

    public static Page? GetCurrentPage()
    {
        var rootPage = Application.Current?.MainPage;

        if (rootPage == null)
        {
            return null;
        }

        // Prism's MvvmHelpers walks down from the root page to the page currently displayed.
        return MvvmHelpers.GetCurrentPage(rootPage);
    }

    public static bool IsValidUrl(string url)
    {
        if (string.IsNullOrEmpty(url))
            return false;
        return Uri.IsWellFormedUriString(url, UriKind.Absolute);
    }

    public static bool IsUrlInTrustedDomains(string url)
    {
        if (!IsValidUrl(url))
        {
            return false;
        }

        try
        {
            var uri = new Uri(url);
            // Only the host is compared, so the scheme, port and path don't affect the result.
            return _trustDomains.Contains(uri.Host.ToLower());
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// メンテナンスをチェックする
    /// </summary>
    /// <returns></returns>
    public static async Task<ServerReleaseDto?> CheckServerMaintenance()
    {
        var firebaseRemoteConfigService = Ioc.Current.Resolve<IFirebaseRemoteConfigService>();
        // With no Remote Config service registered, the result is null, the same as "no
        // maintenance".
        if (firebaseRemoteConfigService == null)
        {
            return null;
        }

        await firebaseRemoteConfigService.FetchAndActivateAsync();

        var serverReleaseData = await firebaseRemoteConfigService.GetAsync<ServerReleaseResponse>("server_release_info");
        if (serverReleaseData == null)
        {
            return null;
        }

        var currentDeviceTimeZone = TimeZoneInfo.Local;
        // If the Tokyo zone can't be found this falls back to UTC, and the release times are then
        // treated as UTC.
        var tokyoTimeZone = DateTimeUtil.TryFindSystemTimeZoneById("Asia/Tokyo");

        var releaseFrom = DateTimeUtil.ChangeTimeZone(
            serverReleaseData.ReleaseDatetimeFrom,
            tokyoTimeZone,
            currentDeviceTimeZone
        );

        var releaseTo = DateTimeUtil.ChangeTimeZone(
            serverReleaseData.ReleaseDatetimeTo,
            tokyoTimeZone,
            currentDeviceTimeZone
        );

        var nowTime = DateTime.Now;

        // Both ends must have converted, from must not be after to, and the bounds are inclusive.
        // Example: a window from 01:00 to 03:00 returns a DTO at 02:00 or exactly 03:00, and null
        // at 03:01.
        if (releaseFrom.HasValue &&
            releaseTo.HasValue &&
            releaseFrom <= releaseTo &&
            nowTime >= releaseFrom.Value &&
            nowTime <= releaseTo.Value
        )
        {
            // The DTO carries the raw Tokyo-time values from Remote Config, not the device-local
            // times used in the comparison.
            return new ServerReleaseDto
                { ReleaseDatetimeFrom = serverReleaseData.ReleaseDatetimeFrom, ReleaseDatetimeTo = serverReleaseData.ReleaseDatetimeTo, Comment = serverReleaseData.Comment, CommentEn = serverReleaseData.CommentEn };
        }

        return null;
    }
}
