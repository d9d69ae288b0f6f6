using AgreeApp.Views.Markup.Control.ExtendedElements;
using AgreeApp.Views.Page.Bases;
using AgreeApp.Views.Styles;
using Prism.Navigation;
using Button = Microsoft.Maui.Controls.Button;
using Grid = Microsoft.Maui.Controls.Grid;
using Label = Microsoft.Maui.Controls.Label;

namespace AgreeApp.Views.Page.Request;

/// <summary>
/// 承認者申請 - 宛先設定 追加編集ページ
/// </summary>
public partial class SettingDestinationApproverEditPage : PageBase
{
    #region プロパティ(外部)

    /// <summary>
    /// 画像のHeightRequest参照
    /// </summary>
    public double IconHeightRequest { get; set; }

    #endregion

    #region コンストラクタ

    /// <summary>
    /// SettingDestinationApproverEditPage
    /// </summary>
    public SettingDestinationApproverEditPage()
    {
        // 初期化
        this.InitializeComponent();
    }

    #endregion

    #region イベント

    /// <summary>
    /// 追加状態ラベル読込時
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void OnLabelAddOrReplaceApproverLoaded(object sender, EventArgs e)
    {
        // Only a Label sender is handled; any other sender leaves IconHeightRequest unchanged.
        if (sender is not Label lbAddOrReplaceApprover) return;
        // Height is read at Loaded, so the value is the label's laid-out height at that moment and
        // is not updated if the label later resizes.
        this.IconHeightRequest = lbAddOrReplaceApprover.Height;
    }
    #endregion

    /// <summary>
    /// Closes the keyboard when the list is tapped.
    /// </summary>
    private void OnGestureTapped(object sender, TappedEventArgs e) => entrySearch.Unfocus();
}
