using AgreeApp.Views.Page.Bases;

namespace AgreeApp.Views.Page.Settings;

public partial class GeneralSettingsPage : PageBase
{
    /// <summary>
    /// Each row passes its screen's navigation key to the view model's NavigateCommand.
    /// </summary>
    public GeneralSettingsPage() => InitializeComponent();
}
