using AgreeApp.Views.Page.Bases;

namespace AgreeApp.Views.Page.Request;

public partial class SettingDestinationReceiverEditPage : PageBase
{
    public SettingDestinationReceiverEditPage()
    {
        // Loads the controls declared in the page's XAML.
        InitializeComponent();
    }
}
