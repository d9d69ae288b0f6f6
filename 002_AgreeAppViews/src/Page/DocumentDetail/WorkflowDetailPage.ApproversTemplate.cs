/*
 * Builds, in code, the layout that this loader returns as a data template for one approver item.
 * The layout is a grid showing a hierarchy number, a status icon, the name, the email, the
 * approval date with its status, and a separator line. Every size, margin and font size goes
 * through SetDynamicSize, which runs the DynamicSize markup extension against a hand-made service
 * provider and then binds or sets whatever it returns. Element bindings use relative paths, so
 * they resolve against the BindingContext each item receives.
 */
using System;
using AgreeApp.Views.Converters;
using AgreeApp.Views.Markup.Extension;
using AgreeApp.Views.Page.Bases;
using AgreeApp.Views.Styles;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace AgreeApp.Views.Page.DocumentDetail;

public partial class WorkflowDetailPage : PageBase
{
	private sealed partial class ApproversTemplateLoader
	{
		/// <summary>
		/// Grid.Add takes the column before the row, so Add(view, 2, 2) means column 2, row 2. The
		/// SetColumn calls that follow repeat the column already given.
		/// </summary>
		internal object LoadDataTemplate()
		{
			// The three star columns share the width left after the fixed ones in the ratio 0.16 :
			// 0.104 : 0.64. For example, 904 units left over become 160, 104 and 640. The last row
			// takes whatever height remains after the four sized rows.
			var grid = new Grid()
			{
				HorizontalOptions = LayoutOptions.Fill,
				VerticalOptions = LayoutOptions.Fill,
				RowSpacing = 0,
				ColumnSpacing = 0,
				RowDefinitions =
				{
					SizedRow("12"),
					SizedRow("14"),
					SizedRow("4"),
					SizedRow("21"),
					new RowDefinition { Height = GridLength.Star },
				},
				ColumnDefinitions =
				{
					SizedColumn("5"),
					SizedColumn("13"),
					new ColumnDefinition { Width = new GridLength(0.16, GridUnitType.Star) },
					new ColumnDefinition { Width = new GridLength(0.104, GridUnitType.Star) },
					new ColumnDefinition { Width = new GridLength(0.64, GridUnitType.Star) },
					SizedColumn("18"),
				}
			};
			// The item height also goes through the extension, so it follows the same scaling as
			// the row sizes.
			SetDynamicSize(grid, VisualElement.HeightRequestProperty, "84");

			var HierachyNoLabel = new Label()
			{
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Start,
				TextColor = Styles.Colors.TextColorDark,
				FontFamily = Styles.Fonts.JapanBold
			};
			SetDynamicSize(HierachyNoLabel, Label.FontSizeProperty, "20");
			SetDynamicSize(HierachyNoLabel, View.MarginProperty, "2, 0, 0, 0");
			HierachyNoLabel.SetBinding(Label.TextProperty, new Binding("HierachyNo"));
			// Spans rows 2 to 4, so the number stays beside both the name and the email lines.
			grid?.Add(HierachyNoLabel, 2, 2);
			grid?.SetRowSpan(HierachyNoLabel, 3);
			grid?.SetColumn(HierachyNoLabel, 2);

			var IconStatus = new Image()
			{
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Start,
			};
			SetDynamicSize(IconStatus, VisualElement.WidthRequestProperty, "21");
			SetDynamicSize(IconStatus, VisualElement.HeightRequestProperty, "24");
			SetDynamicSize(IconStatus, View.MarginProperty, "2, 0, 0, 0");
			IconStatus.SetBinding(Image.SourceProperty, new Binding("IconStatus"));
			// Spans rows 3 to 4, starting below the hierarchy number's first row.
			grid?.Add(IconStatus, 3, 3);
			grid?.SetRowSpan(IconStatus, 2);
			grid?.SetColumn(IconStatus, 3);

			var Name = new Label()
			{
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Fill,
				VerticalTextAlignment = TextAlignment.Start,
				TextColor = Styles.Colors.TextColorDark,
				FontFamily = Styles.Fonts.JapanBold,
				MaxLines = 1,
				LineBreakMode = LineBreakMode.TailTruncation
			};
			SetDynamicSize(Name, Label.FontSizeProperty, "14");
			Name.SetBinding(Label.TextProperty, new Binding("Name"));
			// Starts at row 1 and spans rows 1 to 3, which overlaps the email's row. Top text
			// alignment keeps the name above it.
			grid?.Add(Name, 4, 1);
			grid?.SetColumn(Name, 4);
			grid?.SetRowSpan(Name, 3);

