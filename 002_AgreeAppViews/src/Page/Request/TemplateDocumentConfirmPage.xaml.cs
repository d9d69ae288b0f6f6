using AgreeApp.Views.Page.Bases;

namespace AgreeApp.Views.Page.Request;

/// <summary>
/// 書類テンプレート選択確認画面
/// </summary>
public partial class TemplateDocumentConfirmPage : PageBase
{
    #region コンストラクタ

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public TemplateDocumentConfirmPage()
    {
        // Loads the XAML layout; named elements such as rowBottomButton exist only after this
        // call.
        this.InitializeComponent();
        rowBottomButton.Height = Markup.Extension.DynamicSize.CalculateSize(66);
        // Each document row is built by DocumentItemTemplate.
        BindableLayout.SetItemTemplate(stackPreviewDocuments, new DataTemplate(new DocumentItemTemplate().LoadDataTemplate));
    }

    #endregion
}
