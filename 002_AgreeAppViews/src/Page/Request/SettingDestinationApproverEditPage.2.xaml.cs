using AgreeApp.Models.Enums;
using AgreeApp.Prism.PrismBase;
using AgreeApp.ViewModels.Pages.Request.SettingDestinationApprover;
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
    #region クラス変数

    /// <summary>
    /// PageBase
    /// </summary>
    private AgreePageBase<SettingDestinationApproverEditPageModel> _pageModel = null!;

    #endregion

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

        // サイズ設定
        this.DataTemplateSet();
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

    #region メソッド
    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="navigationParameters"></param>
    public override async Task InitializeAsync(INavigationParameters? navigationParameters)
    {
        // PageModel初期化
        await this.InitializeAsyncPageModel(navigationParameters);
        // The cast assumes InitializeAsyncPageModel has set BindingContext to an AgreePageBase of
        // this page model; any other context throws InvalidCastException here.
        this._pageModel = (AgreePageBase<SettingDestinationApproverEditPageModel>)this.BindingContext;
    }

    #endregion
}
