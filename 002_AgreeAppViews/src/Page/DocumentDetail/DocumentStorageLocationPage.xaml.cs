/*
 * Builds the document storage location page in code: a root grid with a navigation bar, a
 * scrolling content grid and a bottom button row. The content grid holds a "do not store" check
 * box. When that box is off, it also shows a folder list built from ListAdditionalFolders through
 * a data template, plus an add-folder tap area. Commands and bindings are matched by name against
 * the binding context, and sizes pass through DynamicSize via the static helpers.
 */
using AgreeApp.Views.Styles;
using AgreeApp.Views.Markup.Control.ExtendedElements;
using AgreeApp.Views.Markup.Control.GroupElements;
using AgreeApp.Views.Markup.Converter;
using AgreeApp.Views.Markup.Effect;
using AgreeApp.Views.Markup.Extension;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Graphics;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls.Xaml.Internals;
namespace AgreeApp.Views.Page.DocumentDetail;

public partial class DocumentStorageLocationPage : Bases.PageBase
{
    private DocumentStorageLocationPage self;
    private RowDefinition rowBottomButton;
    private ScrollView scrollView;
    private Grid gridContent;
    private RowDefinition row0;
    private RowDefinition row1;
    private RowDefinition row2;
    private RowDefinition row3;
    private RowDefinition row4;
    private RowDefinition row5;
    private RowDefinition row6;
    private Label lbUseStorageName;
    private Label lbDestinationFolder;
    private StackLayout stackFolders;
    private Label lbAddFolder;
    private ContentView boxTapButtonAddFolder;
    private BoxView boxviewLast;
    private NavigationBar navBar;
    private ButtonDisabledStates bottomButton;

    public DocumentStorageLocationPage()
    {
        this.InitializeComponent();
        // rowBottomButton is created with zero height inside InitializeComponent, so this line
        // must run after that call; it gives the button row a scaled height of 68.
        rowBottomButton.Height = DynamicSize.CalculateSize(68);
    }

    private sealed partial class DataTemplateBuilder
    {
        /// <summary>
        /// Holds the folder template and this page, in that order, as InitializeComponent fills it.
        /// </summary>
        internal object[] parentValues;
        internal DocumentStorageLocationPage root;
    }

