/*
 * Sets up the workflow detail page: after the markup loads, it replaces the loading delegates of
 * two resource data templates with nested loader objects and sizes the bottom button row.
 */
using AgreeApp.Views.Markup.Control.GroupElements;
using AgreeApp.Views.Markup.Extension;
using AgreeApp.Views.Page.Bases;
using AgreeApp.Views.Styles;

namespace AgreeApp.Views.Page.DocumentDetail;
public partial class WorkflowDetailPage : PageBase
{
	public WorkflowDetailPage()
	{
		// Must run first, since the resources and rowBottomButton read below come from the markup.
		InitializeComponent();
		// The document and approver rows are built in code (DocumentsTemplateLoader,
		// ApproversTemplateLoader) in place of the placeholder templates.
		var documentsTemplate = (DataTemplate)Resources["listDocumentsTemplate"];
		// Unlike the approvers loader, this one is handed the template itself and the page through
		// parentValues.
		documentsTemplate.LoadTemplate = new DocumentsTemplateLoader { parentValues = new object[] { documentsTemplate, this } }.LoadDataTemplate;
		var approversTemplate = (DataTemplate)Resources["listApproversTemplate"];
		approversTemplate.LoadTemplate = new ApproversTemplateLoader().LoadDataTemplate;
		rowBottomButton.Height = DynamicSize.CalculateSize(68);
	}

	private sealed partial class DocumentsTemplateLoader
	{
		/// <summary>
		/// Filled only by the object initializer when the documents template is wired.
		/// </summary>
		internal object[] parentValues;
	}
}
