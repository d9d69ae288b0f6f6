/*
 * Plain data holder for one template document in a confirmation list; it raises no change
 * notifications, so later changes do not reach a bound view.
 */
using AgreeApp.Logics.ApiDefinitions.Template;

namespace AgreeApp.Views.Model.Request;

public class TemplateDocumentConfirmationModel
{
    public string DocumentOrderNo { get; set; }
    public string DocumentName { get; set; }
    public string TemplateDocumentId { get; set; }
    public ImageSource Thumbnail { get; set; }
    public TemplateDetailResult.DocumentListRecord Response { get; set; }
}
