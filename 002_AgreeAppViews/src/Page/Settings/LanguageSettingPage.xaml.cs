/*
 * Code-behind for the language settings page, a PageBase subclass whose constructor builds the
 * content declared in its XAML.
 */
using AgreeApp.Views.Markup.Control.GroupElements;
using AgreeApp.Views.Markup.Effect;
using AgreeApp.Views.Markup.Extension;
using AgreeApp.Views.Page.Bases;
using AgreeApp.Views.Styles;
using Microsoft.Maui.Controls.Compatibility;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;
using Microsoft.Maui.Controls.Shapes;
using static Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific.Picker;

namespace AgreeApp.Views.Page.Settings;

public partial class LanguageSettingPage : PageBase
{
	#region Constractors

	public LanguageSettingPage()
	{
		// Generated from the matching XAML; it creates the page's declared elements before the
		// page is used.
		InitializeComponent();
	}

	#endregion

}
