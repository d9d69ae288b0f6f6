/*
 * Wraps MAUI permission requests in two paths. The generic path double-checks grants on Android.
 * The read-image path sends StorageRead to a dedicated read-media-images permission when the
 * platform check for Android build 33 passes, and routes everything else to the generic path.
 */
using AgreeApp.Logics.Service.Interfaces.Common;
using AgreeApp.Logics.Service.Interfaces.Permission;
using AgreeApp.Logics.Util;
using Microsoft.Maui.ApplicationModel;

namespace AgreeApp.Logics.Service.Implements.Permission;

public class PermissionService : IPermissionService
{
    private IReadMediaImagesPermission _readMediaImagesPermission;
    private IPlatformInfoService _platformInfoService;

    public PermissionService(IReadMediaImagesPermission readMediaImagesPermission, IPlatformInfoService platformInfoService)
    {
        _readMediaImagesPermission = readMediaImagesPermission;
        _platformInfoService = platformInfoService;
    }

    public async Task<PermissionStatus> CheckAndRequestPermissionAsync<T>(T permission) where T : Microsoft.Maui.ApplicationModel.Permissions.BasePermission
    {
        // RequestAsync prompts when needed and returns the resulting status.
        var permissionResult = await permission.RequestAsync();

        // On Android, a Granted result is confirmed with CheckStatusAsync. If that check
        // disagrees, the method reports Unknown instead of Granted.
        if (CommonUtilities.IsAndroidPlatform && permissionResult == PermissionStatus.Granted)
        {
            if (await permission.CheckStatusAsync() != PermissionStatus.Granted)
            {
                return PermissionStatus.Unknown;
            }
        }

        return permissionResult;
    }

    public async Task<PermissionStatus> CheckAndRequestPermissionReadImageExtendForAndroidAsync<T>(T permission) where T : Microsoft.Maui.ApplicationModel.Permissions.BasePermission
    {
        // Every other permission type, and StorageRead when this version check fails, falls
        // through to the generic request path.
        if (_platformInfoService.CheckAndroidBuildVersion(33) && permission is Microsoft.Maui.ApplicationModel.Permissions.StorageRead)
        {
            return await _readMediaImagesPermission.CheckAndRequestPermissionAsync();
        }

        return await CheckAndRequestPermissionAsync(permission);
    }
}
