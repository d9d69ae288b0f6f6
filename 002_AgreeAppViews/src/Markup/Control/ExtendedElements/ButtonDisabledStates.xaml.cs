/*
 * A MAUI Button subclass whose setup is defined in its paired XAML file.
 */
#nullable disable

using AgreeApp.Views.Markup.Extension;
using AgreeApp.Views.Styles;

namespace AgreeApp.Views.Markup.Control.ExtendedElements;
public partial class ButtonDisabledStates : Microsoft.Maui.Controls.Button
{
	public ButtonDisabledStates()
	{
		// Loads the paired XAML onto this instance as it is constructed.
		InitializeComponent();
	}
}
