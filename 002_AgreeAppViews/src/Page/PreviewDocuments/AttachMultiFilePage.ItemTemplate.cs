/*
 * Builds in code the template for each tile of a multi-file attachment list. Each tile is a grid
 * whose centre column shows either a preview of an attached file (an image, or a PDF icon with its
 * name) with selection marks, or an "add" tile. Which layers show follows the item's IsPdfFile,
 * IsSelected and IsAdd values. Both buttons send commands found on the BindingContext of the
 * object handed to the template. Every size goes through the DynamicSize markup extension via
 * SetSize and ProvideSize, which pass it a SizeTarget naming the element and property being set.
 */
using AgreeApp.Logics.Util;
using AgreeApp.Views.Markup.Control.ExtendedElements;
using AgreeApp.Views.Markup.Control.GroupElements;
using AgreeApp.Views.Markup.Converter;
using AgreeApp.Views.Markup.Extension;
using AgreeApp.Views.Page.Bases;
using AgreeApp.Views.Styles;
using Prism.Navigation;
using AgreeApp.Logics.Configurations;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
namespace AgreeApp.Views.Page.PreviewDocuments;

public partial class AttachMultiFilePage : PageBase
{
	private AttachMultiFilePage main;
	private Grid gridMain;
	private Label lblHeader;
	private Label lblDelete;
	private CollectionView attachedFileCollection;
	private ContentViewShadowTop boxViewBottomShadow;
	private ButtonDisabledStates attachFileUpload;
	private ButtonDisabledStates deleteFileUpload;

	public AttachMultiFilePage(INavigationService navigationService)
	{
		InitializeComponent();
	}

	/// <summary>
	/// Each LoadDataTemplate call returns a new grid, so tiles share no controls; only the object
	/// passed to the constructor is common to all of them.
	/// </summary>
	private sealed class AttachMultiFileItemTemplate
	{
		private readonly object main;

		public AttachMultiFileItemTemplate(object main)
		{
			this.main = main;
		}

		internal object LoadDataTemplate()
		{
			var grid = new Grid
			{
				Padding = new Thickness(0),
				RowSpacing = 0,
				ColumnSpacing = 0
			};

			var firstRow = new RowDefinition();
			// Rows 0 to 2 hold the tile's content. Sizes are strings so the size extension can
			// turn them into a value for the property it is told it is setting.
			SetSize(firstRow, RowDefinition.HeightProperty, "34");
			grid.RowDefinitions.Add(firstRow);

			var secondRow = new RowDefinition();
			SetSize(secondRow, RowDefinition.HeightProperty, "51");
			grid.RowDefinitions.Add(secondRow);

			var thirdRow = new RowDefinition();
			SetSize(thirdRow, RowDefinition.HeightProperty, "61");
			grid.RowDefinitions.Add(thirdRow);

			var lastRow = new RowDefinition();
			// Phone and Tablet each get a size value resolved against the idiom extension's own
			// property, found by reflection. The idiom extension is then resolved against the
			// row's HeightProperty. No child is placed in row 3, so it only adds height under the
			// tile.
			var lastRowHeight = new OnIdiomExtension();
			lastRowHeight.Phone = ProvideSize("15", lastRowHeight, typeof(OnIdiomExtension).GetProperty("Phone"));
			lastRowHeight.Tablet = ProvideSize("20", lastRowHeight, typeof(OnIdiomExtension).GetProperty("Tablet"));
			lastRow.SetValue(RowDefinition.HeightProperty, ((IMarkupExtension)lastRowHeight).ProvideValue(new SizeTarget(lastRow, RowDefinition.HeightProperty)));
			grid.RowDefinitions.Add(lastRow);

			// The two star columns split the leftover width equally around the 160 column. Place
			// puts every child in column 1, so the tile stays centred.
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			var middleColumn = new ColumnDefinition();
			SetSize(middleColumn, ColumnDefinition.WidthProperty, "160");
			grid.ColumnDefinitions.Add(middleColumn);
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

