/*
 * Builds the signer-detail page in code as a three-row grid: a navigation bar, a scrolling
 * document card with the signer list, and a bottom button row. Controls bind to view-model
 * properties by name. Sizes and margins go through SetDynamicSize, which evaluates a DynamicSize
 * markup extension outside XAML.
 */
using AgreeApp.Views.Markup.Control.ExtendedElements;
using AgreeApp.Views.Markup.Control.GroupElements;
using AgreeApp.Views.Markup.Effect;
using AgreeApp.Views.Markup.Extension;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls.Xaml.Internals;
using Microsoft.Maui.Graphics;
using Prism.Events;

namespace AgreeApp.Views.Page.DocumentDetail;

public partial class DetailSignersPage : Bases.PageBase
{
	/// <summary>
	/// Starts at zero height, so the bottom button and shadow placed in this row get no space from
	/// the row itself.
	/// </summary>
	private RowDefinition rowBottomButton;
	private Grid gridContent;
	private Label lbPrevviewDoc;
	private ContentViewShadowTop contentViewBottomShadow;
	private ButtonDisabledStates bottomButton;

	public DetailSignersPage()
	{
		InitializeComponent();
	}

	/// <summary>
	/// The signer template is registered in Resources before the signer list reads it back as its
	/// item template.
	/// </summary>
	private void InitializeComponent()
	{
		var listSignersTemplate = new DataTemplate();
		var listSignersTemplateBuilder = new ListSignersTemplateBuilder();
		listSignersTemplateBuilder.parentValues = new object[] { listSignersTemplate, this };
		listSignersTemplateBuilder.root = this;
		listSignersTemplate.LoadTemplate = listSignersTemplateBuilder.LoadDataTemplate;
		Resources.Add("listSignersTemplate", listSignersTemplate);

		var rootGrid = new Grid
		{
			HorizontalOptions = LayoutOptions.FillAndExpand,
			VerticalOptions = LayoutOptions.FillAndExpand,
			RowSpacing = 0,
			BackgroundColor = Styles.Colors.BackgroundColorGray,
		};
		rootGrid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
		rootGrid.RowDefinitions.Add(new RowDefinition(GridLength.Star));
		rowBottomButton = new RowDefinition(new GridLength(0));
		rootGrid.RowDefinitions.Add(rowBottomButton);

		var scrollView = new ScrollView
		{
			HorizontalOptions = LayoutOptions.FillAndExpand,
			VerticalOptions = LayoutOptions.FillAndExpand,
			Orientation = ScrollOrientation.Vertical,
			VerticalScrollBarVisibility = ScrollBarVisibility.Never,
		};
		Grid.SetRow(scrollView, 1);
		scrollView.SetValue(Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific.ScrollView.ShouldDelayContentTouchesProperty, true);

		gridContent = new Grid
		{
			RowSpacing = 0,
			ColumnSpacing = 0,
			HorizontalOptions = LayoutOptions.FillAndExpand,
			VerticalOptions = LayoutOptions.FillAndExpand,
		};
		gridContent.RowDefinitions.Add(CreateRow("20"));
		gridContent.RowDefinitions.Add(CreateRow("15"));
		gridContent.RowDefinitions.Add(CreateRow("75"));
		gridContent.RowDefinitions.Add(CreateRow("20"));
		gridContent.RowDefinitions.Add(CreateRow("52"));
		gridContent.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
		gridContent.RowDefinitions.Add(CreateRow("40"));
		gridContent.ColumnDefinitions.Add(CreateColumn("20"));
		gridContent.ColumnDefinitions.Add(CreateColumn("20"));
		gridContent.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
		gridContent.ColumnDefinitions.Add(CreateColumn("20"));
		gridContent.ColumnDefinitions.Add(CreateColumn("20"));

		var documentBackground = new BoxView
		{
			Color = Colors.White,
			CornerRadius = new CornerRadius(5),
		};
		Grid.SetRow(documentBackground, 1);
		Grid.SetRowSpan(documentBackground, 3);
		Grid.SetColumn(documentBackground, 1);
		Grid.SetColumnSpan(documentBackground, 3);
		SetDynamicSize(documentBackground, View.MarginProperty, "3,0,4,0");
		gridContent.Children.Add(documentBackground);

		var documentNameLabel = new Label
		{
			MaxLines = 2,
			LineBreakMode = LineBreakMode.TailTruncation,
			VerticalOptions = LayoutOptions.Start,
			HorizontalOptions = LayoutOptions.Fill,
			HorizontalTextAlignment = TextAlignment.Start,
			FontFamily = Styles.Fonts.JapanBold,
			TextColor = Styles.Colors.TextColorDark,
		};
		Grid.SetRow(documentNameLabel, 2);
		Grid.SetColumn(documentNameLabel, 2);
		SetDynamicSize(documentNameLabel, Label.FontSizeProperty, "14");
		documentNameLabel.SetBinding(Label.TextProperty, new Binding("DocumentName"));
		gridContent.Children.Add(documentNameLabel);

		lbPrevviewDoc = new Label
		{
			VerticalOptions = LayoutOptions.End,
			HorizontalOptions = LayoutOptions.End,
			VerticalTextAlignment = TextAlignment.End,
			HorizontalTextAlignment = TextAlignment.End,
			TextColor = Styles.Colors.TextColorBlue,
		};
		Grid.SetRow(lbPrevviewDoc, 2);
		Grid.SetColumn(lbPrevviewDoc, 2);
		SetDynamicSize(lbPrevviewDoc, Label.FontSizeProperty, "14");
		SetDynamicSize(lbPrevviewDoc, View.MarginProperty, "0, 0, 22, -3");
		lbPrevviewDoc.SetValue(TouchEffect.IsHighlightOpacityProperty, true);
		lbPrevviewDoc.SetBinding(TouchEffect.CommandProperty, new Binding("PreviewCommand"));
		lbPrevviewDoc.SetBinding(Label.TextProperty, new Binding("PreviewButtonText"));
		lbPrevviewDoc.Effects.Add(new TouchEffect());
		gridContent.Children.Add(lbPrevviewDoc);

		var previewArrowImage = new Image
		{
			VerticalOptions = LayoutOptions.End,
			HorizontalOptions = LayoutOptions.End,
			Source = ImageSource.FromFile("icon_arrow_right_blue_bg"),
			Aspect = Aspect.AspectFit,
		};
		Grid.SetRow(previewArrowImage, 2);
		Grid.SetColumn(previewArrowImage, 2);
		SetDynamicSize(previewArrowImage, View.MarginProperty, "0, 0, 0, 0");
		SetDynamicSize(previewArrowImage, VisualElement.WidthRequestProperty, "14");
		SetDynamicSize(previewArrowImage, VisualElement.HeightRequestProperty, "14");
		previewArrowImage.SetBinding(VisualElement.OpacityProperty, new Binding("Opacity", source: lbPrevviewDoc));
		gridContent.Children.Add(previewArrowImage);

		var listOfSignersLabel = new Label
		{
			HorizontalOptions = LayoutOptions.Start,
			VerticalOptions = LayoutOptions.End,
			HorizontalTextAlignment = TextAlignment.Start,
			TextColor = Styles.Colors.TextColorDark,
			Text = AppResources.DocumentDetail_ListOfSigners,
		};
		Grid.SetRow(listOfSignersLabel, 4);
		Grid.SetColumn(listOfSignersLabel, 1);
		Grid.SetColumnSpan(listOfSignersLabel, 3);
		SetDynamicSize(listOfSignersLabel, Label.FontSizeProperty, "12");
		listOfSignersLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("ListSignerHasData"));
		SetDynamicSize(listOfSignersLabel, View.MarginProperty, "0, 0, 0, 7");
		gridContent.Children.Add(listOfSignersLabel);

