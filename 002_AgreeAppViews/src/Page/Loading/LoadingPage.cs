using Prism.Dialogs;

namespace AgreeApp.Views.Page.Loading;

/// <summary>
/// Busy overlay: a spinner that ILoadingService lays over the owner page while a view model is
/// busy (ViewModelBase.ShowBusyCursor / HideBusyCursor). Registered as the dialog "LoadingPage".
/// </summary>
public class LoadingPage : ContentView, IDialogAware
{
    public LoadingPage()
    {
        Content = new ActivityIndicator
        {
            IsRunning = true,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
        };
    }

    /// <inheritdoc/>
    public DialogCloseListener RequestClose { get; }

    /// <inheritdoc/>
    public bool CanCloseDialog() => true;

    /// <inheritdoc/>
    public void OnDialogClosed()
    {
    }

    /// <inheritdoc/>
    public void OnDialogOpened(IDialogParameters parameters)
    {
    }
}