			// The binding source is main, so the path resolves on main's BindingContext rather
			// than on the item. The "." parameter passes the item itself to SelectImageCommand.
			var selectButton = new HighlightButton();
			Place(selectButton, 0, 3);
			selectButton.SetValue(Button.CornerRadiusProperty, 5);
			selectButton.BackgroundColor = Styles.Colors.ButtonBackgroundWhite;
			selectButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.SelectImageCommand", source: main));
			selectButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
			grid.Children.Add(selectButton);

			var previewImage = new Image();
			Place(previewImage, 0, 3);
			previewImage.VerticalOptions = LayoutOptions.FillAndExpand;
			previewImage.HorizontalOptions = LayoutOptions.FillAndExpand;
			previewImage.SetBinding(Image.SourceProperty, new Binding("Image"));
			// The preview shows only when IsPdfFile is false. InputTransparent lets taps fall
			// through to the select button underneath.
			previewImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsPdfFile", converter: InverseBooleanConverter.Instance));
			previewImage.Aspect = Aspect.AspectFit;
			previewImage.InputTransparent = true;
			grid.Children.Add(previewImage);

			// The PDF icon and file name sit in rows 1 and 2 only. They leave row 0 free above the
			// icon, and the label's bottom margin keeps the name off the tile's lower edge.
			var pdfIcon = new Image();
			Place(pdfIcon, 1, 2);
			pdfIcon.VerticalOptions = LayoutOptions.StartAndExpand;
			pdfIcon.HorizontalOptions = LayoutOptions.CenterAndExpand;
			pdfIcon.InputTransparent = true;
			pdfIcon.Source = ImageSource.FromFile("pdfFile");
			pdfIcon.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsPdfFile"));
			SetSize(pdfIcon, View.MarginProperty, "-10,1,0,0");
			SetSize(pdfIcon, VisualElement.WidthRequestProperty, "46");
			SetSize(pdfIcon, VisualElement.HeightRequestProperty, "59");
			grid.Children.Add(pdfIcon);

			var fileNameLabel = new Label();
			Place(fileNameLabel, 1, 2);
			fileNameLabel.SetBinding(Label.TextProperty, new Binding("FileName"));
			fileNameLabel.LineBreakMode = LineBreakMode.TailTruncation;
			fileNameLabel.TextColor = Styles.Colors.TextColorSignaturePage;
			fileNameLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsPdfFile"));
			SetSize(fileNameLabel, Label.FontSizeProperty, "14");
			fileNameLabel.InputTransparent = true;
			SetSize(fileNameLabel, View.MarginProperty, "10,0,10,31");
			fileNameLabel.VerticalOptions = LayoutOptions.EndAndExpand;
			fileNameLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
			grid.Children.Add(fileNameLabel);

			// The overlay and the check mark start visible at opacities 0.2 and 1. Their triggers
			// drop this to 0 while IsSelected matches "False", and the set opacity returns when
			// the condition stops holding.
			var selectionOverlay = new BoxView();
			Place(selectionOverlay, 0, 3);
			selectionOverlay.CornerRadius = new CornerRadius(5d);
			selectionOverlay.InputTransparent = true;
			selectionOverlay.IsVisible = true;
			selectionOverlay.Opacity = 0.2;
			selectionOverlay.Color = Styles.Colors.SelectBoxViewColorBlack;
			selectionOverlay.Triggers.Add(HideWhenNotSelected(typeof(BoxView)));
			grid.Children.Add(selectionOverlay);

			var selectedMark = new Image();
			Place(selectedMark, 0, 3);
			selectedMark.VerticalOptions = LayoutOptions.EndAndExpand;
			selectedMark.HorizontalOptions = LayoutOptions.EndAndExpand;
			selectedMark.Source = ImageSource.FromFile("choose_whiteBg");
			SetSize(selectedMark, VisualElement.HeightRequestProperty, "26");
			SetSize(selectedMark, VisualElement.WidthRequestProperty, "26");
			selectedMark.IsVisible = true;
			selectedMark.InputTransparent = true;
			selectedMark.Opacity = 1d;
			SetSize(selectedMark, View.MarginProperty, "0,0,8,9");
			selectedMark.Triggers.Add(HideWhenNotSelected(typeof(Image)));
			grid.Children.Add(selectedMark);

