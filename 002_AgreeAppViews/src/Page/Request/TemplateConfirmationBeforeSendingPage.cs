/*
 * Builds the pre-send confirmation page in code from SettingDestinationInfoPage's shared builders.
 * Each part of the request gets a heading with an Edit link bound to its own edit command,
 * followed by read-only labels bound to the view model's values. Only the signers are shown as a
 * row list. The approver, receiver and insert-item parts hide according to their Visible flags.
 */
using AgreeApp.Views.Markup.Extension;
using AgreeApp.Views.Page.Bases;
using Microsoft.Maui.Controls.Internals;

namespace AgreeApp.Views.Page.Request;

/// <summary>
/// 送付前の最終確認: every part of the request under a heading with its "Edit" link, and "Send".
/// </summary>
public partial class TemplateConfirmationBeforeSendingPage : PageBase
{
	public TemplateConfirmationBeforeSendingPage()
	{
		// The signer rows reach the view model's commands through the page, named "self".
		var scope = new NameScope();
		// This is set before the signer row template is created, since that template is handed
		// this scope.
		NameScope.SetNameScope(this, scope);
		((INameScope)scope).RegisterName("self", this);

		// Each Heading binds its Edit link to one command: EditDocumentsCommand,
		// EditInputInformationCommand, EditSenderCommand, EditDestinationCommand and
		// EditInsertItemsCommand.
		var content = new VerticalStackLayout
		{
			Heading(AppResources.DocumentConfirmation, "EditDocumentsCommand", null),
			Value("TemplateName", null),
			Value("DocumentNames", null),
			Heading(AppResources.InputInformationTitle, "EditInputInformationCommand", null),
			Value("EnvelopeName", null),
			Value("FolderNames", null),
			Heading(AppResources.SenderInfoTitle, "EditSenderCommand", null),
			Value("SenderName", null),
			Value("SenderDepartment", null),
			Heading(AppResources.SettingDestinationInfoTitle, "EditDestinationCommand", null),
			SettingDestinationInfoPage.SectionTitle(AppResources.SettingDestination_Approver, "VisibleApprovers"),
			Value("ApproverNames", "VisibleApprovers"),
			SettingDestinationInfoPage.SectionTitle(AppResources.SettingDestination_Signer, null),
			SettingDestinationInfoPage.RowList("ListSigners", new DataTemplate(new ConfirmationRowTemplate { _scope0 = scope }.LoadDataTemplate), null),
			SettingDestinationInfoPage.SectionTitle(AppResources.SettingDestination_Receiver, "VisibleReceivers"),
			Value("ReceiverNames", "VisibleReceivers"),
			Heading(AppResources.ConfirmSignaturePositionInputTitle, "EditInsertItemsCommand", "VisibleInsertItems"),
			Value("InsertItemValues", "VisibleInsertItems"),
		};
		// No IsEnabled path is passed, so Send has no enabled binding here, but the IsEdit trigger
		// from BuildMainLayout is still attached.
		Content = SettingDestinationInfoPage.BuildMainLayout(AppResources.ConfirmationBeforeSendingTitle, content, AppResources.DocumentDetail_btnSend, "SendCommand", null);
	}

	/// <summary>
	/// A part's heading with the "Edit" link that opens its screen.
	/// </summary>
	private static Grid Heading(string title, string editCommand, string isVisible)
	{
		// Star for the title and Auto for the link, with 10 scaled units above each heading.
		var heading = new Grid { ColumnDefinitions = { new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Auto) }, Margin = new Thickness(0, DynamicSize.CalculateSize(10), 0, 0) };
		var edit = SettingDestinationInfoPage.AddLink(AppResources.Edit, editCommand, null);
		// Top 17, right 20 and bottom 7 match SectionTitle's margins, so the link lines up with
		// the title text.
		edit.Margin = new Thickness(0, DynamicSize.CalculateSize(17), DynamicSize.CalculateSize(20), DynamicSize.CalculateSize(7));
		heading.Add(SettingDestinationInfoPage.SectionTitle(title, null), 0, 0);
		heading.Add(edit, 1, 0);
		// isVisible hides the whole heading, the title and the Edit link together.
		if (isVisible != null)
			heading.SetBinding(IsVisibleProperty, isVisible);
		return heading;
	}

	private static Label Value(string path, string isVisible)
	{
		var label = new Label
		{
			FontSize = DynamicSize.CalculateSize(14),
			TextColor = Styles.Colors.TextColorDark,
			BackgroundColor = Styles.Colors.GridBackgroundWhite,
			Padding = new Thickness(DynamicSize.CalculateSize(20), DynamicSize.CalculateSize(8)),
		};
		label.SetBinding(Label.TextProperty, path);
		if (isVisible != null)
			label.SetBinding(IsVisibleProperty, isVisible);
		return label;
	}

	private sealed partial class ConfirmationRowTemplate
	{
		internal INameScope _scope34, _scope2, _scope0;
	}
}
