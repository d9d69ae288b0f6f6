using AgreeApp.Views.Markup.Extension;

namespace AgreeApp.Views.Page.Imprints;

/// <summary>
/// The registered imprints on tablets: the phone layout inset from the screen edges.
/// </summary>
public class SelectRegisterImprintTabletPage : SelectRegisterImprintPage
{
    public SelectRegisterImprintTabletPage()
    {
        Padding = new Thickness(DynamicSize.CalculateSize(20), 0);
    }
}