			// The add button is added after the select button, so it is drawn over it. While IsAdd
			// is true it takes the taps and sends AddFileAttachCommand with no parameter. While
			// IsAdd is false it is hidden and taps reach the select button.
			var addButton = new HighlightButton();
			Place(addButton, 0, 3);
			addButton.SetValue(Button.CornerRadiusProperty, 5);
			addButton.BackgroundColor = Styles.Colors.ButtonBackgroundWhite;
			addButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.AddFileAttachCommand", source: main));
			addButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsAdd"));
			grid.Children.Add(addButton);

			var addIcon = new Image();
			Place(addIcon, 1, 2);
			addIcon.VerticalOptions = LayoutOptions.StartAndExpand;
			addIcon.Source = ImageSource.FromFile("icon_add");
			SetSize(addIcon, VisualElement.HeightRequestProperty, "51");
			SetSize(addIcon, VisualElement.WidthRequestProperty, "51");
			addIcon.HorizontalOptions = LayoutOptions.CenterAndExpand;
			addIcon.InputTransparent = true;
			addIcon.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsAdd"));
			grid.Children.Add(addIcon);

			var addLabel = new Label();
			Place(addLabel, 1, 2);
			addLabel.Text = AppResources.AddNewAttachMultiFile;
			addLabel.TextColor = Styles.Colors.TextColorBlue;
			SetSize(addLabel, Label.FontSizeProperty, "14");
			SetSize(addLabel, View.MarginProperty, "0,0,0,31");
			addLabel.VerticalOptions = LayoutOptions.EndAndExpand;
			addLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
			addLabel.InputTransparent = true;
			addLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsAdd"));
			grid.Children.Add(addLabel);

			return grid;
		}

		/// <summary>
		/// Every child goes in column 1. For example, Place(view, 0, 3) covers rows 0, 1 and 2 (the
		/// 34, 51 and 61 rows), while Place(view, 1, 2) skips the top 34 row.
		/// </summary>
		private static void Place(BindableObject view, int row, int rowSpan)
		{
			Grid.SetRow(view, row);
			Grid.SetRowSpan(view, rowSpan);
			Grid.SetColumn(view, 1);
		}

		/// <summary>
		/// The target type must match the element the trigger is added to, hence the separate
		/// BoxView and Image calls.
		/// </summary>
		private static DataTrigger HideWhenNotSelected(System.Type targetType)
		{
			var trigger = new DataTrigger(targetType)
			{
				Binding = new Binding("IsSelected"),
				Value = "False"
			};
			trigger.Setters.Add(new Setter { Property = VisualElement.OpacityProperty, Value = 0d });
			return trigger;
		}

		/// <summary>
		/// Sets the resolved size straight onto the target's bindable property.
		/// </summary>
		private static void SetSize(BindableObject target, BindableProperty property, string size)
		{
			target.SetValue(property, ProvideSize(size, target, property));
		}

		/// <summary>
		/// Returns the value without setting it, so it can feed properties that are not bindable,
		/// such as the idiom extension's Phone and Tablet.
		/// </summary>
		private static object ProvideSize(string size, object target, object property)
		{
			return ((IMarkupExtension)new DynamicSize { Value = size }).ProvideValue(new SizeTarget(target, property));
		}

		/// <summary>
		/// Stands in as the service provider a markup extension receives, exposing the target
		/// object and property it is asked to produce a value for.
		/// </summary>
		private sealed class SizeTarget : System.IServiceProvider, IProvideValueTarget
		{
			public SizeTarget(object targetObject, object targetProperty)
			{
				TargetObject = targetObject;
				TargetProperty = targetProperty;
			}

			public object TargetObject { get; }

			public object TargetProperty { get; }

			public object GetService(System.Type serviceType)
			{
				// Only IProvideValueTarget is answered; an extension asking for any other service
				// gets null.
				return serviceType == typeof(IProvideValueTarget) ? this : null;
			}
		}
	}
}
