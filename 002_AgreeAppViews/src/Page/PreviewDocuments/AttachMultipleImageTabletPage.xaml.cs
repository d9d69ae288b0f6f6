/*
 * Builds a tablet page in code that lists attached images in a scrolling wrap layout, with a
 * navigation bar, an edit label and attach and delete buttons. The attach and delete controls swap
 * visibility on the view model's IsVisibleDelete flag. InitializeComponent registers label styles
 * in page resources first, because later styles and controls look them up by key through
 * FindStyle. Sizes go through ProvideDynamicSize, which runs the DynamicSize markup extension
 * against a minimal service provider naming the target object and property.
 */
using System;
using System.Reflection;
using AgreeApp.Views.Markup.Control.ExtendedElements;
using AgreeApp.Views.Markup.Control.GroupElements;
using AgreeApp.Views.Markup.Converter;
using AgreeApp.Views.Markup.Effect;
using AgreeApp.Views.Markup.Extension;
using AgreeApp.Views.Page.Bases;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Layouts;
using AndroidSpecific = Microsoft.Maui.Controls.PlatformConfiguration.AndroidSpecific;
using iOSSpecific = Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;

namespace AgreeApp.Views.Page.PreviewDocuments;

public partial class AttachMultipleImageTabletPage : PageBase
{
    /// <summary>
    /// Passed as the target property when a setter's value is sized, since DynamicSize expects a
    /// property target.
    /// </summary>
    private static readonly PropertyInfo SetterValueProperty = typeof(Setter).GetProperty(nameof(Setter.Value));

    private Grid gridContainer;
    private Label lblTitle;
    private Label lblDelete;
    private WrapLayout attachedImagesCollection;
    private ContentViewShadowTop boxViewBottomShadow;
    private ButtonDisabledStates attachButton;
    private ButtonDisabledStates deleteButton;

	public AttachMultipleImageTabletPage()
	{
        NavigationPage.SetHasNavigationBar(this, false);

        InitializeComponent();

        SwipeEnable = true;
    }

