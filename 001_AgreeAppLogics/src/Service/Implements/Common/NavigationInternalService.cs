using AgreeApp.Logics.Service.Interfaces.Common;
using Prism.Common;
using Prism.Navigation;
using Microsoft.Maui.Controls;
using System;
using System.Linq;
using System.Threading.Tasks;
using AgreeApp.Logics.Util;

namespace AgreeApp.Logics.Service.Implements.Common
{
    public class NavigationInternalService : INavigationInternalService
    {
        private readonly ILogService _logService;

        public NavigationInternalService(ILogService logService)
        {
            _logService = logService;
        }

        /// <summary>
        /// Pop back to root
        /// Note: NavigationMode.Back is passed for Android transitions to play the correct direction
        /// Destroy the pages above the root page
        /// </summary>
        /// <param name="parameters">Navigation parameters added to OnNavigatedFrom and OnNavigatedTo.</param>
        /// <param name="animated">Indicate whether or not the transition should be animated</param>
        public async Task<INavigationResult> GoBackToRootInvokeCurrentPageOnNavigatedToAsync(INavigationParameters parameters, bool animated = true)
        {
            try
            {
                parameters ??= new NavigationParameters();
                // The cast requires parameters to also implement INavigationParametersInternal, as
                // NavigationParameters does; any other implementation throws here and is returned
                // as a failed result.
                var parametersInternal = (INavigationParametersInternal)parameters;

                // Back mode is added only when the caller has not set a mode, so a caller's own
                // value is kept.
                if (!parametersInternal.ContainsKey(KnownNavigationParameters.NavigationMode))
                    parametersInternal.Add(KnownNavigationParameters.NavigationMode, Prism.Navigation.NavigationMode.Back);

                var current = MvvmHelpers.GetCurrentPage(Application.Current.MainPage);
                // A page that refuses navigation through IConfirmNavigation stops the whole pop,
                // and nothing is destroyed.
                if (!await MvvmHelpers.CanNavigateAsync(current, parameters))
                    return new NavigationResult(new NavigationException("IConfirmNavigation returned false", current));

                //Get pages need to Destroy
                var pagesToDestroy = current.Navigation.NavigationStack.ToList();
                // After reversing, the pages run top-first and the root is last. Removing the root
                // leaves only the pages to destroy, in top-down order.
                pagesToDestroy.Reverse();
                var rootPage = pagesToDestroy.LastOrDefault();
                pagesToDestroy.Remove(rootPage);
                // On Android with animation off, the parameterless overload is used; every other
                // case passes animated through.
                if (CommonUtilities.IsAndroidPlatform & animated == false)
                {
                    await current.Navigation.PopToRootAsync();
                }
                else
                {
                    await current.Navigation.PopToRootAsync(animated);
                }

                //Invoke OnNavigatedFrom on all pages need to destroy
                foreach (var p in pagesToDestroy)
                {
                    // Pages are destroyed only after the pop finishes, so none are torn down while
                    // still shown.
                    MvvmHelpers.OnNavigatedFrom(p, parameters);
                    MvvmHelpers.DestroyPage(p);
                }

                // The current page of the root is used so a root that is itself a container gets
                // OnNavigatedTo on its visible child.
                MvvmHelpers.OnNavigatedTo(MvvmHelpers.GetCurrentPage(rootPage), parameters);
                return new NavigationResult(true);
            }
            catch(Exception ex)
            {
                // Exceptions are logged and returned as a failed result instead of being thrown to
                // the caller.
                _logService.Log(ex);
                return new NavigationResult(ex);
            }
        }
    }
}
