/*
 * Builds in code the view for one document entry: a fixed-height grid holding a thumbnail, a
 * see-through button over it, two text labels and a bottom separator line. Each size or margin is
 * written as a string and passed to the DynamicSize markup extension, together with a small
 * service provider that names the object and property being set. The entry binds to Thumbnail,
 * DocumentOrderNo, DocumentName and IsVisibleLineSeparator on its binding context. The button's
 * command comes from the enclosing page.
 */
using System;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using AgreeApp.Views.Markup.Extension;
using StyleColors = AgreeApp.Views.Styles.Colors;

namespace AgreeApp.Views.Page.Request;

partial class TemplateDocumentConfirmPage
{
	private sealed partial class DocumentItemTemplate
	{
		internal object LoadDataTemplate()
		{
			Grid grid = new Grid();
			grid.SetValue(VisualElement.HeightRequestProperty, ProvideSize("218", grid, VisualElement.HeightRequestProperty));
			grid.HorizontalOptions = LayoutOptions.Fill;
			grid.VerticalOptions = LayoutOptions.Fill;
			grid.RowSpacing = 0.0;
			grid.ColumnSpacing = 0.0;

			// Rows get their index from call order: 0 is "20", 1 holds the order number, 2 is "6",
			// 3 holds the name, 4 takes the remaining space and 5 holds the separator. Inserting a
			// row here shifts every Grid.SetRow index below.
			AddRow(grid, "20");
			AddRow(grid, "15");
			AddRow(grid, "6");
			AddRow(grid, "20");
			grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
			AddRow(grid, "21");

			// Column 1 is "125" wide to match the thumbnail's width request. Column 3 is
			// star-sized for the labels.
			AddColumn(grid, "21");
			AddColumn(grid, "125");
			AddColumn(grid, "12");
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			AddColumn(grid, "22");

			Image imgThumbnail = new Image();
			Grid.SetRow(imgThumbnail, 1);
			Grid.SetRowSpan(imgThumbnail, 4);
			Grid.SetColumn(imgThumbnail, 1);
			imgThumbnail.HorizontalOptions = LayoutOptions.Start;
			imgThumbnail.VerticalOptions = LayoutOptions.Center;
			imgThumbnail.InputTransparent = true;
			imgThumbnail.SetValue(VisualElement.HeightRequestProperty, ProvideSize("177", imgThumbnail, VisualElement.HeightRequestProperty));
			imgThumbnail.SetValue(VisualElement.WidthRequestProperty, ProvideSize("125", imgThumbnail, VisualElement.WidthRequestProperty));
			imgThumbnail.SetBinding(Image.SourceProperty, new Binding("Thumbnail"));
			imgThumbnail.BackgroundColor = StyleColors.ButtonBackgroundWhite;
			grid.Children.Add(imgThumbnail);

			// The button sits in the same cell as the thumbnail and is added after it, so it is
			// drawn on top. The image is also input-transparent, so taps reach the button.
			Button button = new Button();
			Grid.SetRow(button, 1);
			Grid.SetRowSpan(button, 4);
			Grid.SetColumn(button, 1);
			button.CornerRadius = 0;
			button.HorizontalOptions = LayoutOptions.Start;
			button.VerticalOptions = LayoutOptions.Center;
			button.Opacity = 1.0;
			// Binding to the image's size requests keeps the button covering exactly the thumbnail
			// area, even though those sizes are produced by ProvideSize.
			button.SetBinding(VisualElement.HeightRequestProperty, new Binding("HeightRequest", source: imgThumbnail));
			button.SetBinding(VisualElement.WidthRequestProperty, new Binding("WidthRequest", source: imgThumbnail));
			button.TextColor = Microsoft.Maui.Graphics.Colors.Transparent;
			button.BorderColor = Microsoft.Maui.Graphics.Colors.Transparent;
			button.BackgroundColor = Microsoft.Maui.Graphics.Colors.Transparent;
			// The template's binding context is the document item, so the command is read from the
			// BindingContext of the nearest ancestor TemplateDocumentConfirmPage. The "." binding
			// passes the item itself as the parameter.
			button.SetBinding(Button.CommandProperty, new Binding("BindingContext.PreviewCommand",
				source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestor, typeof(TemplateDocumentConfirmPage))));
			button.SetBinding(Button.CommandParameterProperty, new Binding("."));

