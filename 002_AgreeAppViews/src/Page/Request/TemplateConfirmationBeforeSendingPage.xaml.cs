/*
 * Builds in code the row layout for each signer in the confirmation list: a grid with a colour
 * strip, an order number, three truncated text lines, a separator and an AND/OR toggle, all bound
 * to the row's item. LoadDataTemplate creates the controls and returns the grid. The helpers below
 * turn size strings into property values through the DynamicSize markup extension, applying either
 * a binding or a plain value to the target. Only the toggle's tap looks outside the row: its
 * command comes from the binding context of the element named "self", found by FindReference.
 */
using AgreeApp.Views.Page.Bases;
using AgreeApp.Views.Converters;
using AgreeApp.Views.Markup.Extension;
using Prism.Navigation;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using System;

namespace AgreeApp.Views.Page.Request
{
	public partial class TemplateConfirmationBeforeSendingPage : PageBase
	{
		/// <summary>
		/// 署名者行のテンプレート
		/// </summary>
		private sealed partial class ConfirmationRowTemplate
		{
			/// <summary>
			/// Each call builds a fresh grid and fresh children, so no row shares controls with
			/// another.
			/// </summary>
			internal object LoadDataTemplate()
			{
				var grid = new Grid
				{
					HorizontalOptions = LayoutOptions.Fill,
					VerticalOptions = LayoutOptions.Fill,
					RowSpacing = 0d,
					ColumnSpacing = 0d,
				};
				SetDynamicSize(grid, Grid.HeightRequestProperty, "84");

				// Fixed gaps of 9, 4 and 4 separate the auto-height text rows 1, 3 and 5. The last
				// star row takes whatever is left of the 84 height and holds the separator at its
				// bottom.
				grid.RowDefinitions.Add(SizedRow("9"));
				grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				grid.RowDefinitions.Add(SizedRow("4"));
				grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				grid.RowDefinitions.Add(SizedRow("4"));
				grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

				// Columns 0, 2 and 4 hold content (colour strip, order number, text), and columns
				// 1 and 3 are spacing. Column 4 is the only star column, so long text is truncated
				// there instead of widening the row. Columns 5 and 6 leave room on the right.
				grid.ColumnDefinitions.Add(SizedColumn("5"));
				grid.ColumnDefinitions.Add(SizedColumn("6"));
				grid.ColumnDefinitions.Add(SizedColumn("44"));
				grid.ColumnDefinitions.Add(SizedColumn("23"));
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
				grid.ColumnDefinitions.Add(SizedColumn("35"));
				grid.ColumnDefinitions.Add(SizedColumn("20"));

				// 署名者カラー
				var signerColor = new BoxView
				{
					HorizontalOptions = LayoutOptions.Fill,
					VerticalOptions = LayoutOptions.Center,
				};
				Grid.SetRow(signerColor, 0);
				// Spanning all seven rows and centring vertically keeps the strip, requested at
				// 80, centred in the 84-high row.
				Grid.SetRowSpan(signerColor, 7);
				Grid.SetColumn(signerColor, 0);
				SetDynamicSize(signerColor, BoxView.HeightRequestProperty, "80");
				signerColor.SetBinding(BoxView.ColorProperty, new Binding("CorrespondentSignerColor"));
				grid.Children.Add(signerColor);

				// 順番
				var orderLabel = new Label
				{
					HorizontalOptions = LayoutOptions.End,
					VerticalOptions = LayoutOptions.Center,
					FontFamily = Styles.Fonts.JapanBold,
					TextColor = Styles.Colors.TextColorDark,
				};
				Grid.SetRow(orderLabel, 0);
				Grid.SetRowSpan(orderLabel, 7);
				Grid.SetColumn(orderLabel, 2);
				SetDynamicSize(orderLabel, Label.FontSizeProperty, "20");
				SetDynamicSize(orderLabel, Label.MarginProperty, "0, 0, 0, 3");
				orderLabel.SetBinding(Label.TextProperty, new Binding("OrderNoUi"));
				grid.Children.Add(orderLabel);

				// 氏名
				var nameLabel = CreateSingleLineLabel(1, "14");
				nameLabel.FontFamily = Styles.Fonts.JapanBold;
				nameLabel.TextColor = Styles.Colors.TextColorDark;
				nameLabel.SetBinding(Label.TextProperty, new Binding("Name", converter: StringIsNullOrEmptyDisplayConverter.Instance));
				grid.Children.Add(nameLabel);

