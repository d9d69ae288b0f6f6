using AgreeApp.Views.Markup.Extension;

namespace AgreeApp.Views.Page.Settings;

/// <summary>
/// The general settings on tablets: the phone layout inset from the screen edges.
/// </summary>
public class GeneralSettingsTabletPage : GeneralSettingsPage
{
    public GeneralSettingsTabletPage()
    {
        Padding = new Thickness(DynamicSize.CalculateSize(20), 0);
    }
}