		var signersLayout = new StackLayout
		{
			HorizontalOptions = LayoutOptions.FillAndExpand,
			VerticalOptions = LayoutOptions.StartAndExpand,
			Orientation = StackOrientation.Vertical,
			Spacing = 0,
			BackgroundColor = Styles.Colors.GridBackgroundWhite,
		};
		Grid.SetRow(signersLayout, 5);
		Grid.SetColumn(signersLayout, 0);
		Grid.SetColumnSpan(signersLayout, 5);
		SetDynamicSize(signersLayout, View.MarginProperty, "0, 3, 0, 0");
		signersLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("ListSigners"));
		BindableLayout.SetItemTemplate(signersLayout, (DataTemplate)Resources["listSignersTemplate"]);
		gridContent.Children.Add(signersLayout);

		scrollView.Content = gridContent;
		rootGrid.Children.Add(scrollView);

		var navigationBar = new NavigationBar
		{
			HorizontalOptions = LayoutOptions.Fill,
			VerticalOptions = LayoutOptions.Fill,
		};
		Grid.SetRow(navigationBar, 0);
		navigationBar.SetBinding(NavigationBar.LeftCommandProperty, new Binding("GoBackCommand"));
		navigationBar.SetValue(NavigationBar.CenterToolBarTypeProperty, Markup.Control.GroupElements.ToolBarType.CenterToolBarType.LogoSubVersion);
		navigationBar.SetBinding(NavigationBar.VisibleSubmenuProperty, new Binding("VisibleSubmenu"));
		navigationBar.SetBinding(NavigationBar.SumenuCommandProperty, new Binding("OpenSubmenuCommand"));
		rootGrid.Children.Add(navigationBar);

		contentViewBottomShadow = new ContentViewShadowTop
		{
			HorizontalOptions = LayoutOptions.Fill,
			VerticalOptions = LayoutOptions.Fill,
			BackgroundColor = Styles.Colors.ButtonBackgroundWhite,
		};
		Grid.SetRow(contentViewBottomShadow, 2);
		contentViewBottomShadow.SetBinding(VisualElement.IsVisibleProperty, new Binding("VisibleBottomButton"));
		rootGrid.Children.Add(contentViewBottomShadow);

		bottomButton = new ButtonDisabledStates();
		Grid.SetRow(bottomButton, 2);
		bottomButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("VisibleBottomButton"));
		bottomButton.SetBinding(Button.TextProperty, new Binding("BottomButtonText"));
		bottomButton.SetBinding(Button.CommandProperty, new Binding("BottomButtonCommand"));
		bottomButton.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsEnabledBottomButton"));
		rootGrid.Children.Add(bottomButton);

		Content = rootGrid;
	}

	private static RowDefinition CreateRow(string size)
	{
		var row = new RowDefinition();
		SetDynamicSize(row, RowDefinition.HeightProperty, size);
		return row;
	}

	private static ColumnDefinition CreateColumn(string size)
	{
		var column = new ColumnDefinition();
		SetDynamicSize(column, ColumnDefinition.WidthProperty, size);
		return column;
	}

	/// <summary>
	/// Supplies DynamicSize with the target object and property that XAML parsing would otherwise
	/// provide, then assigns the resulting value.
	/// </summary>
	private static void SetDynamicSize(BindableObject target, BindableProperty property, string size)
	{
		var serviceProvider = new XamlServiceProvider();
		serviceProvider.Add(typeof(IProvideValueTarget), new DynamicSizeTarget(target, property));
		target.SetValue(property, ((IMarkupExtension)new DynamicSize { Value = size }).ProvideValue(serviceProvider));
	}

	private sealed class DynamicSizeTarget : IProvideValueTarget
	{
		public DynamicSizeTarget(object targetObject, object targetProperty)
		{
			TargetObject = targetObject;
			TargetProperty = targetProperty;
		}

		public object TargetObject { get; }

		public object TargetProperty { get; }
	}
}
