namespace AgreeApp.Views.Model.Request;

/// <summary>
/// State of a user row on the approver add/replace screen (TemplateApproverModel).
/// </summary>
public enum ApproverAddedStatus
{
    None,
    Added,
    NotAdded,
    NotReplaced,
}