    private void InitializeComponent()
    {
        SetBinding(PageBase.SwipeEnableProperty, new Binding("IsVisibleDelete", converter: InverseBooleanConverter.Instance));

        var addStyle = new Style(typeof(Label));
        addStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.CenterAndExpand });
        addStyle.Setters.Add(new Setter { Property = VisualElement.InputTransparentProperty, Value = true });
        addStyle.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = new Binding("IsAdd") });
        Resources.Add("AddStyle", addStyle);

        var titleStyle = new Style(typeof(Label));
        titleStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Styles.Colors.TextColorBlack });
        titleStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Start });
        titleStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Start });
        titleStyle.Setters.Add(new Setter { Property = Label.LineHeightProperty, Value = 1.25 });
        Resources.Add("lbTitleStyle", titleStyle);

        var instructionsStyle = new Style(typeof(Label)) { BasedOn = FindStyle("lbTitleStyle") };
        var instructionsFontSize = new Setter { Property = Label.FontSizeProperty };
        instructionsFontSize.Value = ProvideDynamicSize("12", instructionsFontSize, SetterValueProperty);
        instructionsStyle.Setters.Add(instructionsFontSize);
        instructionsStyle.Setters.Add(new Setter { Property = Label.CharacterSpacingProperty, Value = -0.36 });
        Resources.Add("lbInstructionsStyle", instructionsStyle);

        var deleteImagesStyle = new Style(typeof(Label)) { BasedOn = FindStyle("lbTitleStyle") };
        var deleteImagesFontSize = new Setter { Property = Label.FontSizeProperty };
        deleteImagesFontSize.Value = ProvideDynamicSize("14", deleteImagesFontSize, SetterValueProperty);
        deleteImagesStyle.Setters.Add(deleteImagesFontSize);
        Resources.Add("lbDeleteImagesStyle", deleteImagesStyle);

        gridContainer = new Grid
        {
            BackgroundColor = Styles.Colors.BackgroundSignaturePage,
            Style = FindStyle("gridBaseStyle")
        };
        gridContainer.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        gridContainer.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
        var buttonRow = new RowDefinition();
        buttonRow.Height = (GridLength)ProvideDynamicSize("66", buttonRow, RowDefinition.HeightProperty);
        gridContainer.RowDefinitions.Add(buttonRow);
        var safeAreaRow = new RowDefinition();
        safeAreaRow.SetBinding(RowDefinition.HeightProperty, new Binding("SafeAreaBottom", source: this));
        gridContainer.RowDefinitions.Add(safeAreaRow);

        var contentGrid = new Grid
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.FillAndExpand,
            Style = FindStyle("gridBaseStyle")
        };
        Grid.SetRow(contentGrid, 1);
        Grid.SetColumn(contentGrid, 0);
        var topSpaceRow = new RowDefinition();
        topSpaceRow.Height = (GridLength)ProvideDynamicSize("11", topSpaceRow, RowDefinition.HeightProperty);
        contentGrid.RowDefinitions.Add(topSpaceRow);
        var labelSpaceRow = new RowDefinition();
        labelSpaceRow.Height = (GridLength)ProvideDynamicSize("2", labelSpaceRow, RowDefinition.HeightProperty);
        contentGrid.RowDefinitions.Add(labelSpaceRow);
        contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        var imagesSpaceRow = new RowDefinition();
        imagesSpaceRow.Height = (GridLength)ProvideDynamicSize("16", imagesSpaceRow, RowDefinition.HeightProperty);
        contentGrid.RowDefinitions.Add(imagesSpaceRow);
        contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

        lblTitle = new Label();
        Grid.SetRow(lblTitle, 2);
        lblTitle.Margin = (Thickness)ProvideDynamicSize("19.5, 0, 17.5, 0", lblTitle, View.MarginProperty);
        lblTitle.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.IsVisibleDelete", converter: InverseBooleanConverter.Instance, source: this));
        lblTitle.Text = AppResources.AttachMultipleImagesDescription;
        lblTitle.Style = FindStyle("lbInstructionsStyle");
        contentGrid.Children.Add(lblTitle);

        lblDelete = new Label();
        lblDelete.Margin = (Thickness)ProvideDynamicSize("19.5, 0, 17.5, 0", lblDelete, View.MarginProperty);
        Grid.SetRow(lblDelete, 1);
        Grid.SetRowSpan(lblDelete, 2);
        lblDelete.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.IsVisibleDelete", source: this));
        lblDelete.Text = AppResources.DeleteSelectedImages;
        lblDelete.Style = FindStyle("lbDeleteImagesStyle");
        contentGrid.Children.Add(lblDelete);

        var imagesScrollView = new ScrollView
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.FillAndExpand,
            Orientation = ScrollOrientation.Vertical,
            VerticalScrollBarVisibility = ScrollBarVisibility.Default
        };
        Grid.SetRow(imagesScrollView, 4);
        imagesScrollView.Padding = (Thickness)ProvideDynamicSize("17.5, 0, 17.5, 0", imagesScrollView, ScrollView.PaddingProperty);
        imagesScrollView.SetValue(iOSSpecific.ScrollView.ShouldDelayContentTouchesProperty, false);

        attachedImagesCollection = new WrapLayout
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.FillAndExpand
        };
        attachedImagesCollection.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("ImagesAttached"));
        var imageTemplate = new DataTemplate();
        var imageTemplateScope = new AttachedImageTemplateScope
        {
            parentValues = new object[] { imageTemplate, attachedImagesCollection, imagesScrollView, contentGrid, gridContainer, this },
            root = this
        };
        imageTemplate.LoadTemplate = imageTemplateScope.LoadDataTemplate;
        attachedImagesCollection.SetValue(BindableLayout.ItemTemplateProperty, imageTemplate);
        imagesScrollView.Content = attachedImagesCollection;
        contentGrid.Children.Add(imagesScrollView);
        gridContainer.Children.Add(contentGrid);

        var navigationBar = new NavigationBar();
        Grid.SetRow(navigationBar, 0);
        navigationBar.SetValue(NavigationBar.CenterToolBarTypeProperty, Markup.Control.GroupElements.ToolBarType.CenterToolBarType.LogoSubVersion);
        navigationBar.SetBinding(NavigationBar.LeftCommandProperty, new Binding("GoBackCommand"));
        gridContainer.Children.Add(navigationBar);

        var editLabel = new Label();
        Grid.SetRow(editLabel, 0);
        editLabel.SetBinding(Label.TextProperty, new Binding("EditTextButton"));
        editLabel.TextColor = Styles.Colors.TextColorBlue;
        editLabel.FontSize = (double)ProvideDynamicSize("16", editLabel, Label.FontSizeProperty);
        editLabel.VerticalOptions = LayoutOptions.EndAndExpand;
        editLabel.HorizontalOptions = LayoutOptions.EndAndExpand;
        editLabel.Padding = (Thickness)ProvideDynamicSize("0,0,16,9", editLabel, Label.PaddingProperty);
        editLabel.BackgroundColor = Styles.Colors.ButtonNoBackground;
        editLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsVisibleEditButton"));
        editLabel.SetBinding(TouchEffect.CommandProperty, new Binding("EditCommand"));
        editLabel.SetValue(TouchEffect.IsHighlightOpacityProperty, true);
        editLabel.SetValue(AndroidSpecific.VisualElement.ElevationProperty, 6f);
        editLabel.Effects.Add(new TouchEffect());
        gridContainer.Children.Add(editLabel);

        boxViewBottomShadow = new ContentViewShadowTop
        {
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Fill,
            BackgroundColor = Styles.Colors.ButtonBackgroundWhite
        };
        Grid.SetRow(boxViewBottomShadow, 2);
        Grid.SetRowSpan(boxViewBottomShadow, 2);
        gridContainer.Children.Add(boxViewBottomShadow);

        attachButton = new ButtonDisabledStates();
        Grid.SetRow(attachButton, 2);
        attachButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsVisibleDelete", converter: InverseBooleanConverter.Instance));
        attachButton.Text = AppResources.AttachImage;
        attachButton.SetValue(AndroidSpecific.VisualElement.ElevationProperty, 6f);
        attachButton.SetBinding(Button.CommandProperty, new Binding("ConfirmAttachCommand"));
        attachButton.SetBinding(VisualElement.IsEnabledProperty, new Binding("EnabledAttachButton"));
        gridContainer.Children.Add(attachButton);

        deleteButton = new ButtonDisabledStates();
        Grid.SetRow(deleteButton, 2);
        deleteButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsVisibleDelete"));
        deleteButton.Text = AppResources.DeleteImage;
        deleteButton.BackgroundColor = Styles.Colors.ButtonBackgroundRed;
        deleteButton.SetValue(AndroidSpecific.VisualElement.ElevationProperty, 6f);
        deleteButton.SetBinding(Button.CommandProperty, new Binding("DeleteCommand"));
        deleteButton.SetBinding(VisualElement.IsEnabledProperty, new Binding("EnabledDeleteButton"));

        var commonStates = new VisualStateGroup { Name = "CommonStates" };
        var normalState = new VisualState { Name = "Normal" };
        normalState.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Styles.Colors.ButtonBackgroundRed });
        commonStates.States.Add(normalState);
        var pressedState = new VisualState { Name = "Pressed" };
        pressedState.Setters.Add(new Setter { Property = Button.TextColorProperty, Value = Styles.Colors.BackgroundColorGray });
        pressedState.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Styles.Colors.ButtonHighlightBackgroundRed });
        commonStates.States.Add(pressedState);
        var disabledState = new VisualState { Name = "Disabled" };
        disabledState.Setters.Add(new Setter { Property = VisualElement.OpacityProperty, Value = 0.38 });
        commonStates.States.Add(disabledState);
        var visualStateGroups = new VisualStateGroupList();
        visualStateGroups.Add(commonStates);
        deleteButton.SetValue(VisualStateManager.VisualStateGroupsProperty, visualStateGroups);
        gridContainer.Children.Add(deleteButton);

        Content = gridContainer;
    }

    private Style FindStyle(string key)
    {
        // Page resources win over application resources with the same key, and a key absent from
        // both throws from the application dictionary indexer.
        if (Resources.TryGetValue(key, out var value))
            return (Style)value;

        return (Style)Application.Current.Resources[key];
    }

    private static object ProvideDynamicSize(string value, object targetObject, object targetProperty)
    {
        var target = new DynamicSizeTarget(targetObject, targetProperty);
        // Callers cast the result to the property's type (GridLength, Thickness or double), so the
        // string must describe that type, such as "19.5, 0, 17.5, 0" for a Thickness.
        return ((IMarkupExtension)new DynamicSize { Value = value }).ProvideValue(target);
    }

    private sealed class DynamicSizeTarget : IServiceProvider, IProvideValueTarget
    {
        public DynamicSizeTarget(object targetObject, object targetProperty)
        {
            TargetObject = targetObject;
            TargetProperty = targetProperty;
        }

        public object TargetObject { get; }

        public object TargetProperty { get; }

        /// <summary>
        /// Only IProvideValueTarget is answered, and any other service request gets null.
        /// </summary>
        public object GetService(Type serviceType) => serviceType == typeof(IProvideValueTarget) ? this : null;
    }
}
