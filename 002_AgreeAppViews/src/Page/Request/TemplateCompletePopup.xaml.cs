/*
 * Code-behind for a popup that builds its XAML-declared content on construction.
 */
using AgreeApp.Views.Markup.Extension;

namespace AgreeApp.Views.Page.Request;

public partial class TemplateCompletePopup
{
    public TemplateCompletePopup()
    {
        // Named XAML elements are unavailable until this runs.
        InitializeComponent();
    }
}
