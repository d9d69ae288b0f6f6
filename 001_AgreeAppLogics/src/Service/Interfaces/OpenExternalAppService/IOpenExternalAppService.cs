/*
 * Opens an external app by its id, optionally through a scheme, and returns a bool.
 */
namespace AgreeApp.Logics.Service.Interfaces.OpenExternalAppService;

public interface IOpenExternalAppService
{
    bool OpenExternalAppOrStore(string appId, string scheme = null);
}
