/*
 * Page code-behind whose constructor only builds the controls declared in its XAML.
 */
using AgreeApp.Views.Markup.Extension;
using AgreeApp.Views.Styles;

namespace AgreeApp.Views.Page.Settings;

public partial class FaceIDSettingPage : Bases.PageBase
{
	public FaceIDSettingPage()
	{
		InitializeComponent();
	}
}