				// メールアドレス・電話番号・代理人
				var contactLabel = CreateSingleLineLabel(3, "11");
				contactLabel.TextColor = Styles.Colors.TextColorDark;
				// The two triggers choose the converter by IsInPerson, and the in-person case uses
				// the representative variant. If IsInPerson matches neither value, no setter
				// supplies Text and the label stays empty.
				var inPersonTrigger = new DataTrigger(typeof(Label))
				{
					Binding = new Binding("IsInPerson"),
					Value = "True",
				};
				inPersonTrigger.Setters.Add(new Setter
				{
					Property = Label.TextProperty,
					Value = new Binding("EmailOrPhoneOrRepresentative", converter: StringIsNullOrEmptyDisplayRepresentativeConverter.Instance),
				});
				contactLabel.Triggers.Add(inPersonTrigger);
				var notInPersonTrigger = new DataTrigger(typeof(Label))
				{
					Binding = new Binding("IsInPerson"),
					Value = "False",
				};
				notInPersonTrigger.Setters.Add(new Setter
				{
					Property = Label.TextProperty,
					Value = new Binding("EmailOrPhoneOrRepresentative", converter: StringIsNullOrEmptyDisplayConverter.Instance),
				});
				contactLabel.Triggers.Add(notInPersonTrigger);
				grid.Children.Add(contactLabel);

				// 組織名・部署
				var organizationLabel = CreateSingleLineLabel(5, "11");
				organizationLabel.TextColor = Styles.Colors.TextColorDark;
				organizationLabel.SetBinding(Label.TextProperty, new Binding("OrganizeNameOrDepartment", converter: StringIsNullOrEmptyDisplayConverter.Instance));
				grid.Children.Add(organizationLabel);

				// 区切り線
				var separator = new BoxView
				{
					HeightRequest = 1d,
					HorizontalOptions = LayoutOptions.Fill,
					VerticalOptions = LayoutOptions.End,
				};
				Grid.SetRow(separator, 6);
				// Spans all seven columns so the line crosses the whole row. The margin then
				// insets it by 19.5 on the left and 20.5 on the right.
				Grid.SetColumnSpan(separator, 7);
				SetDynamicSize(separator, BoxView.MarginProperty, "19.5, 0, 20.5, 0");
				separator.SetBinding(BoxView.IsVisibleProperty, new Binding("IsVisibleLineSeparator"));
				separator.Color = Styles.Colors.LineColorGray;
				grid.Children.Add(separator);

				// AND/OR 切替
				var andOrBorder = new Border
				{
					HorizontalOptions = LayoutOptions.Center,
					VerticalOptions = LayoutOptions.Start,
					BackgroundColor = Styles.Colors.ButtonBackgroundWhite,
				};
				// No row or column is set, so the border starts at cell 0,0 and covers the whole
				// grid. With top alignment and a translation of -10, it is lifted by half its
				// requested height of 20 and straddles the row's top edge.
				Grid.SetRowSpan(andOrBorder, 7);
				Grid.SetColumnSpan(andOrBorder, 7);
				SetDynamicSize(andOrBorder, Border.HeightRequestProperty, "20");
				SetDynamicSize(andOrBorder, Border.WidthRequestProperty, "80");
				andOrBorder.StrokeThickness = 1d;
				andOrBorder.Stroke = Styles.Colors.PrimaryColor;
				andOrBorder.StrokeShape = new Microsoft.Maui.Controls.Shapes.RoundRectangle
				{
					CornerRadius = new CornerRadius(10d, 10d, 10d, 10d),
				};
				SetDynamicSize(andOrBorder, Border.TranslationYProperty, "-10");
				andOrBorder.SetBinding(Border.IsVisibleProperty, new Binding("VisibleAndOrSign"));
				// Set to false so the border receives taps. The disabled trigger below overrides
				// this with true; when IsEnabledSwitchAndOrSigners is no longer false, the
				// trigger's setters are removed and this value applies again.
				andOrBorder.InputTransparent = false;
				var disabledBorderTrigger = new DataTrigger(typeof(Border))
				{
					Binding = new Binding("IsEnabledSwitchAndOrSigners"),
					Value = "False",
				};
				disabledBorderTrigger.Setters.Add(new Setter
				{
					Property = Border.StrokeProperty,
					Value = Styles.Colors.TextColorPlaceholder,
				});
				disabledBorderTrigger.Setters.Add(new Setter
				{
					Property = Border.InputTransparentProperty,
					Value = true,
				});
				andOrBorder.Triggers.Add(disabledBorderTrigger);

