/*
 * Popup page code-behind whose only work is loading its XAML layout.
 */
using AgreeApp.Views.Page.Bases;

namespace AgreeApp.Views.Page.Authentication;

/// <summary>
///  署名完了ページ
/// </summary>
public partial class SignatureCompletedPage : PopupBase
{
	public SignatureCompletedPage()
	{
		InitializeComponent();
	}
}
