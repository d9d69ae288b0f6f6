/*
 * Declares asynchronous permission checks that accept any MAUI BasePermission subtype and report
 * the resulting PermissionStatus, with one separate variant for Android image reading.
 */
using System.Threading.Tasks;
using Microsoft.Maui.ApplicationModel;

namespace AgreeApp.Logics.Service.Interfaces.Permission;

public interface IPermissionService
{
    Task<PermissionStatus> CheckAndRequestPermissionAsync<T>(T permission) where T : Microsoft.Maui.ApplicationModel.Permissions.BasePermission;

    Task<PermissionStatus> CheckAndRequestPermissionReadImageExtendForAndroidAsync<T>(T permission) where T : Microsoft.Maui.ApplicationModel.Permissions.BasePermission;
}
