/*
 * Builds in code the visual tree for one signer row: an outer grid holding a red delete strip, and
 * over it a white content grid with a colour bar, a trash icon, an order number, name, contact and
 * organization labels, a separator and a sort icon. LoadDataTemplate is the entry point. It finds
 * the element named "main" through FindByName, so command bindings can reach that element's
 * BindingContext, while bindings with no source resolve against the row's own item. Every size,
 * margin, font size and grid track passes through SetSize, which hands the string to a DynamicSize
 * markup extension and applies what it returns.
 */
using AgreeApp.Views.Util.KeyboardOverlapEditable;
using static System.Net.Mime.MediaTypeNames;
using Application = Microsoft.Maui.Controls.Application;
using Image = Microsoft.Maui.Controls.Image;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;
using AgreeApp.Views.Markup.Control.ExtendedElements;
using AgreeApp.Views.Markup.Effect;
using AgreeApp.Views.Markup.Extension;
using AgreeApp.Views.Converters;
using System.Runtime.CompilerServices;
using AgreeApp.Views.Page.Bases;
using AgreeApp.Views.Model.Request;
using AgreeApp.Views.ViewModel.Bases;
using AgreeApp.Views.Styles;
using AgreeApp.Views.ViewModel.Request;

namespace AgreeApp.Views.Page.Request;

public partial class SettingDestinationInfoPage : PageBase, IKeyboardOverlapEditableHandler
{
	private sealed partial class RequestTemplateScopes
	{
		/// <summary>
		/// Returns a new, unattached tree on each call, so every row gets its own elements. The
		/// outer grid is the root, and the commands below pass it as their parameter.
		/// </summary>
		internal object LoadDataTemplate()
		{
			// Resolved once per call and used as the binding source for the three commands. If no
			// scope knows "main", this is null.
			object main = FindByName("main");

			var gridCellSignerTemplate = new Grid
			{
				HorizontalOptions = LayoutOptions.Fill,
				VerticalOptions = LayoutOptions.Fill,
				BackgroundColor = Styles.Colors.GridBackgroundWhite,
				RowSpacing = 0,
				ColumnSpacing = 0,
			};
			// A fresh NameScope per call keeps names registered in one row apart from those
			// registered in another row built by the same method.
			var cellScope = new NameScope();
			NameScope.SetNameScope(gridCellSignerTemplate, cellScope);
			Register(cellScope, "gridCellSignerTemplate", gridCellSignerTemplate);
			SetSize(gridCellSignerTemplate, VisualElement.HeightRequestProperty, "84");

			// Delete area revealed behind the row
			var deleteGrid = new Grid
			{
				HorizontalOptions = LayoutOptions.End,
				VerticalOptions = LayoutOptions.Fill,
				RowSpacing = 0,
				ColumnSpacing = 0,
				BackgroundColor = Styles.Colors.ButtonBackgroundRed,
			};
			SetSize(deleteGrid, VisualElement.HeightRequestProperty, "84");
			SetSize(deleteGrid, VisualElement.WidthRequestProperty, "60");

			var deleteLabel = new Label
			{
				HorizontalOptions = LayoutOptions.Fill,
				VerticalOptions = LayoutOptions.Fill,
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
				TextColor = Styles.Colors.TextColorWhite,
			};
			SetSize(deleteLabel, Label.FontSizeProperty, "14");
			deleteLabel.SetValue(TouchEffect.IsHighlightOpacityProperty, true);
			// The command is read from the page element's BindingContext, not from the row item.
			deleteLabel.SetBinding(TouchEffect.CommandProperty, new Binding("BindingContext.DeleteSignerCommand", source: main));
			// With no source, "." is this label's own BindingContext, so the delete command
			// receives the row item itself. The tap area and trash icon pass the outer grid
			// instead.
			deleteLabel.SetBinding(TouchEffect.CommandParameterProperty, new Binding("."));
			deleteLabel.Text = AppResources.Delete;
			deleteLabel.Effects.Add(new TouchEffect());
			deleteGrid.Children.Add(deleteLabel);

			var deleteSeparator = new BoxView
			{
				HeightRequest = 1,
				HorizontalOptions = LayoutOptions.Fill,
				VerticalOptions = LayoutOptions.End,
				InputTransparent = true,
				Color = Styles.Colors.LineColorGray,
			};
			// Lets the item hide the bottom line, for example on the last row, in step with the
			// separator of the content grid.
			deleteSeparator.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsVisibleLineSeparator"));
			deleteGrid.Children.Add(deleteSeparator);

			// Added before the content grid, so it sits in the same cell beneath it. The white
			// content grid, added later, draws on top and covers the 60-wide strip at the right
			// edge.
			gridCellSignerTemplate.Children.Add(deleteGrid);

