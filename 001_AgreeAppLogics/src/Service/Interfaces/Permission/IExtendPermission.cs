using System.Threading.Tasks;
using Microsoft.Maui.ApplicationModel;

namespace AgreeApp.Logics.Service.Interfaces.Permission;

/// <summary>
/// Per-permission wrapper over the platform permission calls, so a caller can check, request, or
/// check then request without handling each platform itself.
/// </summary>
public interface IExtendPermission
{
    /// <summary>
    /// Extend and check status of permission
    /// </summary>
    /// <returns></returns>
    Task<PermissionStatus> CheckStatusAsync();

    /// <summary>
    /// Extend Request
    /// </summary>
    /// <returns></returns>
    Task<PermissionStatus> RequestAsync();

    /// <summary>
    /// Extend  Check permission before request.
    /// This function will occurs a dialog to ask User grant role. If there are all granted, It will return granted status.
    /// </summary>
    /// <returns></returns>
    Task<PermissionStatus> CheckAndRequestPermissionAsync();
}
