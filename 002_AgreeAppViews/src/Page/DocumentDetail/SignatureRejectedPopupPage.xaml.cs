/*
 * Popup page deriving from PopupBase whose only behavior is loading its XAML layout when
 * constructed.
 */
using AgreeApp.Views.Page.Bases;

namespace AgreeApp.Views.Page.DocumentDetail;

public partial class SignatureRejectedPopupPage : PopupBase
{
	public SignatureRejectedPopupPage()
	{
		InitializeComponent();
	}
}
