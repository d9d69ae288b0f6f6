using AgreeApp.Views.Page.Bases;

namespace AgreeApp.Views.Page.Request;

public partial class SettingDestinationSignerEditPage : PageBase
{
    public SettingDestinationSignerEditPage()
    {
        // Loads the controls declared in the page's XAML.
        InitializeComponent();
    }
}
