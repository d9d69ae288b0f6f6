/*
 * Builds, in code, the visual tree for one destination row: a seven-by-seven Grid whose sizes come
 * from the DynamicSize markup extension, with labels bound to properties of the row's item.
 * LoadDataTemplate looks up the element named "main" first, so the edit and AND/OR controls can
 * bind to commands on that element's BindingContext and pass the row item as the parameter. Every
 * screen-relative size goes through SetDynamicSize, which runs DynamicSize by hand with
 * ValueTargetProvider supplying the target object and property, then stores the result with
 * SetValue.
 */
using System;
using AgreeApp.Views.Markup.Effect;
using AgreeApp.Views.Markup.Extension;
using AgreeApp.Views.Page.Bases;
using AgreeApp.Views.Util.KeyboardOverlapEditable;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;
using Colors = AgreeApp.Views.Styles.Colors;
using Fonts = AgreeApp.Views.Styles.Fonts;

namespace AgreeApp.Views.Page.Request;

/// <summary>
/// 送り先情報入力ページ
/// </summary>
public partial class SettingDestinationInfoPage : PageBase, IKeyboardOverlapEditableHandler
{
	/// <summary>
	/// 送り先1件分のレイアウト
	/// </summary>
	private sealed partial class RequestLayoutBuilder
	{
		/// <summary>
		/// Returns a new Grid on each call, so every row gets its own controls and bindings.
		/// </summary>
		internal object LoadDataTemplate()
		{
			// Looked up before any control is built because the edit and AND/OR bindings below use
			// it as their explicit source.
			object main = FindByName("main");

			// Rows 1, 3 and 5 hold the name, contact and organization text at their natural
			// height; column 4 is the star column that takes the width left after the fixed
			// columns.
			var grid = new Grid
			{
				HorizontalOptions = LayoutOptions.Fill,
				VerticalOptions = LayoutOptions.Fill,
				RowSpacing = 0,
				ColumnSpacing = 0,

				RowDefinitions =
				{
					DynamicRow("9"),
					new RowDefinition { Height = GridLength.Auto },
					DynamicRow("4"),
					new RowDefinition { Height = GridLength.Auto },
					DynamicRow("4"),
					new RowDefinition { Height = GridLength.Auto },
					new RowDefinition { Height = GridLength.Star },
				},
				ColumnDefinitions =
				{
					DynamicColumn("5"),
					DynamicColumn("6"),
					DynamicColumn("44"),
					DynamicColumn("23"),
					new ColumnDefinition { Width = GridLength.Star },
					DynamicColumn("35"),
					DynamicColumn("20"),
				},
			};
			// Fixes the row height; the content rows are Auto and row 6 is Star, so this request
			// decides how much space row 6 gets.
			SetDynamicSize(grid, VisualElement.HeightRequestProperty, "84");

			// 署名者の色
			var signerColorBox = new BoxView
			{
				HorizontalOptions = LayoutOptions.Fill,
				VerticalOptions = LayoutOptions.Center,
			};
			// Spans all seven rows in column 0, so the signer colour bar runs down the left edge
			// of the row.
			Grid.SetRow(signerColorBox, 0);
			Grid.SetRowSpan(signerColorBox, 7);
			Grid.SetColumn(signerColorBox, 0);
			SetDynamicSize(signerColorBox, VisualElement.HeightRequestProperty, "80");
			signerColorBox.SetBinding(BoxView.ColorProperty, new Binding("CorrespondentSignerColor"));
			grid.Children.Add(signerColorBox);

