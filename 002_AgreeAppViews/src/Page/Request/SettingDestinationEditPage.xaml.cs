/*
 * Edit page that inherits all behaviour from SettingDestinationInfoPage and only loads its own
 * XAML.
 */
namespace AgreeApp.Views.Page.Request;

public partial class SettingDestinationEditPage : SettingDestinationInfoPage
{
	public SettingDestinationEditPage()
	{
		// Builds the XAML-declared controls, which stay unset until this runs.
		InitializeComponent();
	}
}