			var Email = new Label()
			{
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Start,
				TextColor = Styles.Colors.TextColorDark,
				FontAttributes = FontAttributes.None,
				MaxLines = 1,
				LineBreakMode = LineBreakMode.TailTruncation
			};
			SetDynamicSize(Email, Label.FontSizeProperty, "11");
			SetDynamicSize(Email, View.MarginProperty, "2, 5, 0, 0");
			// What an empty or null email shows is decided by StringIsNullOrEmptyDisplayConverter.
			Email.SetBinding(Label.TextProperty, new Binding("Email", converter: StringIsNullOrEmptyDisplayConverter.Instance));
			grid?.Add(Email, 4, 3);
			grid?.SetColumn(Email, 4);

			var ApprovedDateSpan = new Span()
			{
				FontFamily = Styles.Fonts.JapanRegular,
				TextColor = Styles.Colors.TextColorDark,
			};
			SetDynamicSize(ApprovedDateSpan, Span.FontSizeProperty, "11");
			// Combines the item's ApprovedDateDisplay with FormatTime read from
			// DateTimeFormatConverter.Instance, which is used as a binding source. The string
			// parameter is handed to the converter.
			ApprovedDateSpan.SetBinding(Span.TextProperty, new MultiBinding()
			{
				Converter = SignedDateToStringConverter.Instance,
				ConverterParameter = "true",
				Bindings =
				{
					new Binding("ApprovedDateDisplay"),
					new Binding("FormatTime", source: DateTimeFormatConverter.Instance),
				}
			});

			var ApprovalStatusSpan = new Span()
			{
				TextColor = Styles.Colors.TextColorDark,
				FontFamily = Styles.Fonts.JapanRegular
			};
			SetDynamicSize(ApprovalStatusSpan, Span.FontSizeProperty, "11");
			ApprovalStatusSpan.SetBinding(Span.TextProperty, new Binding("ApprovalStatus", converter: ApprovalStatusToStringConverter.Instance));

			// Both spans render in one label, with the date text coming before the status text.
			var ApprovalStatusLabel = new Label()
			{
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Start,
				FontAttributes = FontAttributes.None,
				TextColor = Styles.Colors.TextColorDark,
				FormattedText = new FormattedString()
				{
					Spans = {
						ApprovedDateSpan,
						ApprovalStatusSpan,
					}
				}
			};
			SetDynamicSize(ApprovalStatusLabel, Label.FontSizeProperty, "11");
			SetDynamicSize(ApprovalStatusLabel, View.MarginProperty, "2, 5, 0, 0");
			grid?.Add(ApprovalStatusLabel, 4, 4);
			grid?.SetColumn(ApprovalStatusLabel, 4);

			// The one-unit height is fixed here and does not go through SetDynamicSize.
			var Line = new BoxView()
			{
				HeightRequest = 1,
				HorizontalOptions = LayoutOptions.Fill,
				VerticalOptions = LayoutOptions.End,
				Color = Styles.Colors.LineColorGray
			};
			SetDynamicSize(Line, View.MarginProperty, "20, 0, 20, 0");
			Line.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsVisibleLineSeparator"));
			// Sits in column 0 of the last row and spans all six columns, bottom-aligned so it
			// draws under the item.
			grid?.Add(Line, 0, 4);
			grid?.SetColumnSpan(Line, 6);
			return grid;
		}

		/// <summary>
		/// Row and column helpers send fixed sizes through the same extension route as the element
		/// properties.
		/// </summary>
		private static RowDefinition SizedRow(string height)
		{
			var row = new RowDefinition();
			SetDynamicSize(row, RowDefinition.HeightProperty, height);
			return row;
		}

		private static ColumnDefinition SizedColumn(string width)
		{
			var column = new ColumnDefinition();
			SetDynamicSize(column, ColumnDefinition.WidthProperty, width);
			return column;
		}

		/// <summary>
		/// If the extension returns a BindingBase, it is bound so the value can keep updating; any
		/// other result is set once as a plain value.
		/// </summary>
		private static void SetDynamicSize(BindableObject target, BindableProperty property, string value)
		{
			var size = new DynamicSize { Value = value };
			var provided = ((IMarkupExtension)size).ProvideValue(new SizeTargetProvider(target, property));
			if (provided is BindingBase binding)
				target.SetBinding(property, binding);
			else
				target.SetValue(property, provided);
		}

		private sealed class SizeTargetProvider : IServiceProvider, IProvideValueTarget
		{
			public SizeTargetProvider(object targetObject, object targetProperty)
			{
				TargetObject = targetObject;
				TargetProperty = targetProperty;
			}

			public object TargetObject { get; }

			public object TargetProperty { get; }

			/// <summary>
			/// Answers only IProvideValueTarget, returning itself, and returns null for every other
			/// service, so the extension sees only the target object and property.
			/// </summary>
			public object GetService(Type serviceType) => serviceType == typeof(IProvideValueTarget) ? this : null;
		}
	}
}
