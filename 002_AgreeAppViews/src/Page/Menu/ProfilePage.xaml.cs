/*
 * Builds the profile page from its XAML, then sets the main grid's margin, adding a scaled bottom
 * margin only on non-Android tablets.
 */
using AgreeApp.Logics.Util;
using AgreeApp.Views.Markup.Extension;
using AgreeApp.Views.Page.Bases;

namespace AgreeApp.Views.Page.Menu;

public partial class ProfilePage : PageBase
{
    public ProfilePage()
	{
		// This must run first, because this call assigns gridMain.
		InitializeComponent();
        if (CommonUtilities.IsTablet && !CommonUtilities.IsAndroidPlatform)
        {
            gridMain.Margin = new Thickness(DynamicSize.CalculateSize(20), 0, DynamicSize.CalculateSize(20), DynamicSize.CalculateSize(20));

        }
        else
        {
            gridMain.Margin = new Thickness(DynamicSize.CalculateSize(20), 0);
        }
    }
}