			// Only Normal and Pressed are defined. The button stays transparent, and the highlight
			// color shows while the thumbnail is pressed.
			VisualStateGroup commonStates = new VisualStateGroup { Name = "CommonStates" };
			VisualState normalState = new VisualState { Name = "Normal" };
			normalState.Setters.Add(new Setter
			{
				Property = VisualElement.BackgroundColorProperty,
				Value = Microsoft.Maui.Graphics.Colors.Transparent
			});
			commonStates.States.Add(normalState);
			VisualState pressedState = new VisualState { Name = "Pressed" };
			pressedState.Setters.Add(new Setter
			{
				Property = VisualElement.BackgroundColorProperty,
				Value = StyleColors.HighlightCellColor
			});
			commonStates.States.Add(pressedState);
			VisualStateGroupList visualStateGroups = new VisualStateGroupList();
			visualStateGroups.Add(commonStates);
			button.SetValue(VisualStateManager.VisualStateGroupsProperty, visualStateGroups);
			grid.Children.Add(button);

			Label label = new Label();
			Grid.SetRow(label, 1);
			Grid.SetColumn(label, 3);
			label.SetDynamicResource(VisualElement.StyleProperty, "labelDescriptionStyle");
			label.SetValue(View.MarginProperty, ProvideSize("0, -5, 0, 0", label, View.MarginProperty));
			label.SetBinding(Label.TextProperty, new Binding("DocumentOrderNo"));
			grid.Children.Add(label);

			Label label2 = new Label();
			Grid.SetRow(label2, 3);
			Grid.SetColumn(label2, 3);
			label2.SetDynamicResource(VisualElement.StyleProperty, "labelDescriptionStyle");
			label2.SetValue(Label.FontSizeProperty, ProvideSize("14", label2, Label.FontSizeProperty));
			// The name is limited to one line and cut off at its end when too long.
			label2.MaxLines = 1;
			label2.LineBreakMode = LineBreakMode.TailTruncation;
			label2.SetBinding(Label.TextProperty, new Binding("DocumentName"));
			grid.Children.Add(label2);

			// The separator spans all five columns of the last row and is pinned to its bottom.
			// Its visibility is controlled per item.
			BoxView boxView = new BoxView();
			Grid.SetRow(boxView, 5);
			Grid.SetColumn(boxView, 0);
			Grid.SetColumnSpan(boxView, 5);
			boxView.HeightRequest = 1.0;
			boxView.HorizontalOptions = LayoutOptions.Fill;
			boxView.VerticalOptions = LayoutOptions.End;
			boxView.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsVisibleLineSeparator"));
			boxView.Color = StyleColors.LineColorGray;
			grid.Children.Add(boxView);

			return grid;
		}

		private static void AddRow(Grid grid, string size)
		{
			RowDefinition rowDefinition = new RowDefinition();
			rowDefinition.SetValue(RowDefinition.HeightProperty, ProvideSize(size, rowDefinition, RowDefinition.HeightProperty));
			grid.RowDefinitions.Add(rowDefinition);
		}

		private static void AddColumn(Grid grid, string size)
		{
			ColumnDefinition columnDefinition = new ColumnDefinition();
			columnDefinition.SetValue(ColumnDefinition.WidthProperty, ProvideSize(size, columnDefinition, ColumnDefinition.WidthProperty));
			grid.ColumnDefinitions.Add(columnDefinition);
		}

		/// <summary>
		/// Each call creates a new DynamicSize with the given string. It calls ProvideValue through
		/// IMarkupExtension, with a SizeTarget naming the object and property, and returns the
		/// result for SetValue.
		/// </summary>
		private static object ProvideSize(string value, object target, BindableProperty property)
		{
			IMarkupExtension dynamicSize = new DynamicSize
			{
				Value = value
			};
			return dynamicSize.ProvideValue(new SizeTarget(target, property));
		}

		/// <summary>
		/// Serves as both the service provider and the value target. GetService returns itself only
		/// when asked for IProvideValueTarget, and null for any other service.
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

			public object GetService(Type serviceType)
			{
				return serviceType == typeof(IProvideValueTarget) ? this : null;
			}
		}
	}
}
