/*
 * Builds one approver row in code: a SwipeView whose right swipe item is a red delete action, and
 * whose content is a grid showing an order number, name, email and department, plus a separator
 * line and an edit action. LoadDataTemplate creates a fresh NameScope for each row and passes it
 * to every SetSize and ProvideValue call. The DynamicSize and ReferenceExtension markup extensions
 * therefore resolve names in that row scope first, then in _scope102, _scope5 and _scope0. Both
 * actions reach the page through a reference to the element named "main", and pass the row's own
 * data item as the command parameter.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls.Xaml.Internals;
using AgreeApp.Views.Converters;
using AgreeApp.Views.Markup.Converter;
using AgreeApp.Views.Markup.Effect;
using AgreeApp.Views.Markup.Extension;

namespace AgreeApp.Views.Page.Request
{
	public partial class SettingDestinationInfoPage : global::AgreeApp.Views.Page.Bases.PageBase, global::AgreeApp.Views.Util.KeyboardOverlapEditable.IKeyboardOverlapEditableHandler
	{
		private sealed partial class ApproverRowTemplate
		{
			/// <summary>
			/// Each call builds a separate row tree with its own name scope and returns the
			/// SwipeView, typed as object.
			/// </summary>
			internal object LoadDataTemplate()
			{
				var row = new SwipeView();
				// The row scope heads the scope chain that ProvideValue hands to every markup
				// extension used while building this row.
				var rowScope = new NameScope();
				NameScope.SetNameScope(row, rowScope);
				// When CanEditInfomation is false, the inverted binding makes the whole row ignore
				// input, so neither swiping nor the edit action responds.
				row.SetBinding(VisualElement.InputTransparentProperty, new Binding("CanEditInfomation", converter: InverseBooleanConverter.Instance));

				// Swipe action: delete
				var actionGrid = new Grid
				{
					HorizontalOptions = LayoutOptions.Fill,
					VerticalOptions = LayoutOptions.Fill,
				};
				// Sizes are passed as strings to the DynamicSize extension, and the value it
				// provides is what gets stored, here the width of the delete area.
				SetSize(actionGrid, VisualElement.WidthRequestProperty, "60", rowScope);
				actionGrid.BackgroundColor = global::AgreeApp.Views.Styles.Colors.ButtonBackgroundRed;

				var deleteLabel = new Label
				{
					BackgroundColor = Microsoft.Maui.Graphics.Colors.Transparent,
					HorizontalOptions = LayoutOptions.Fill,
					VerticalOptions = LayoutOptions.Fill,
					HorizontalTextAlignment = TextAlignment.Center,
					VerticalTextAlignment = TextAlignment.Center,
				};
				SetSize(deleteLabel, Label.FontSizeProperty, "14", rowScope);
				deleteLabel.TextColor = global::AgreeApp.Views.Styles.Colors.TextColorWhite;
				deleteLabel.SetValue(TouchEffect.IsHighlightOpacityProperty, true);
				// "main" is looked up through the scope chain that ProvideValue builds, starting
				// with this row's scope.
				var deleteSource = ProvideValue(new ReferenceExtension { Name = "main" }, deleteLabel, TouchEffect.CommandProperty, rowScope);
				// The command is read from the BindingContext of the element named "main", not
				// from the row item, while the "." parameter binding below passes the row item
				// itself so the command knows which approver to delete.
				deleteLabel.SetBinding(TouchEffect.CommandProperty, new Binding("BindingContext.DeleteApproverCommand", source: deleteSource));
				deleteLabel.SetBinding(TouchEffect.CommandParameterProperty, new Binding("."));
				deleteLabel.Text = AppResources.Delete;
				deleteLabel.FontAutoScalingEnabled = false;
				deleteLabel.Effects.Add(new TouchEffect());
				actionGrid.Children.Add(deleteLabel);

				// This line runs along the bottom of the delete area and uses the same trigger as
				// the content separator, so both lines appear or vanish together.
				var actionSeparator = new BoxView
				{
					HeightRequest = 1d,
					HorizontalOptions = LayoutOptions.Fill,
					VerticalOptions = LayoutOptions.End,
					InputTransparent = true,
					Color = global::AgreeApp.Views.Styles.Colors.LineColorGray,
				};
				actionSeparator.Triggers.Add(CreateSeparatorTrigger());
				actionGrid.Children.Add(actionSeparator);

				var actionItem = new SwipeItemView { Content = actionGrid };
				// The delete grid is the single item revealed from the right side of the row.
				row.RightItems = new SwipeItems { actionItem };

				// Row content
				var content = new Grid
				{
					HorizontalOptions = LayoutOptions.Fill,
					VerticalOptions = LayoutOptions.Fill,
				};
				// Fixed row height, resolved through DynamicSize like every other size in this
				// template.
				SetSize(content, VisualElement.HeightRequestProperty, "84", rowScope);
				content.BackgroundColor = global::AgreeApp.Views.Styles.Colors.GridBackgroundWhite;
				content.RowSpacing = 0d;
				content.ColumnSpacing = 0d;

				// Rows 0 to 6 alternate spacers and content: a 9 spacer, name (auto), a 4 spacer,
				// email (auto), a 4 spacer, department (auto), and a star row that takes the rest
				// of the 84 height, where the separator sits.
				content.RowDefinitions.Add(CreateRow("9", rowScope));
				content.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				content.RowDefinitions.Add(CreateRow("4", rowScope));
				content.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				content.RowDefinitions.Add(CreateRow("4", rowScope));
				content.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				content.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

				// Columns 0 to 6 are 5, 6, 44, 23, star, 35 and 20 wide; the order number uses
				// column 2, the text labels column 4 and the edit action column 5.
				content.ColumnDefinitions.Add(CreateColumn("5", rowScope));
				content.ColumnDefinitions.Add(CreateColumn("6", rowScope));
				content.ColumnDefinitions.Add(CreateColumn("44", rowScope));
				content.ColumnDefinitions.Add(CreateColumn("23", rowScope));
				content.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
				content.ColumnDefinitions.Add(CreateColumn("35", rowScope));
				content.ColumnDefinitions.Add(CreateColumn("20", rowScope));

				var orderLabel = new Label
				{
					HorizontalOptions = LayoutOptions.End,
					VerticalOptions = LayoutOptions.Center,
					InputTransparent = true,
				};
				Grid.SetRow(orderLabel, 0);
				// Spanning all seven rows lets the vertically centred order number sit in the
				// middle of the whole row.
				Grid.SetRowSpan(orderLabel, 7);
				Grid.SetColumn(orderLabel, 2);
				SetSize(orderLabel, Label.FontSizeProperty, "20", rowScope);
				orderLabel.FontFamily = global::AgreeApp.Views.Styles.Fonts.JapanBold;
				orderLabel.TextColor = global::AgreeApp.Views.Styles.Colors.TextColorDark;
				SetSize(orderLabel, View.MarginProperty, "0, 0, 0, 3", rowScope);
				orderLabel.SetBinding(Label.TextProperty, new Binding("OrderNoUi"));
				content.Children.Add(orderLabel);

				var nameLabel = new Label
				{
					HorizontalOptions = LayoutOptions.Start,
					VerticalOptions = LayoutOptions.Start,
					VerticalTextAlignment = TextAlignment.Start,
					HorizontalTextAlignment = TextAlignment.Start,
					MaxLines = 1,
					LineBreakMode = LineBreakMode.TailTruncation,
					InputTransparent = true,
				};
				Grid.SetRow(nameLabel, 1);
				Grid.SetColumn(nameLabel, 4);
				SetSize(nameLabel, Label.FontSizeProperty, "14", rowScope);
				nameLabel.FontFamily = global::AgreeApp.Views.Styles.Fonts.JapanBold;
				nameLabel.TextColor = global::AgreeApp.Views.Styles.Colors.TextColorDark;
				// Name, email and department all go through StringIsNullOrEmptyDisplayConverter,
				// so null or empty values are shown in whatever form that converter supplies.
				nameLabel.SetBinding(Label.TextProperty, new Binding("Name", converter: StringIsNullOrEmptyDisplayConverter.Instance));
				content.Children.Add(nameLabel);

				var emailLabel = new Label
				{
					HorizontalOptions = LayoutOptions.Start,
					VerticalOptions = LayoutOptions.Start,
					VerticalTextAlignment = TextAlignment.Start,
					HorizontalTextAlignment = TextAlignment.Start,
					InputTransparent = true,
					MaxLines = 1,
					LineBreakMode = LineBreakMode.TailTruncation,
				};
				Grid.SetRow(emailLabel, 3);
				Grid.SetColumn(emailLabel, 4);
				SetSize(emailLabel, Label.FontSizeProperty, "11", rowScope);
				emailLabel.TextColor = global::AgreeApp.Views.Styles.Colors.TextColorDark;
				emailLabel.SetBinding(Label.TextProperty, new Binding("Email", converter: StringIsNullOrEmptyDisplayConverter.Instance));
				content.Children.Add(emailLabel);

				var departmentLabel = new Label
				{
					HorizontalOptions = LayoutOptions.Start,
					VerticalOptions = LayoutOptions.Start,
					VerticalTextAlignment = TextAlignment.Start,
					InputTransparent = true,
					HorizontalTextAlignment = TextAlignment.Start,
				};
				Grid.SetRow(departmentLabel, 5);
				Grid.SetColumn(departmentLabel, 4);
				SetSize(departmentLabel, Label.FontSizeProperty, "11", rowScope);
				departmentLabel.MaxLines = 1;
				departmentLabel.LineBreakMode = LineBreakMode.TailTruncation;
				departmentLabel.TextColor = global::AgreeApp.Views.Styles.Colors.TextColorDark;
				departmentLabel.SetBinding(Label.TextProperty, new Binding("Department", converter: StringIsNullOrEmptyDisplayConverter.Instance));
				content.Children.Add(departmentLabel);

				var separator = new BoxView
				{
					HeightRequest = 1d,
					InputTransparent = true,
					HorizontalOptions = LayoutOptions.Fill,
					VerticalOptions = LayoutOptions.End,
				};
				Grid.SetRow(separator, 6);
				// Spans all seven columns, and the margin insets the line by 19.5 on the left and
				// 20.5 on the right.
				Grid.SetColumnSpan(separator, 7);
				SetSize(separator, View.MarginProperty, "19.5, 0, 20.5, 0", rowScope);
				separator.Color = global::AgreeApp.Views.Styles.Colors.LineColorGray;
				separator.Triggers.Add(CreateSeparatorTrigger());
				content.Children.Add(separator);

				var editLabel = new Label
				{
					HorizontalOptions = LayoutOptions.End,
					VerticalOptions = LayoutOptions.Center,
				};
				Grid.SetRow(editLabel, 0);
				Grid.SetRowSpan(editLabel, 7);
				Grid.SetColumn(editLabel, 5);
				// The edit action is shown only while CanEditInfomation is true, the same flag
				// that the row's input transparency depends on.
				editLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("CanEditInfomation"));
				SetSize(editLabel, Label.FontSizeProperty, "14", rowScope);
				editLabel.TextColor = global::AgreeApp.Views.Styles.Colors.TextColorBlue;
				editLabel.SetValue(TouchEffect.IsHighlightOpacityProperty, true);
				var editSource = ProvideValue(new ReferenceExtension { Name = "main" }, editLabel, TouchEffect.CommandProperty, rowScope);
				// As with delete, the command comes from the "main" element's BindingContext and
				// the parameter is the row item.
				editLabel.SetBinding(TouchEffect.CommandProperty, new Binding("BindingContext.EditApproverCommand", source: editSource));
				editLabel.SetBinding(TouchEffect.CommandParameterProperty, new Binding("."));
				editLabel.Text = AppResources.Edit;
				editLabel.Effects.Add(new TouchEffect());
				content.Children.Add(editLabel);

				row.Content = content;
				return row;
			}

			/// <summary>
			/// Creates a row with a fixed height resolved through DynamicSize; CreateColumn does
			/// the same for widths.
			/// </summary>
			private RowDefinition CreateRow(string size, INameScope rowScope)
			{
				var definition = new RowDefinition();
				SetSize(definition, RowDefinition.HeightProperty, size, rowScope);
				return definition;
			}

			private ColumnDefinition CreateColumn(string size, INameScope rowScope)
			{
				var definition = new ColumnDefinition();
				SetSize(definition, ColumnDefinition.WidthProperty, size, rowScope);
				return definition;
			}

			/// <summary>
			/// A new trigger is built for each separator. When IsVisibleLineSeparator matches
			/// "False", the setter makes the line transparent; otherwise the LineColorGray colour
			/// set directly on the BoxView applies.
			/// </summary>
			private static DataTrigger CreateSeparatorTrigger()
			{
				var trigger = new DataTrigger(typeof(BoxView))
				{
					Binding = new Binding("IsVisibleLineSeparator"),
					Value = "False",
				};
				trigger.Setters.Add(new Setter { Property = BoxView.ColorProperty, Value = Microsoft.Maui.Graphics.Colors.Transparent });
				return trigger;
			}

			/// <summary>
			/// Resolves the size string through DynamicSize for this target and property, then
			/// stores the result with SetValue.
			/// </summary>
			private void SetSize(BindableObject target, BindableProperty property, string size, INameScope rowScope)
			{
				target.SetValue(property, ProvideValue(new DynamicSize { Value = size }, target, property, rowScope));
			}

			private object ProvideValue(IMarkupExtension extension, object target, object property, INameScope rowScope)
			{
				// The scope array sets the lookup order for names: the row's own scope first, then
				// the three outer scopes.
				var valueTarget = new SimpleValueTargetProvider(
					new object[] { target },
					property,
					new INameScope[] { rowScope, _scope102, _scope5, _scope0 },
					false);
				var serviceProvider = new XamlServiceProvider();
				// One provider object is registered under both interfaces, so an extension can
				// read its target and property and also resolve named references like "main".
				serviceProvider.Add(typeof(IProvideValueTarget), valueTarget);
				serviceProvider.Add(typeof(IReferenceProvider), valueTarget);
				return extension.ProvideValue(serviceProvider);
			}
		}
	}
}
