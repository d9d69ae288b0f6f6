using System.Threading.Tasks;

namespace AgreeApp.Views.ViewModel.Bases;

/// <summary>
/// Base of popup view models. The app treats the top popup's view model as the current
/// ViewModelBase (app links, push taps, the Android back and foreground handling).
/// </summary>
public abstract class PopupViewModelBase : ViewModelBase
{
    /// <summary>
    /// Closes the popup by going back from its page.
    /// </summary>
    /// <param name="animated">Animate the close.</param>
    public virtual Task CloseAsync(bool animated)
    {
        return GetOwnerPage().CreateNavigationService().PopAsync(null, animated);
    }
}
