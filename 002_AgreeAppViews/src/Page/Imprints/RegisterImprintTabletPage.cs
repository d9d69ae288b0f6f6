using AgreeApp.Views.Markup.Extension;

namespace AgreeApp.Views.Page.Imprints;

/// <summary>
/// Registering an imprint on tablets: the phone layout inset from the screen edges.
/// </summary>
public class RegisterImprintTabletPage : RegisterImprintPage
{
    public RegisterImprintTabletPage()
    {
        Padding = new Thickness(DynamicSize.CalculateSize(20), 0);
    }
}
