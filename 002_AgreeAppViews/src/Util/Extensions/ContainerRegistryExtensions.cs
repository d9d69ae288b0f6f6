using System;
using Prism.Ioc;

namespace AgreeApp.Views.Util.Extensions;

/// <summary>
/// Registrations Prism.Maui does not have.
/// </summary>
public static class ContainerRegistryExtensions
{
    /// <summary>
    /// Registers, under name and with TViewModel, the page type meant for this device's idiom:
    /// desktop, tablet or phone (any other idiom counts as phone). A null type falls back to TView.
    /// </summary>
    public static IContainerRegistry RegisterForNavigationOnIdiom<TView, TViewModel>(this IContainerRegistry containerRegistry, string name, Type desktop, Type tablet, Type phone)
    {
        var idiom = DeviceInfo.Idiom;
        var view = idiom == DeviceIdiom.Desktop ? desktop : idiom == DeviceIdiom.Tablet ? tablet : phone;
        return containerRegistry.RegisterForNavigation(view ?? typeof(TView), typeof(TViewModel), name);
    }
}
