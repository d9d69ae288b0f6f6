/*
 * Builds the destination-settings page in code, with no XAML. The constructor gives the page its
 * own NameScope with itself registered as "main" and creates the row templates with that scope. It
 * then stacks three sections, approvers, signers and receivers, each a bound row list with a link
 * below. BuildMainLayout wraps that stack in a navigation bar, a scroll view and a bottom button.
 * The static builders are internal, so TemplateConfirmationBeforeSendingPage builds its screen
 * from the same parts.
 */
using AgreeApp.Views.Markup.Control.ExtendedElements;
using AgreeApp.Views.Markup.Control.GroupElements;
using AgreeApp.Views.Markup.Effect;
using AgreeApp.Views.Markup.Extension;
using AgreeApp.Views.Page.Bases;
using AgreeApp.Views.Util.KeyboardOverlapEditable;
using Microsoft.Maui.Controls.Internals;

namespace AgreeApp.Views.Page.Request;

/// <summary>
/// 送り先情報入力ページ: the approvers, signers and receivers, each list made from its row template.
/// </summary>
public partial class SettingDestinationInfoPage : PageBase, IKeyboardOverlapEditableHandler
{
	public SettingDestinationInfoPage()
	{
		// The rows reach the view model's commands through the page, named "main".
		var scope = new NameScope();
		// This is set up before the templates below, each of which is handed this scope.
		NameScope.SetNameScope(this, scope);
		((INameScope)scope).RegisterName("main", this);
		// The receiver template is created first and its LoadTemplate assigned afterwards, because
		// parentValues must hold the template itself as well as the page.
		var receiverTemplate = new DataTemplate();
		receiverTemplate.LoadTemplate = new SettingDestinationInfoTemplate { _scope0 = scope, parentValues = new object[] { receiverTemplate, this } }.LoadDataTemplate;

		// The approver parts bind IsVisible to VisibleApprovers, the signer list switches template
		// while IsSortingSigners is true, and the receivers are always shown.
		var content = new VerticalStackLayout
		{
			SectionTitle(AppResources.SettingDestination_Approver, "VisibleApprovers"),
			RowList("ListApprovers", new DataTemplate(new ApproverRowTemplate { _scope0 = scope }.LoadDataTemplate), "VisibleApprovers"),
			AddLink(AppResources.SettingDestination_AddApprover, "AddApproverCommand", "VisibleApprovers"),
			SectionTitle(AppResources.SettingDestination_Signer, null),
			SortableRowList("ListSigners", new DataTemplate(new RequestLayoutBuilder { _scope0 = scope }.LoadDataTemplate),
				new DataTemplate(new RequestTemplateScopes { _scope0 = scope }.LoadDataTemplate), "IsSortingSigners"),
			SortLink("SortSignersCommand", "IsSortingSigners"),
			SectionTitle(AppResources.SettingDestination_Receiver, null),
			RowList("ListReceivers", receiverTemplate, null),
			AddLink(AppResources.SettingDestination_AddReceiver, "AddReceiverCommand", null),
		};
		// The bottom button reads Next, runs NextCommand and is enabled by IsEnabledButtonNext.
		Content = BuildMainLayout(AppResources.SettingDestinationInfoTitle, content, AppResources.Next, "NextCommand", "IsEnabledButtonNext");
	}

	/// <summary>
	/// Navigation bar, the scrolled content and the bottom button, which reads "Done" in edit mode.
	/// </summary>
	internal static Grid BuildMainLayout(string title, View content, string buttonText, string command, string isEnabled)
	{
		// The left button of the bar runs the view model's GoBackCommand.
		var navBar = new NavigationBar { CenterToolBarType = ToolBarType.CenterToolBarType.Title, Text = title };
		navBar.SetBinding(NavigationBar.LeftCommandProperty, "GoBackCommand");
		var bottomButton = new ButtonDisabledStates { Text = buttonText };
		bottomButton.SetBinding(Button.CommandProperty, command);
		// IsEnabled is bound only when a property name is given; with null the button's IsEnabled
		// is left alone.
		if (isEnabled != null)
			bottomButton.SetBinding(IsEnabledProperty, isEnabled);
		// While IsEdit is true, the trigger replaces the button text with Done; when IsEdit turns
		// false, the original text returns.
		var editTrigger = new DataTrigger(typeof(Button)) { Binding = new Binding("IsEdit"), Value = true };
		editTrigger.Setters.Add(new Setter { Property = Button.TextProperty, Value = AppResources.Done });
		bottomButton.Triggers.Add(editTrigger);

		// Three rows: the navigation bar at its own height, the content filling the rest, and a
		// fixed scaled 66 for the button.
		var grid = new Grid
		{
			BackgroundColor = Styles.Colors.BackgroundColorGray,
			RowSpacing = 0,
			RowDefinitions = { new RowDefinition(GridLength.Auto), new RowDefinition(GridLength.Star), new RowDefinition(DynamicSize.CalculateSize(66)) },
		};
		grid.Add(navBar, 0, 0);
		// The bottom padding leaves 20 scaled units below the last item.
		grid.Add(new ScrollView { Content = content, Padding = new Thickness(0, 0, 0, DynamicSize.CalculateSize(20)) }, 0, 1);
		// The shadow view and the button share row 2; the button is added later and so is drawn on
		// top.
		grid.Add(new ContentViewShadowTop { BackgroundColor = Styles.Colors.ButtonBackgroundWhite }, 0, 2);
		grid.Add(bottomButton, 0, 2);
		return grid;
	}