			// Row content
			var gridBackgroundApprover = new Grid
			{
				HorizontalOptions = LayoutOptions.Fill,
				VerticalOptions = LayoutOptions.Fill,
				BackgroundColor = Styles.Colors.GridBackgroundWhite,
				RowSpacing = 0,
				ColumnSpacing = 0,
			};
			// Only two elements get names in the row scope: the root and this content grid.
			Register(cellScope, "gridBackgroundApprover", gridBackgroundApprover);
			SetSize(gridBackgroundApprover, VisualElement.HeightRequestProperty, "84");

			// The rows are 9, Auto, 3, Auto, 5, Auto, Star. The three Auto rows hold name, contact
			// and organization at indexes 1, 3 and 5. The Star row 6 takes the remaining height
			// and carries the separator at its bottom.
			gridBackgroundApprover.RowDefinitions.Add(SizedRow("9"));
			gridBackgroundApprover.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
			gridBackgroundApprover.RowDefinitions.Add(SizedRow("3"));
			gridBackgroundApprover.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
			gridBackgroundApprover.RowDefinitions.Add(SizedRow("5"));
			gridBackgroundApprover.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
			gridBackgroundApprover.RowDefinitions.Add(new RowDefinition(GridLength.Star));

			// The nine columns are 5, 15, 15, 12, 40, 10, Star, 35, 20. Index 0 is the colour bar,
			// 2 the trash icon, 4 the order number, 6 the text column and 7 the sort icon. The
			// others are spacing.
			gridBackgroundApprover.ColumnDefinitions.Add(SizedColumn("5"));
			gridBackgroundApprover.ColumnDefinitions.Add(SizedColumn("15"));
			gridBackgroundApprover.ColumnDefinitions.Add(SizedColumn("15"));
			gridBackgroundApprover.ColumnDefinitions.Add(SizedColumn("12"));
			gridBackgroundApprover.ColumnDefinitions.Add(SizedColumn("40"));
			gridBackgroundApprover.ColumnDefinitions.Add(SizedColumn("10"));
			gridBackgroundApprover.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
			gridBackgroundApprover.ColumnDefinitions.Add(SizedColumn("35"));
			gridBackgroundApprover.ColumnDefinitions.Add(SizedColumn("20"));

			// Added first, so it lies under every other child and covers all 7 rows and 9 columns.
			// The labels and the sort icon are InputTransparent, so taps on them reach this area,
			// while the trash icon takes its own taps.
			var tapArea = new BoxView
			{
				HorizontalOptions = LayoutOptions.Fill,
				VerticalOptions = LayoutOptions.Fill,
				Color = Microsoft.Maui.Graphics.Colors.Transparent,
			};
			Grid.SetRowSpan(tapArea, 7);
			Grid.SetColumnSpan(tapArea, 9);
			tapArea.SetBinding(TouchEffect.CommandProperty, new Binding("BindingContext.SortableSignerTapCommand", source: main));
			// The parameter is the outer grid built by this call, not the item. A handler can
			// reach the item through that grid's BindingContext.
			tapArea.SetBinding(TouchEffect.CommandParameterProperty, new Binding(".", source: gridCellSignerTemplate));
			tapArea.Effects.Add(new TouchEffect());
			gridBackgroundApprover.Children.Add(tapArea);

			var signerColorBar = new BoxView
			{
				HorizontalOptions = LayoutOptions.Fill,
				VerticalOptions = LayoutOptions.Center,
			};
			Grid.SetRow(signerColorBar, 0);
			Grid.SetRowSpan(signerColorBar, 7);
			Grid.SetColumn(signerColorBar, 0);
			// 80 high inside an 84-high row and centred vertically, so it leaves a 2-unit gap
			// above and below.
			SetSize(signerColorBar, VisualElement.HeightRequestProperty, "80");
			signerColorBar.SetBinding(BoxView.ColorProperty, new Binding("CorrespondentSignerColor"));
			gridBackgroundApprover.Children.Add(signerColorBar);

			var trashBinImage = new Image
			{
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center,
				Source = ImageSource.FromFile("trash_bin"),
				Aspect = Aspect.AspectFit,
			};
			Grid.SetRow(trashBinImage, 0);
			Grid.SetRowSpan(trashBinImage, 7);
			Grid.SetColumn(trashBinImage, 2);
			SetSize(trashBinImage, VisualElement.WidthRequestProperty, "15");
			SetSize(trashBinImage, VisualElement.HeightRequestProperty, "17");
			// Shown only while IsEnabledSwitchAndOrSigners is true, the same flag that controls
			// the sort icon, so the two icons appear and disappear together.
			trashBinImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsEnabledSwitchAndOrSigners"));
			// The negative top margin draws the icon upward from its centred position. The order
			// label uses the same kind of offset.
			SetSize(trashBinImage, View.MarginProperty, "0, -6, 0, 0");
			trashBinImage.SetValue(TouchEffect.IsHighlightOpacityProperty, true);
			trashBinImage.SetBinding(TouchEffect.CommandProperty, new Binding("BindingContext.SignerTrashBinCommand", source: main));
			trashBinImage.SetBinding(TouchEffect.CommandParameterProperty, new Binding(".", source: gridCellSignerTemplate));
			trashBinImage.Effects.Add(new TouchEffect());
			gridBackgroundApprover.Children.Add(trashBinImage);