    private void InitializeComponent()
    {
        self = this;
        // The folder rows find this page by the name "self", as a XAML x:Name would register it.
        var nameScope = new Microsoft.Maui.Controls.Internals.NameScope();
        Microsoft.Maui.Controls.Internals.NameScope.SetNameScope(this, nameScope);
        ((Microsoft.Maui.Controls.Internals.INameScope)nameScope).RegisterName("self", this);

        // Resources
        var baseGridStyle = new Style(typeof(Grid));
        baseGridStyle.Setters.Add(new Setter { Property = Grid.RowSpacingProperty, Value = 0d });
        baseGridStyle.Setters.Add(new Setter { Property = Grid.ColumnSpacingProperty, Value = 0d });
        baseGridStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand });
        baseGridStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.FillAndExpand });
        Resources.Add("baseGridStyle", baseGridStyle);

        var baseBoxStyle = new Style(typeof(ContentView));
        baseBoxStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand });
        baseBoxStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.FillAndExpand });
        baseBoxStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Styles.Colors.GridBackgroundWhite });
        baseBoxStyle.Setters.Add(new Setter { Property = VisualElement.InputTransparentProperty, Value = true });
        Resources.Add("baseBoxStyle", baseBoxStyle);

        var baseLabelStyle = new Style(typeof(Label));
        baseLabelStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Start });
        baseLabelStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Start });
        baseLabelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Styles.Colors.TextColorBlack });
        baseLabelStyle.Setters.Add(new Setter { Property = VisualElement.InputTransparentProperty, Value = true });
        Resources.Add("baseLabelStyle", baseLabelStyle);

        var labelTitleStyle = new Style(typeof(Label)) { BasedOn = baseLabelStyle };
        labelTitleStyle.Setters.Add(SizeSetter(Label.FontSizeProperty, "18"));
        labelTitleStyle.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = Styles.Fonts.JapanBold });
        labelTitleStyle.Setters.Add(SizeSetter(View.MarginProperty, "1,0,0,0"));
        Resources.Add("labelTitleStyle", labelTitleStyle);

        var labelDescriptionStyle = new Style(typeof(Label)) { BasedOn = baseLabelStyle };
        labelDescriptionStyle.Setters.Add(SizeSetter(Label.FontSizeProperty, "12"));
        Resources.Add("labelDescriptionStyle", labelDescriptionStyle);

        var basePickerStyle = new Style(typeof(Picker));
        basePickerStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Fill });
        basePickerStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Fill });
        basePickerStyle.Setters.Add(new Setter { Property = Picker.HorizontalTextAlignmentProperty, Value = TextAlignment.Start });
        basePickerStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Microsoft.Maui.Graphics.Colors.Transparent });
        basePickerStyle.Setters.Add(SizeSetter(Picker.FontSizeProperty, "14"));
        basePickerStyle.Setters.Add(new Setter { Property = Picker.TitleProperty, Value = AppResources.Template_Unselected });
        basePickerStyle.Setters.Add(new Setter
        {
            Property = Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific.Picker.UpdateModeProperty,
            Value = Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific.UpdateMode.WhenFinished,
        });
        basePickerStyle.Setters.Add(new Setter { Property = Picker.TextColorProperty, Value = Styles.Colors.TextColorDark });
        var normalState = new VisualState { Name = "Normal" };
        normalState.Setters.Add(new Setter { Property = TouchEffect.HighlightColorProperty, Value = Styles.Colors.SettingButtonHighlightColor });
        var disabledState = new VisualState { Name = "Disabled" };
        disabledState.Setters.Add(new Setter { Property = VisualElement.InputTransparentProperty, Value = true });
        disabledState.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Styles.Colors.BackgroundColorGray });
        var commonStates = new VisualStateGroup { Name = "CommonStates" };
        commonStates.States.Add(normalState);
        commonStates.States.Add(disabledState);
        var pickerStateGroups = new VisualStateGroupList();
        pickerStateGroups.Add(commonStates);
        basePickerStyle.Setters.Add(new Setter { Property = VisualStateManager.VisualStateGroupsProperty, Value = pickerStateGroups });
        Resources.Add("basePickerStyle", basePickerStyle);

        var highlightButtonStyle = new Style(typeof(HighlightButton));
        highlightButtonStyle.Setters.Add(new Setter { Property = Button.CornerRadiusProperty, Value = 0 });
        highlightButtonStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Styles.Colors.ButtonBackgroundWhite });
        highlightButtonStyle.Setters.Add(new Setter { Property = HighlightButton.HighlightColorProperty, Value = Styles.Colors.SettingButtonHighlightColor });
        Resources.Add("HighlightButton", highlightButtonStyle);

        var baseLineSeparator = new Style(typeof(ContentView));
        baseLineSeparator.Setters.Add(SizeSetter(VisualElement.HeightRequestProperty, "2"));
        baseLineSeparator.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Styles.Colors.BoxViewSeparator });
        baseLineSeparator.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.End });
        baseLineSeparator.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand });
        baseLineSeparator.Setters.Add(new Setter { Property = VisualElement.InputTransparentProperty, Value = true });
        Resources.Add("baseLineSeparator", baseLineSeparator);

        var additionalFoldersTemplate = new DataTemplate();
        var additionalFoldersBuilder = new DataTemplateBuilder();
        additionalFoldersBuilder.parentValues = new object[] { additionalFoldersTemplate, this };
        additionalFoldersBuilder.root = this;
        additionalFoldersTemplate.LoadTemplate = additionalFoldersBuilder.LoadDataTemplate;
        Resources.Add("additionalFoldersTemplate", additionalFoldersTemplate);

        // Page layout
        var rootGrid = new Grid
        {
            Style = baseGridStyle,
            BackgroundColor = Styles.Colors.BackgroundColorGray,
        };
        rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
        rowBottomButton = new RowDefinition { Height = new GridLength(0d) };
        rootGrid.RowDefinitions.Add(rowBottomButton);

        scrollView = new ScrollView
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.Fill,
            Orientation = ScrollOrientation.Vertical,
            VerticalScrollBarVisibility = ScrollBarVisibility.Never,
        };
        Grid.SetRow(scrollView, 1);
        scrollView.SetValue(Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific.ScrollView.ShouldDelayContentTouchesProperty, true);

        gridContent = new Grid
        {
            Style = baseGridStyle,
            BackgroundColor = Styles.Colors.BackgroundColorGray,
        };
        row0 = new RowDefinition();
        row0.SetValue(RowDefinition.HeightProperty, Size("20", row0, RowDefinition.HeightProperty));
        gridContent.RowDefinitions.Add(row0);
        row1 = new RowDefinition { Height = GridLength.Auto };
        gridContent.RowDefinitions.Add(row1);
        row2 = new RowDefinition { Height = GridLength.Auto };
        gridContent.RowDefinitions.Add(row2);
        row3 = new RowDefinition { Height = GridLength.Auto };
        gridContent.RowDefinitions.Add(row3);
        row4 = new RowDefinition();
        row4.SetValue(RowDefinition.HeightProperty, Size("8", row4, RowDefinition.HeightProperty));
        gridContent.RowDefinitions.Add(row4);
        row5 = new RowDefinition();
        row5.SetValue(RowDefinition.HeightProperty, Size("30", row5, RowDefinition.HeightProperty));
        gridContent.RowDefinitions.Add(row5);
        row6 = new RowDefinition();
        row6.SetValue(RowDefinition.HeightProperty, Size("16", row6, RowDefinition.HeightProperty));
        gridContent.RowDefinitions.Add(row6);

        gridContent.ColumnDefinitions.Add(IdiomColumn("17", "20"));
        var checkColumn = new ColumnDefinition();
        checkColumn.SetValue(ColumnDefinition.WidthProperty, Size("24", checkColumn, ColumnDefinition.WidthProperty));
        gridContent.ColumnDefinitions.Add(checkColumn);
        gridContent.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
        var spacerColumn = new ColumnDefinition();
        spacerColumn.SetValue(ColumnDefinition.WidthProperty, Size("30", spacerColumn, ColumnDefinition.WidthProperty));
        gridContent.ColumnDefinitions.Add(spacerColumn);
        gridContent.ColumnDefinitions.Add(IdiomColumn("16", "20"));

        // "Do not store" check box
        var checkBorder = new Border
        {
            HorizontalOptions = LayoutOptions.Start,
            VerticalOptions = LayoutOptions.Start,
            Padding = new Thickness(0d),
            Margin = new Thickness(0d),
            Stroke = Styles.Colors.BoxViewSeparator,
            StrokeThickness = 1d,
            BackgroundColor = Styles.Colors.CheckBoxUnselectedColor,
            StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(0d) },
        };
        Grid.SetRow(checkBorder, 1);
        Grid.SetColumn(checkBorder, 1);
        checkBorder.SetBinding(VisualElement.IsVisibleProperty, "VisibleStoreDocument");
        checkBorder.SetValue(VisualElement.WidthRequestProperty, Size("24", checkBorder, VisualElement.WidthRequestProperty));
        checkBorder.SetValue(VisualElement.HeightRequestProperty, Size("24", checkBorder, VisualElement.HeightRequestProperty));
        checkBorder.SetBinding(TouchEffect.CommandProperty, "ChangeUseStorageDocumentCommand");
        var checkedBorderTrigger = new DataTrigger(typeof(Border))
        {
            Binding = new Binding("IsUseStorageDocument"),
            Value = "True",
        };
        checkedBorderTrigger.Setters.Add(new Setter { Property = Border.StrokeProperty, Value = Brush.Transparent });
        checkBorder.Triggers.Add(checkedBorderTrigger);
        checkBorder.Effects.Add(new TouchEffect());

        var checkImage = new Image
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.FillAndExpand,
            InputTransparent = true,
            Aspect = Aspect.AspectFit,
        };
        var checkedImageTrigger = new DataTrigger(typeof(Image))
        {
            Binding = new Binding("IsUseStorageDocument"),
            Value = "True",
        };
        checkedImageTrigger.Setters.Add(new Setter { Property = Image.SourceProperty, Value = ImageSource.FromFile("checkboxmark_blue") });
        checkedImageTrigger.Setters.Add(SizeSetter(View.MarginProperty, "-1"));
        checkImage.Triggers.Add(checkedImageTrigger);
        checkBorder.Content = checkImage;
        gridContent.Children.Add(checkBorder);

        lbUseStorageName = new Label
        {
            Text = AppResources.Template_DoNotStore,
            VerticalOptions = LayoutOptions.Start,
            VerticalTextAlignment = TextAlignment.Center,
            Style = labelDescriptionStyle,
        };
        Grid.SetRow(lbUseStorageName, 1);
        Grid.SetColumn(lbUseStorageName, 2);
        Grid.SetColumnSpan(lbUseStorageName, 2);
        lbUseStorageName.SetValue(Label.FontSizeProperty, Size("14", lbUseStorageName, Label.FontSizeProperty));
        lbUseStorageName.SetBinding(VisualElement.IsVisibleProperty, "VisibleStoreDocument");
        lbUseStorageName.SetValue(VisualElement.HeightRequestProperty, Size("24", lbUseStorageName, VisualElement.HeightRequestProperty));
        lbUseStorageName.SetValue(View.MarginProperty, Size("10,-1,0,20", lbUseStorageName, View.MarginProperty));
        gridContent.Children.Add(lbUseStorageName);

        // Destination folder
        lbDestinationFolder = new Label
        {
            Text = AppResources.Template_DestinationFolder,
            Style = labelDescriptionStyle,
        };
        Grid.SetRow(lbDestinationFolder, 2);
        Grid.SetColumn(lbDestinationFolder, 1);
        Grid.SetColumnSpan(lbDestinationFolder, 3);
        lbDestinationFolder.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsUseStorageDocument", converter: InverseBooleanConverter.Instance));
        lbDestinationFolder.SetValue(View.MarginProperty, Size("0,-3,0,10", lbDestinationFolder, View.MarginProperty));
        gridContent.Children.Add(lbDestinationFolder);

        stackFolders = new StackLayout
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.StartAndExpand,
            Orientation = StackOrientation.Vertical,
            Spacing = 0d,
            BackgroundColor = Microsoft.Maui.Graphics.Colors.Transparent,
        };
        Grid.SetRow(stackFolders, 3);
        Grid.SetColumn(stackFolders, 1);
        Grid.SetColumnSpan(stackFolders, 3);
        stackFolders.SetValue(View.MarginProperty, Size("0,-3,0,0", stackFolders, View.MarginProperty));
        stackFolders.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsUseStorageDocument", converter: InverseBooleanConverter.Instance));
        stackFolders.SetBinding(BindableLayout.ItemsSourceProperty, "ListAdditionalFolders");
        BindableLayout.SetItemTemplate(stackFolders, additionalFoldersTemplate);
        gridContent.Children.Add(stackFolders);

        // Add folder button
        boxTapButtonAddFolder = new ContentView
        {
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Fill,
            BackgroundColor = Microsoft.Maui.Graphics.Colors.Transparent,
        };

        lbAddFolder = new Label
        {
            VerticalOptions = LayoutOptions.CenterAndExpand,
            HorizontalOptions = LayoutOptions.Center,
            VerticalTextAlignment = TextAlignment.Start,
            HorizontalTextAlignment = TextAlignment.Center,
            TextColor = Styles.Colors.TextColorBlue,
            Text = AppResources.InputInformation_AddFolder,
        };
        Grid.SetRow(lbAddFolder, 5);
        Grid.SetColumn(lbAddFolder, 1);
        Grid.SetColumnSpan(lbAddFolder, 3);
        lbAddFolder.SetValue(Label.FontSizeProperty, Size("16", lbAddFolder, Label.FontSizeProperty));
        lbAddFolder.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsUseStorageDocument", converter: InverseBooleanConverter.Instance));
        lbAddFolder.SetBinding(VisualElement.OpacityProperty, new Binding("Opacity", source: boxTapButtonAddFolder));
        gridContent.Children.Add(lbAddFolder);

        Grid.SetRow(boxTapButtonAddFolder, 5);
        Grid.SetColumn(boxTapButtonAddFolder, 1);
        Grid.SetColumnSpan(boxTapButtonAddFolder, 3);
        boxTapButtonAddFolder.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsUseStorageDocument", converter: InverseBooleanConverter.Instance));
        boxTapButtonAddFolder.SetBinding(TouchEffect.CommandProperty, "AddFolderCommand");
        boxTapButtonAddFolder.SetValue(TouchEffect.IsHighlightOpacityProperty, true);
        boxTapButtonAddFolder.Effects.Add(new TouchEffect());
        gridContent.Children.Add(boxTapButtonAddFolder);

        boxviewLast = new BoxView
        {
            VerticalOptions = LayoutOptions.Fill,
            HorizontalOptions = LayoutOptions.Fill,
            InputTransparent = true,
            Color = Microsoft.Maui.Graphics.Colors.Transparent,
        };
        Grid.SetRow(boxviewLast, 6);
        Grid.SetColumn(boxviewLast, 0);
        Grid.SetColumnSpan(boxviewLast, 5);
        gridContent.Children.Add(boxviewLast);

        scrollView.Content = gridContent;
        rootGrid.Children.Add(scrollView);

        // Navigation bar
        navBar = new NavigationBar
        {
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Fill,
        };
        Grid.SetRow(navBar, 0);
        navBar.SetBinding(NavigationBar.LeftCommandProperty, "GoBackCommand");
        navBar.SetValue(NavigationBar.CenterToolBarTypeProperty, ToolBarType.CenterToolBarType.Title);
        navBar.SetValue(NavigationBar.TextProperty, AppResources.TitleDocumenStorageLocation);
        rootGrid.Children.Add(navBar);

        // Bottom button
        var bottomShadow = new ContentViewShadowTop
        {
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Fill,
            BackgroundColor = Styles.Colors.ButtonBackgroundWhite,
        };
        Grid.SetRow(bottomShadow, 2);
        rootGrid.Children.Add(bottomShadow);

        bottomButton = new ButtonDisabledStates
        {
            Text = AppResources.Template_SetStorageLocation,
        };
        Grid.SetRow(bottomButton, 2);
        var bottomButtonPadding = new OnPlatformExtension();
        bottomButtonPadding.iOS = Size("0,-1,0,0", bottomButtonPadding, typeof(OnPlatformExtension).GetProperty(nameof(OnPlatformExtension.iOS)));
        bottomButton.SetValue(Button.PaddingProperty, ProvideValue(bottomButtonPadding, bottomButton, Button.PaddingProperty));
        bottomButton.SetBinding(Button.CommandProperty, "SetStorageLocationCommand");
        bottomButton.SetBinding(VisualElement.IsEnabledProperty, "IsEnableButtonSetStorage");
        rootGrid.Children.Add(bottomButton);

        Content = rootGrid;
    }

    /// <summary>
    /// Each idiom width goes through DynamicSize; for example, "17" on phones and "20" on tablets
    /// sets the left margin column.
    /// </summary>
    private static ColumnDefinition IdiomColumn(string phoneSize, string tabletSize)
    {
        var column = new ColumnDefinition();
        var width = new OnIdiomExtension();
        width.Phone = Size(phoneSize, width, typeof(OnIdiomExtension).GetProperty(nameof(OnIdiomExtension.Phone)));
        width.Tablet = Size(tabletSize, width, typeof(OnIdiomExtension).GetProperty(nameof(OnIdiomExtension.Tablet)));
        column.SetValue(ColumnDefinition.WidthProperty, ProvideValue(width, column, ColumnDefinition.WidthProperty));
        return column;
    }

    private static Setter SizeSetter(BindableProperty property, string size)
    {
        var setter = new Setter { Property = property };
        // Setter.Value is named as the target property, so the size extension knows it is filling
        // this setter's value.
        setter.Value = Size(size, setter, typeof(Setter).GetProperty(nameof(Setter.Value)));
        return setter;
    }

    private static object Size(string size, object targetObject, object targetProperty)
    {
        return ProvideValue(new DynamicSize { Value = size }, targetObject, targetProperty);
    }

    private static object ProvideValue(IMarkupExtension extension, object targetObject, object targetProperty)
    {
        // The IProvideValueTarget entry tells the extension which object and property will receive
        // its value.
        var serviceProvider = new XamlServiceProvider();
        serviceProvider.Add(typeof(IProvideValueTarget), new ValueTargetProvider(targetObject, targetProperty));
        return extension.ProvideValue(serviceProvider);
    }
}