			// 順番
			var orderNoLabel = new Label
			{
				HorizontalOptions = LayoutOptions.End,
				VerticalOptions = LayoutOptions.Center,
				FontFamily = Fonts.JapanBold,
				TextColor = Colors.TextColorDark,
			};
			Grid.SetRow(orderNoLabel, 0);
			Grid.SetRowSpan(orderNoLabel, 7);
			Grid.SetColumn(orderNoLabel, 2);
			SetDynamicSize(orderNoLabel, Label.FontSizeProperty, "20");
			// The bottom margin lifts the order number slightly above the vertical centre it would
			// otherwise take.
			SetDynamicSize(orderNoLabel, View.MarginProperty, "0, 0, 0, 3");
			orderNoLabel.SetBinding(Label.TextProperty, new Binding("OrderNoUi"));
			grid.Children.Add(orderNoLabel);

			// 氏名
			var nameLabel = new Label
			{
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Start,
				VerticalTextAlignment = TextAlignment.Start,
				HorizontalTextAlignment = TextAlignment.Start,

				// 1行まで、はみ出し部分「...」表示
				MaxLines = 1,
				LineBreakMode = LineBreakMode.TailTruncation,

				FontFamily = Fonts.JapanBold,
				TextColor = Colors.TextColorDark,

				Triggers =
				{
					new DataTrigger(typeof(Label))
					{
						// While the bound value matches False, the name is drawn in the
						// placeholder colour instead of the dark text colour.
						Binding = new Binding("IsEditedInPersonName"),
						Value = "False",
						Setters =
						{
							new Setter
							{
								Property = Label.TextColorProperty,
								Value = Colors.TextColorPlaceholder
							}
						}
					}
				}
			};
			Grid.SetRow(nameLabel, 1);
			Grid.SetColumn(nameLabel, 4);
			SetDynamicSize(nameLabel, Label.FontSizeProperty, "14");
			// Empty or null names go through the converter, which supplies the text shown in their
			// place.
			nameLabel.SetBinding(Label.TextProperty, new Binding("Name", converter: Converters.StringIsNullOrEmptyDisplayConverter.Instance));
			grid.Children.Add(nameLabel);

			// メールアドレス・電話番号・代理人
			var contactLabel = new Label
			{
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Start,
				VerticalTextAlignment = TextAlignment.Start,
				HorizontalTextAlignment = TextAlignment.Start,
				MaxLines = 1,
				LineBreakMode = LineBreakMode.TailTruncation,
				TextColor = Colors.TextColorDark,

				Triggers =
				{
					new DataTrigger(typeof(Label))
					{
						// Only these two triggers set Text; the label has no base Text binding, so
						// the chosen converter depends entirely on whether IsInPerson matches True
						// or False.
						Binding = new Binding("IsInPerson"),
						Value = "True",
						Setters =
						{
							new Setter
							{
								// When the item matches True, the representative variant of the
								// converter formats the value.
								Property = Label.TextProperty,
								Value = new Binding("EmailOrPhoneOrRepresentative", converter: Converters.StringIsNullOrEmptyDisplayRepresentativeConverter.Instance)
							}
						},
					},
					new DataTrigger(typeof(Label))
					{
						Binding = new Binding("IsInPerson"),
						Value = "False",
						Setters =
						{
							new Setter
							{
								// When the item matches False, the plain converter formats the
								// same property.
								Property = Label.TextProperty,
								Value = new Binding("EmailOrPhoneOrRepresentative", converter: Converters.StringIsNullOrEmptyDisplayConverter.Instance)
							}
						}
					}
				}
			};
			// Row 3 sits between the name row and the organization row, with a dynamic spacer row
			// on each side.
			Grid.SetRow(contactLabel, 3);
			Grid.SetColumn(contactLabel, 4);
			SetDynamicSize(contactLabel, Label.FontSizeProperty, "11");
			grid.Children.Add(contactLabel);

			// 組織名・部署
			var organizationLabel = new Label
			{
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Start,
				VerticalTextAlignment = TextAlignment.Start,
				HorizontalTextAlignment = TextAlignment.Start,
				MaxLines = 1,
				LineBreakMode = LineBreakMode.TailTruncation,
				TextColor = Colors.TextColorDark,
			};
			// Bottom content row; row 6 below it holds only the separator.
			Grid.SetRow(organizationLabel, 5);
			Grid.SetColumn(organizationLabel, 4);
			SetDynamicSize(organizationLabel, Label.FontSizeProperty, "11");
			organizationLabel.SetBinding(Label.TextProperty, new Binding("OrganizeNameOrDepartment", converter: Converters.StringIsNullOrEmptyDisplayConverter.Instance));
			grid.Children.Add(organizationLabel);

