using AgreeApp.Logics.Infrastructure.Ioc;
using Prism.Ioc;

namespace AgreeApp.Views.Service;

/// <summary>
/// Registrations of the view layer's own services. The view layer defines none today: 001's
/// services come from ServicesRegistry, screens from NavigationRegistry and the platform services
/// from the app head.
/// </summary>
public class ViewServicesRegistry : IRegistry
{
    public void Register(IContainerRegistry containerRegistry)
    {
    }
}
