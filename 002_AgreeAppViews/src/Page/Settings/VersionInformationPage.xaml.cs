/*
 * Page class deriving from PageBase whose constructor only builds its XAML-declared content.
 */
using AgreeApp.Views.Markup.Control.ExtendedElements;
using AgreeApp.Views.Markup.Control.GroupElements;
using AgreeApp.Views.Markup.Extension;
using AgreeApp.Views.Page.Bases;
using AgreeApp.Views.Styles;

namespace AgreeApp.Views.Page.Settings;

public partial class VersionInformationPage : PageBase
{
    public VersionInformationPage()
    {
        // Loads the companion markup's elements into this page.
        this.InitializeComponent();
    }
}