				var tap = new TapGestureRecognizer();
				// The command path starts at the BindingContext of the element found under "self",
				// not at the row item. The parameter binding "." then passes the row's own item to
				// that command.
				tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.SwitchAndOrSignCommand", source: FindReference("self")));
				tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
				andOrBorder.GestureRecognizers.Add(tap);

				var andOrLabel = new Label
				{
					HorizontalOptions = LayoutOptions.Center,
					VerticalOptions = LayoutOptions.Start,
				};
				SetDynamicSize(andOrLabel, Label.FontSizeProperty, "12");
				andOrLabel.SetBinding(Label.TextProperty, new Binding("SwitchAndOrSignerText"));
				andOrLabel.TextColor = Styles.Colors.TextColorBlue;
				// Lets taps on the text fall through to the border's gesture recognizer.
				andOrLabel.InputTransparent = true;
				var disabledLabelTrigger = new DataTrigger(typeof(Label))
				{
					Binding = new Binding("IsEnabledSwitchAndOrSigners"),
					Value = "False",
				};
				disabledLabelTrigger.Setters.Add(new Setter
				{
					Property = Label.TextColorProperty,
					Value = Styles.Colors.TextColorPlaceholder,
				});
				andOrLabel.Triggers.Add(disabledLabelTrigger);
				andOrBorder.Content = andOrLabel;
				grid.Children.Add(andOrBorder);

				return grid;
			}

			/// <summary>
			/// Places a one-line, tail-truncated label in the star text column 4 at the given row,
			/// with its font size routed through SetDynamicSize. Callers set the colour, the font
			/// and the Text binding afterwards.
			/// </summary>
			private static Label CreateSingleLineLabel(int row, string fontSize)
			{
				var label = new Label
				{
					HorizontalOptions = LayoutOptions.Start,
					VerticalOptions = LayoutOptions.Start,
					VerticalTextAlignment = TextAlignment.Start,
					HorizontalTextAlignment = TextAlignment.Start,
					MaxLines = 1,
					LineBreakMode = LineBreakMode.TailTruncation,
				};
				Grid.SetRow(label, row);
				Grid.SetColumn(label, 4);
				SetDynamicSize(label, Label.FontSizeProperty, fontSize);
				return label;
			}

			private static RowDefinition SizedRow(string size)
			{
				var row = new RowDefinition();
				SetDynamicSize(row, RowDefinition.HeightProperty, size);
				return row;
			}

			private static ColumnDefinition SizedColumn(string size)
			{
				var column = new ColumnDefinition();
				SetDynamicSize(column, ColumnDefinition.WidthProperty, size);
				return column;
			}

			/// <summary>
			/// Asks DynamicSize for a value aimed at this exact object and property. If it returns
			/// a BindingBase, the binding is attached so the size can follow its source; any other
			/// result is stored once with SetValue.
			/// </summary>
			private static void SetDynamicSize(BindableObject target, BindableProperty property, string size)
			{
				// ValueTarget is the service provider, so the extension can read which object and
				// property it is filling.
				object value = ((IMarkupExtension)new DynamicSize { Value = size }).ProvideValue(new ValueTarget(target, property));
				if (value is BindingBase binding)
				{
					target.SetBinding(property, binding);
				}
				else
				{
					target.SetValue(property, value);
				}
			}

			private object FindReference(string name)
			{
				// Searches the name scopes in this order and returns the first match. A null scope
				// is skipped by the null-conditional call, and null is returned when no scope
				// knows the name.
				foreach (Microsoft.Maui.Controls.Internals.INameScope scope in new Microsoft.Maui.Controls.Internals.INameScope[] { _scope34, _scope2, _scope0 })
				{
					object found = scope?.FindByName(name);
					if (found != null)
					{
						return found;
					}
				}
				return null;
			}

			private sealed class ValueTarget : IServiceProvider, IProvideValueTarget
			{
				public ValueTarget(object targetObject, object targetProperty)
				{
					TargetObject = targetObject;
					TargetProperty = targetProperty;
				}

				public object TargetObject { get; }

				public object TargetProperty { get; }

				public object GetService(Type serviceType)
				{
					// Only IProvideValueTarget is offered. A request for any other service gets
					// null.
					return serviceType == typeof(IProvideValueTarget) ? this : null;
				}
			}
		}
	}
}
