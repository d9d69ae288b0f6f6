/*
 * Code-behind for a PopupBase popup whose layout and content are all defined in its XAML.
 */
using AgreeApp.Views.Page.Bases;
using AgreeApp.Views.Styles;

namespace AgreeApp.Views.Page.PreviewDocuments;

/// <summary>
/// 署名完了ポップアップ
/// </summary>
public partial class InPersonCompletedSigningPopup : PopupBase
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public InPersonCompletedSigningPopup()
    {
        // Builds the controls declared in the paired XAML; no other setup follows.
        InitializeComponent();
    }
}