			// 区切り線
			var separator = new BoxView
			{
				HeightRequest = 1,
				HorizontalOptions = LayoutOptions.Fill,
				VerticalOptions = LayoutOptions.End,
				Color = Colors.LineColorGray,
			};
			// Row 6 is the Star row; VerticalOptions End pins the one-unit line to the bottom edge
			// of the cell.
			Grid.SetRow(separator, 6);
			// Spans all columns, and the dynamic margin then insets it on the left and right.
			Grid.SetColumnSpan(separator, 7);
			SetDynamicSize(separator, View.MarginProperty, "19.5, 0, 20.5, 0");
			// Bound per item, so each row decides whether it shows its own divider.
			separator.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsVisibleLineSeparator"));
			grid.Children.Add(separator);

			// 編集
			var editLabel = new Label
			{
				HorizontalOptions = LayoutOptions.End,
				VerticalOptions = LayoutOptions.Center,
				TextColor = Colors.TextColorBlue,
				Text = AppResources.Edit,
			};
			// Spans every row so the edit text is vertically centred in column 5.
			Grid.SetRow(editLabel, 0);
			Grid.SetRowSpan(editLabel, 7);
			Grid.SetColumn(editLabel, 5);
			SetDynamicSize(editLabel, Label.FontSizeProperty, "14");
			// The tap is handled by TouchEffect instead of a gesture recognizer, so the effect
			// must be added to Effects for the bound command to fire.
			editLabel.SetValue(TouchEffect.IsHighlightOpacityProperty, true);
			// The command comes from the element named "main", not from the row item, so one
			// page-level command serves every row.
			editLabel.SetBinding(TouchEffect.CommandProperty, new Binding("BindingContext.EditSignerCommand", source: main));
			// Binding "." passes the row's own item, telling the command which signer to edit.
			editLabel.SetBinding(TouchEffect.CommandParameterProperty, new Binding("."));
			editLabel.Effects.Add(new TouchEffect());
			grid.Children.Add(editLabel);

			// AND/OR切り替え
			var switchAndOrLabel = new Label
			{
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Start,
				TextColor = Colors.TextColorBlue,
				InputTransparent = true,

				Triggers =
				{
					new DataTrigger(typeof(Label))
					{
						// While the switch is disabled, the label text switches to the placeholder
						// colour.
						Binding = new Binding("IsEnabledSwitchAndOrSigners"),
						Value = "False",
						Setters =
						{
							new Setter
							{
								Property = Label.TextColorProperty,
								Value = Colors.TextColorPlaceholder
							}
						}
					}
				}
			};
			// The label sets InputTransparent so taps pass through to the border's
			// TapGestureRecognizer.
			SetDynamicSize(switchAndOrLabel, Label.FontSizeProperty, "12");
			switchAndOrLabel.SetBinding(Label.TextProperty, new Binding("SwitchAndOrSignerText"));

			// Same pattern as the edit label: the command is on main's BindingContext and the
			// parameter is the row item.
			var switchAndOrTap = new TapGestureRecognizer();
			switchAndOrTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.SwitchAndOrSignCommand", source: main));
			switchAndOrTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