	/// <summary>
	/// isVisible is a binding path; with null the title is always shown.
	/// </summary>
	internal static Label SectionTitle(string text, string isVisible)
	{
		var label = new Label
		{
			Text = text,
			FontFamily = Styles.Fonts.JapanBold,
			FontSize = DynamicSize.CalculateSize(14),
			TextColor = Styles.Colors.TextColorBlack,
			Margin = new Thickness(DynamicSize.CalculateSize(20), DynamicSize.CalculateSize(17), DynamicSize.CalculateSize(20), DynamicSize.CalculateSize(7)),
		};
		if (isVisible != null)
			label.SetBinding(IsVisibleProperty, isVisible);
		return label;
	}

	internal static StackLayout RowList(string itemsSource, DataTemplate template, string isVisible)
	{
		// BindableLayout creates one child per item of the bound list, all at once; rows are not
		// recycled.
		var list = new StackLayout { Spacing = 0, BackgroundColor = Styles.Colors.GridBackgroundWhite };
		list.SetBinding(BindableLayout.ItemsSourceProperty, itemsSource);
		BindableLayout.SetItemTemplate(list, template);
		if (isVisible != null)
			list.SetBinding(IsVisibleProperty, isVisible);
		return list;
	}

	/// <summary>
	/// Rows from the first template, or from the second while sorting.
	/// </summary>
	internal static StackLayout SortableRowList(string itemsSource, DataTemplate template, DataTemplate sortableTemplate, string isSorting)
	{
		// The list starts from the normal template. The trigger swaps in sortableTemplate while
		// isSorting is true, and when it turns false the setter is undone and the first template
		// comes back.
		var list = RowList(itemsSource, template, null);
		var sortTrigger = new DataTrigger(typeof(StackLayout)) { Binding = new Binding(isSorting), Value = true };
		sortTrigger.Setters.Add(new Setter { Property = BindableLayout.ItemTemplateProperty, Value = sortableTemplate });
		list.Triggers.Add(sortTrigger);
		return list;
	}

	/// <summary>
	/// Starts sorting the rows above, and reads "Done" while sorting.
	/// </summary>
	internal static Label SortLink(string command, string isSorting)
	{
		// The text starts as AppResources.Change and becomes Done while isSorting is true.
		var label = AddLink(AppResources.Change, command, null);
		var sortTrigger = new DataTrigger(typeof(Label)) { Binding = new Binding(isSorting), Value = true };
		sortTrigger.Setters.Add(new Setter { Property = Label.TextProperty, Value = AppResources.Done });
		label.Triggers.Add(sortTrigger);
		return label;
	}

	/// <summary>
	/// A blue tappable text running a command of the view model.
	/// </summary>
	internal static Label AddLink(string text, string command, string isVisible)
	{
		var label = new Label
		{
			Text = text,
			FontSize = DynamicSize.CalculateSize(14),
			TextColor = Styles.Colors.TextColorBlue,
			HorizontalOptions = LayoutOptions.Center,
			Margin = new Thickness(0, DynamicSize.CalculateSize(12)),
		};
		// The tap command is a TouchEffect attached property bound to the view model; the effect
		// itself is added two lines below.
		label.SetBinding(TouchEffect.CommandProperty, command);
		label.SetValue(TouchEffect.IsHighlightOpacityProperty, true);
		label.Effects.Add(new TouchEffect());
		if (isVisible != null)
			label.SetBinding(IsVisibleProperty, isVisible);
		return label;
	}

	private sealed partial class RequestLayoutBuilder
	{
		/// <summary>
		/// These template holders carry name scopes; the constructor sets only _scope0, the page's
		/// scope that holds "main".
		/// </summary>
		internal INameScope _scope107, _scope5, _scope0;
	}

	private sealed partial class RequestTemplateScopes
	{
		internal INameScope _scope109, _scope5, _scope0;
	}

	private sealed partial class SettingDestinationInfoTemplate
	{
		internal INameScope _scope111, _scope5, _scope0;
		/// <summary>
		/// For the receiver template, this holds the DataTemplate itself and the page.
		/// </summary>
		internal object[] parentValues;
	}

	private sealed partial class ApproverRowTemplate
	{
		internal INameScope _scope102, _scope5, _scope0;
	}
}
