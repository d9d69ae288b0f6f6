/*
 * Goes back to the root page with navigation parameters, animated by default, and returns a Prism
 * navigation result.
 */
using System.Threading.Tasks;
using Prism.Navigation;

namespace AgreeApp.Logics.Service.Interfaces.Common
{
    public interface INavigationInternalService
    {
        Task<INavigationResult> GoBackToRootInvokeCurrentPageOnNavigatedToAsync(INavigationParameters parameters, bool animated = true);
    }
}