			var orderLabel = new Label
			{
				InputTransparent = true,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center,
				TextColor = Styles.Colors.TextColorDark,
			};
			Grid.SetRow(orderLabel, 0);
			Grid.SetRowSpan(orderLabel, 7);
			Grid.SetColumn(orderLabel, 4);
			SetSize(orderLabel, View.MarginProperty, "0, -8, 0, 0");
			SetSize(orderLabel, Label.FontSizeProperty, "20");
			// Spans all rows, so the number is centred against the full row height, not against
			// one text line.
			orderLabel.SetBinding(Label.TextProperty, new Binding("OrderNoLogic"));
			gridBackgroundApprover.Children.Add(orderLabel);

			var nameLabel = new Label
			{
				InputTransparent = true,
				HorizontalOptions = LayoutOptions.Fill,
				VerticalOptions = LayoutOptions.Start,
				VerticalTextAlignment = TextAlignment.Start,
				HorizontalTextAlignment = TextAlignment.Start,
				MaxLines = 1,
				LineBreakMode = LineBreakMode.TailTruncation,
				FontFamily = Styles.Fonts.JapanBold,
				TextColor = Styles.Colors.TextColorDark,
			};
			Grid.SetRow(nameLabel, 1);
			Grid.SetColumn(nameLabel, 6);
			SetSize(nameLabel, Label.FontSizeProperty, "14");
			// The converter supplies the display text when Name is null or empty.
			nameLabel.SetBinding(Label.TextProperty, new Binding("Name", converter: StringIsNullOrEmptyDisplayConverter.Instance));
			// While IsEditedInPersonName matches "False", the name is drawn in the placeholder
			// colour instead of the dark text colour.
			nameLabel.Triggers.Add(new DataTrigger(typeof(Label))
			{
				Binding = new Binding("IsEditedInPersonName"),
				Value = "False",
				Setters = { new Setter { Property = Label.TextColorProperty, Value = Styles.Colors.TextColorPlaceholder } },
			});
			gridBackgroundApprover.Children.Add(nameLabel);

			var contactLabel = new Label
			{
				InputTransparent = true,
				HorizontalOptions = LayoutOptions.Fill,
				VerticalOptions = LayoutOptions.Start,
				VerticalTextAlignment = TextAlignment.Start,
				HorizontalTextAlignment = TextAlignment.Start,
				MaxLines = 1,
				LineBreakMode = LineBreakMode.TailTruncation,
				TextColor = Styles.Colors.TextColorDark,
			};
			Grid.SetRow(contactLabel, 3);
			Grid.SetColumn(contactLabel, 6);
			SetSize(contactLabel, Label.FontSizeProperty, "11");
			// The text comes only from these two triggers, and they differ only in the converter
			// used. If IsInPerson matches neither "True" nor "False", no binding is applied and
			// the label keeps no text.
			contactLabel.Triggers.Add(new DataTrigger(typeof(Label))
			{
				Binding = new Binding("IsInPerson"),
				Value = "True",
				Setters =
				{
					new Setter
					{
						Property = Label.TextProperty,
						Value = new Binding("EmailOrPhoneOrRepresentative", converter: StringIsNullOrEmptyDisplayRepresentativeConverter.Instance),
					},
				},
			});
			contactLabel.Triggers.Add(new DataTrigger(typeof(Label))
			{
				Binding = new Binding("IsInPerson"),
				Value = "False",
				Setters =
				{
					new Setter
					{
						Property = Label.TextProperty,
						Value = new Binding("EmailOrPhoneOrRepresentative", converter: StringIsNullOrEmptyDisplayConverter.Instance),
					},
				},
			});
			gridBackgroundApprover.Children.Add(contactLabel);