			// The border is the tap target and frame for the AND/OR toggle.
			var switchAndOrBorder = new Border
			{
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Start,
				BackgroundColor = Colors.ButtonBackgroundWhite,

				Stroke = Colors.PrimaryColor,
				StrokeThickness = 1,
				StrokeShape = new Microsoft.Maui.Controls.Shapes.RoundRectangle { CornerRadius = new CornerRadius(10, 10, 10, 10) },
				InputTransparent = false,
				Triggers =
				{
					new DataTrigger(typeof(Border))
					{
						// When the switch is disabled, the border's outline is greyed and it also
						// becomes InputTransparent, so taps on it no longer reach switchAndOrTap.
						Binding = new Binding("IsEnabledSwitchAndOrSigners"),
						Value = "False",
						Setters =
						{
							new Setter
							{
								Property = Border.StrokeProperty,
								Value = Colors.TextColorPlaceholder
							},
							new Setter
							{
								Property = VisualElement.InputTransparentProperty,
								Value = true,
							},
						}
					}
				},
				GestureRecognizers =
				{
					switchAndOrTap,
				},
				Content = switchAndOrLabel,
			};
			// No row or column is set, so the span starts at cell 0,0 and covers the whole grid;
			// Center/Start then places it at the top middle.
			Grid.SetRowSpan(switchAndOrBorder, 7);
			Grid.SetColumnSpan(switchAndOrBorder, 7);
			// A negative TranslationY lifts the pill upward so it sits across the row's top edge.
			SetDynamicSize(switchAndOrBorder, VisualElement.TranslationYProperty, "-10");
			SetDynamicSize(switchAndOrBorder, VisualElement.HeightRequestProperty, "20");
			SetDynamicSize(switchAndOrBorder, VisualElement.WidthRequestProperty, "80");
			// Hidden items take no taps, so the toggle only works on rows where VisibleAndOrSign
			// is true.
			switchAndOrBorder.SetBinding(VisualElement.IsVisibleProperty, new Binding("VisibleAndOrSign"));
			grid.Children.Add(switchAndOrBorder);

			return grid;
		}

		/// <summary>
		/// 名前で要素を検索する
		/// </summary>
		private object FindByName(string name)
		{
			// Checks three name scopes in order and skips any that are null; the first non-null
			// match wins, so an earlier scope overrides a later one with the same name.
			foreach (INameScope scope in new INameScope[] { _scope107, _scope5, _scope0 })
			{
				object element = scope?.FindByName(name);
				if (element != null)
				{
					return element;
				}
			}
			// Returns null when no scope holds the name, and the bindings then get a null source.
			return null;
		}

		/// <summary>
		/// 画面サイズに合わせた高さの行
		/// </summary>
		private static RowDefinition DynamicRow(string height)
		{
			var row = new RowDefinition();
			SetDynamicSize(row, RowDefinition.HeightProperty, height);
			return row;
		}

		/// <summary>
		/// 画面サイズに合わせた幅の列
		/// </summary>
		private static ColumnDefinition DynamicColumn(string width)
		{
			var column = new ColumnDefinition();
			SetDynamicSize(column, ColumnDefinition.WidthProperty, width);
			return column;
		}

		/// <summary>
		/// 画面サイズに合わせた値を設定する
		/// </summary>
		private static void SetDynamicSize(BindableObject target, BindableProperty property, string value)
		{
			var dynamicSize = new DynamicSize { Value = value };
			// ProvideValue is given only the target object and property; any other service it asks
			// for comes back as null.
			object size = ((IMarkupExtension)dynamicSize).ProvideValue(new ValueTargetProvider(target, property));
			// The value is applied once at build time through SetValue instead of through XAML.
			target.SetValue(property, size);
		}

		/// <summary>
		/// 設定先の要素とプロパティ
		/// </summary>
		private sealed class ValueTargetProvider : IServiceProvider, IProvideValueTarget
		{
			public ValueTargetProvider(object targetObject, object targetProperty)
			{
				TargetObject = targetObject;
				TargetProperty = targetProperty;
			}

			public object TargetObject { get; }

			public object TargetProperty { get; }

			public object GetService(Type serviceType)
			{
				// Answers only IProvideValueTarget requests, with itself; every other service type
				// gets null.
				return serviceType == typeof(IProvideValueTarget) ? this : null;
			}
		}
	}
}
