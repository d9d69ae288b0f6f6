namespace AgreeApp.Views.Model.Settings;

/// <summary>
/// Language chosen for a template signer or receiver (TemplateSignerModel / TemplateReceiverModel.Language).
/// </summary>
public class LanguageModel
{
}