			var organizationLabel = new Label
			{
				InputTransparent = true,
				HorizontalOptions = LayoutOptions.Fill,
				VerticalOptions = LayoutOptions.Start,
				VerticalTextAlignment = TextAlignment.Start,
				HorizontalTextAlignment = TextAlignment.Start,
			};
			Grid.SetRow(organizationLabel, 5);
			Grid.SetColumn(organizationLabel, 6);
			SetSize(organizationLabel, Label.FontSizeProperty, "11");
			organizationLabel.MaxLines = 1;
			organizationLabel.LineBreakMode = LineBreakMode.TailTruncation;
			organizationLabel.TextColor = Styles.Colors.TextColorDark;
			organizationLabel.SetBinding(Label.TextProperty, new Binding("OrganizeNameOrDepartment", converter: StringIsNullOrEmptyDisplayConverter.Instance));
			gridBackgroundApprover.Children.Add(organizationLabel);

			var rowSeparator = new BoxView
			{
				HeightRequest = 1,
				HorizontalOptions = LayoutOptions.Fill,
				VerticalOptions = LayoutOptions.End,
				InputTransparent = true,
			};
			Grid.SetRow(rowSeparator, 6);
			Grid.SetColumnSpan(rowSeparator, 9);
			// The left and right insets keep the line from running under the colour bar and sort
			// icon edges. The line spans all nine columns.
			SetSize(rowSeparator, View.MarginProperty, "19.5, 0, 20.5, 0");
			rowSeparator.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsVisibleLineSeparator"));
			rowSeparator.Color = Styles.Colors.LineColorGray;
			gridBackgroundApprover.Children.Add(rowSeparator);

			var sortImage = new Image
			{
				HorizontalOptions = LayoutOptions.End,
				VerticalOptions = LayoutOptions.Center,
				InputTransparent = true,
			};
			Grid.SetRow(sortImage, 0);
			Grid.SetRowSpan(sortImage, 7);
			Grid.SetColumn(sortImage, 7);
			sortImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsEnabledSwitchAndOrSigners"));
			SetSize(sortImage, VisualElement.HeightRequestProperty, "20");
			SetSize(sortImage, VisualElement.WidthRequestProperty, "9");
			sortImage.Source = ImageSource.FromFile("sort_list");
			sortImage.Aspect = Aspect.AspectFit;
			gridBackgroundApprover.Children.Add(sortImage);

			// Added last, so it draws over the delete strip added earlier to the same outer grid.
			gridCellSignerTemplate.Children.Add(gridBackgroundApprover);
			return gridCellSignerTemplate;
		}

		private object FindByName(string name)
		{
			// Scopes are searched in this fixed order and the first hit wins. A null scope is
			// skipped by the null-conditional call.
			foreach (INameScope scope in new INameScope[] { _scope109, _scope5, _scope0 })
			{
				object element = scope?.FindByName(name);
				if (element != null)
					return element;
			}
			// Reached when no scope holds the name, and then the command bindings get a null
			// source.
			return null;
		}

		private static void Register(NameScope scope, string name, Element element)
		{
			((INameScope)scope).RegisterName(name, element);
			// Keeps any StyleId already present; the name is copied only when StyleId is unset.
			if (element.StyleId == null)
				element.StyleId = name;
		}

		/// <summary>
		/// Row heights go through SetSize like every other size, so the string may be whatever
		/// DynamicSize accepts.
		/// </summary>
		private static RowDefinition SizedRow(string value)
		{
			var row = new RowDefinition();
			SetSize(row, RowDefinition.HeightProperty, value);
			return row;
		}

		private static ColumnDefinition SizedColumn(string value)
		{
			var column = new ColumnDefinition();
			SetSize(column, ColumnDefinition.WidthProperty, value);
			return column;
		}

		/// <summary>
		/// The string is not parsed here. DynamicSize.ProvideValue turns it into the value for the
		/// given property, which is why the same helper serves heights, margins, font sizes and
		/// grid tracks.
		/// </summary>
		private static void SetSize(BindableObject target, BindableProperty property, string value)
		{
			var size = new DynamicSize { Value = value };
			// SizeTarget is passed so the extension can ask for the object and property it is
			// filling.
			object provided = ((IMarkupExtension)size).ProvideValue(new SizeTarget(target, property));
			target.SetValue(property, provided);
		}

		/// <summary>
		/// A minimal service provider that answers only for IProvideValueTarget. Any other service
		/// request gets null, so DynamicSize can rely only on TargetObject and TargetProperty here.
		/// </summary>
		private sealed class SizeTarget : IServiceProvider, IProvideValueTarget
		{
			public SizeTarget(object targetObject, object targetProperty)
			{
				TargetObject = targetObject;
				TargetProperty = targetProperty;
			}

			public object TargetObject { get; }

			public object TargetProperty { get; }

			/// <summary>
			/// Returning itself lets one object act as both the provider and the provided service.
			/// </summary>
			public object GetService(Type serviceType) => serviceType == typeof(IProvideValueTarget) ? this : null;
		}
	}
}
