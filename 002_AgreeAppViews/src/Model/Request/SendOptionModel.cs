using AgreeApp.Logics.Enums;

namespace AgreeApp.Views.Model.Request;

/// <summary>
/// One send choice of a template document (TemplateDocumentSendingOptionModel.SendSettings).
/// </summary>
public class SendOptionModel
{
    public ReceiverDocumentSendingSetting Value { get; set; }

    public string Name { get; set; }
}
