namespace AgreeApp.Views.Page.PreviewDocuments;

public partial class InPersonSendCopyView : Grid
{
}
