namespace AgreeApp.Views.Page.Request;

/// <summary>
/// 書類確認 in edit mode (reached from the final confirmation).
/// </summary>
public class TemplateDocumentConfirmEditPage : TemplateDocumentConfirmPage
{
}
