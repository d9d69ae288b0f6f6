namespace AgreeApp.Views.Page.Request;

/// <summary>
/// 入力者情報 in edit mode (reached from the final confirmation).
/// </summary>
public class TemplateInputInformationEditPage : TemplateInputInformationPage
{
}
