/*
 * Builds the row template for the workflow detail page's document list in code rather than from
 * XAML. The template is a single-row grid whose full-width button sends the row's signer info to
 * the page-level SelectedDocumentCommand. Over the button sit the document name, a forward arrow
 * and a bottom separator line. Each size goes through the DynamicSize extension, and every
 * extension is resolved by ProvideValue, which joins the element's own parent chain with the
 * loader's parentValues.
 */
using AgreeApp.Views.Markup.Control.ExtendedElements;
using AgreeApp.Views.Markup.Extension;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls.Xaml.Internals;

namespace AgreeApp.Views.Page.DocumentDetail;

public partial class WorkflowDetailPage
{
	private sealed partial class DocumentsTemplateLoader
	{
		/// <summary>
		/// Creates a new, separate element tree on each call and returns the root grid as the
		/// template content.
		/// </summary>
		internal object LoadDataTemplate()
		{
			var grid = new Grid();
			grid.SetValue(VisualElement.HeightRequestProperty, ProvideValue(new DynamicSize { Value = "45" }, VisualElement.HeightRequestProperty, grid));
			grid.HorizontalOptions = LayoutOptions.Fill;
			grid.VerticalOptions = LayoutOptions.Fill;
			grid.RowSpacing = 0d;
			grid.ColumnSpacing = 0d;

			// Column 1 is the star column and takes whatever width is left for the name. Columns
			// 0, 2 and 4 hold no content of their own and only space out the label and arrow.
			grid.ColumnDefinitions.Add(CreateColumn("17", grid));
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			grid.ColumnDefinitions.Add(CreateColumn("39", grid));
			grid.ColumnDefinitions.Add(CreateColumn("8", grid));
			grid.ColumnDefinitions.Add(CreateColumn("17", grid));

			// The button spans all five columns and is added first, so the later children draw
			// above it. Because those children are InputTransparent, a tap anywhere on the row
			// still reaches the button.
			var documentButton = new HighlightButton();
			Grid.SetColumn(documentButton, 0);
			Grid.SetColumnSpan(documentButton, 5);
			documentButton.HorizontalOptions = LayoutOptions.Fill;
			documentButton.VerticalOptions = LayoutOptions.Fill;
			// The command is bound through the element named "main", so it comes from that
			// element's BindingContext rather than from the row item. The command parameter, by
			// contrast, is taken from the row item itself.
			var main = ProvideValue(new ReferenceExtension { Name = "main" }, Button.CommandProperty, documentButton, grid);
			documentButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.SelectedDocumentCommand", source: main));
			documentButton.SetBinding(Button.CommandParameterProperty, new Binding("DetailListSignersInfo"));
			documentButton.SetValue(VisualElement.StyleProperty, ProvideValue(new StaticResourceExtension { Key = "HighlightButton" }, VisualElement.StyleProperty, documentButton, grid));
			grid.Children.Add(documentButton);

			var documentNameLabel = new Label
			{
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
				MaxLines = 1,
				LineBreakMode = LineBreakMode.TailTruncation,
				InputTransparent = true,
			};
			Grid.SetColumn(documentNameLabel, 1);
			documentNameLabel.SetValue(Label.FontSizeProperty, ProvideValue(new DynamicSize { Value = "14" }, Label.FontSizeProperty, documentNameLabel, grid));
			documentNameLabel.TextColor = global::AgreeApp.Views.Styles.Colors.TextColorDark;
			documentNameLabel.SetBinding(Label.TextProperty, new Binding("DocumentName"));
			grid.Children.Add(documentNameLabel);

			var forwardImage = new Image
			{
				HorizontalOptions = LayoutOptions.Fill,
				VerticalOptions = LayoutOptions.Center,
			};
			Grid.SetColumn(forwardImage, 3);
			forwardImage.SetValue(VisualElement.WidthRequestProperty, ProvideValue(new DynamicSize { Value = "8" }, VisualElement.WidthRequestProperty, forwardImage, grid));
			forwardImage.SetValue(VisualElement.HeightRequestProperty, ProvideValue(new DynamicSize { Value = "13" }, VisualElement.HeightRequestProperty, forwardImage, grid));
			forwardImage.InputTransparent = true;
			forwardImage.Aspect = Aspect.AspectFit;
			forwardImage.Source = ImageSource.FromFile("goforward");
			grid.Children.Add(forwardImage);

			var separator = new BoxView
			{
				HeightRequest = 1d,
				HorizontalOptions = LayoutOptions.Fill,
				VerticalOptions = LayoutOptions.End,
				InputTransparent = true,
			};
			Grid.SetColumn(separator, 0);
			Grid.SetColumnSpan(separator, 5);
			// The separator's visibility is set per item, so a row whose IsVisibleLineSeparator is
			// false shows no bottom line.
			separator.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsVisibleLineSeparator"));
			separator.Color = global::AgreeApp.Views.Styles.Colors.LineColorGray;
			grid.Children.Add(separator);

			return grid;
		}

		private ColumnDefinition CreateColumn(string width, Grid grid)
		{
			var column = new ColumnDefinition();
			// The width is set through DynamicSize, with the column as the target and the grid as
			// its parent.
			column.SetValue(ColumnDefinition.WidthProperty, ProvideValue(new DynamicSize { Value = width }, ColumnDefinition.WidthProperty, column, grid));
			return column;
		}

		/// <summary>
		/// For the label, objectAndParents becomes [label, grid, then the entries of parentValues],
		/// with the target first and its ancestors after it.
		/// </summary>
		private object ProvideValue(IMarkupExtension extension, object targetProperty, params object[] targetAndParents)
		{
			var objectAndParents = new object[targetAndParents.Length + parentValues.Length];
			targetAndParents.CopyTo(objectAndParents, 0);
			parentValues.CopyTo(objectAndParents, targetAndParents.Length);
			// The same provider is registered as both IProvideValueTarget and IReferenceProvider,
			// so one object serves the target lookup and the name reference lookup alike.
			var valueTargetProvider = new SimpleValueTargetProvider(objectAndParents, targetProperty, System.Array.Empty<INameScope>(), false);
			var serviceProvider = new XamlServiceProvider();
			serviceProvider.Add(typeof(IProvideValueTarget), valueTargetProvider);
			serviceProvider.Add(typeof(IReferenceProvider), valueTargetProvider);
			return extension.ProvideValue(serviceProvider);
		}
	}
}
