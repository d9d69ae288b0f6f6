using System.ComponentModel;

namespace AgreeApp.Views.Page.Bases;

/// <summary>
/// NavigationPage whose Title follows the title of the page on top of its stack, so a tab or
/// flyout item that hosts it shows the current screen's title.
/// </summary>
public class ObserverTitleNavigationBase : NavigationPage
{
    private Microsoft.Maui.Controls.Page _observedPage;

    protected override void OnPropertyChanged(string propertyName = null)
    {
        base.OnPropertyChanged(propertyName);
        if (propertyName != nameof(CurrentPage))
            return;

        if (_observedPage != null)
            _observedPage.PropertyChanged -= OnObservedPagePropertyChanged;

        _observedPage = CurrentPage;
        if (_observedPage == null)
            return;

        _observedPage.PropertyChanged += OnObservedPagePropertyChanged;
        Title = _observedPage.Title;
    }

    private void OnObservedPagePropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(Title))
            Title = _observedPage.Title;
    }
}
