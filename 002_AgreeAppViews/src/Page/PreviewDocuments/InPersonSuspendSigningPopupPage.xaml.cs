/*
 * Code-behind for a popup page derived from PopupBase; its constructor only loads the XAML-defined
 * layout.
 */
using AgreeApp.Views.Page.Bases;

namespace AgreeApp.Views.Page.PreviewDocuments;

public partial class InPersonSuspendSigningPopupPage : PopupBase
{
	public InPersonSuspendSigningPopupPage()
	{
		InitializeComponent();
	}
}
