using System.Threading.Tasks;
using AgreeApp.Views.Markup.Extension;
using Prism.Common;
using Prism.Navigation;

namespace AgreeApp.Views;

/// <summary>
/// Navigation by view model type on top of Prism's navigation service. A screen's navigation key
/// is its view model's type name (see NavigationRegistry), so PushAsync&lt;TViewModel&gt; navigates
/// to nameof(TViewModel). The "animated" parameter carries the animation flag.
/// </summary>
public static class NavigationExtentions
{
    private const string AnimatedKey = "animated";

    /// <summary>
    /// The navigation service of the given page, so navigation is relative to it.
    /// </summary>
    public static INavigationService CreateNavigationService(this Microsoft.Maui.Controls.Page page)
    {
        return Prism.Navigation.Xaml.Navigation.GetNavigationService(page);
    }

    /// <summary>
    /// The page now shown inside the given page (its current tab, top of stack, detail).
    /// </summary>
    public static Microsoft.Maui.Controls.Page GetCurrentPage(this Microsoft.Maui.Controls.Page page)
    {
        return MvvmHelpers.GetCurrentPage(page);
    }

    /// <summary>
    /// Pushes the screen of TViewModel (a popup view model's screen is shown as a popup).
    /// </summary>
    public static Task PushAsync<TViewModel>(this INavigationService navigationService, INavigationParameters parameters = null, bool animated = true)
    {
        return navigationService.NavigateAsync(typeof(TViewModel).Name, WithAnimated(parameters, animated));
    }

    public static Task PushAsync<TViewModel>(this INavigationService navigationService, bool animated)
    {
        return navigationService.PushAsync<TViewModel>(null, animated);
    }

    /// <summary>
    /// Goes back from the current screen or popup, passing parameters to the screen below.
    /// </summary>
    public static Task PopAsync(this INavigationService navigationService, INavigationParameters parameters = null, bool animated = true)
    {
        return navigationService.GoBackAsync(WithAnimated(parameters, animated));
    }

    /// <summary>
    /// Pushes the screen of TViewModel onto the app's main stack (over the home tabs), whatever
    /// page is current.
    /// </summary>
    public static Task RootPushAsync<TViewModel>(this NavigationParameters parameters, bool animated)
    {
        return NavigationShortcuts.GetCurrentPageOfMainStack().CreateNavigationService().PushAsync<TViewModel>(parameters, animated);
    }

    /// <summary>
    /// Selects the home tab whose screen is TViewModel's.
    /// </summary>
    public static Task ChangeTabAsync<TViewModel>(this INavigationService navigationService, INavigationParameters parameters = null)
    {
        return navigationService.SelectTabAsync(typeof(TViewModel).Name, parameters);
    }

    private static INavigationParameters WithAnimated(INavigationParameters parameters, bool animated)
    {
        parameters ??= new NavigationParameters();
        if (!parameters.ContainsKey(AnimatedKey))
        {
            parameters.Add(AnimatedKey, animated);
        }
        return parameters;
    }
}
