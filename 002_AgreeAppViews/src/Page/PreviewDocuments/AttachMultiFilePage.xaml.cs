/*
 * Builds the page's visual tree in code. Label styles go into page resources, then a main grid
 * holds the navigation bar, a mode-switch label, scrolling content (titles, a two-column file
 * list, error and comment labels) and footer attach and delete buttons. The two buttons share a
 * row and swap visibility on IsVisibleDelete. Sizes come from ProvideSize and ProvideSizeOnIdiom,
 * which run the DynamicSize and OnIdiom markup extensions by hand.
 */
using AgreeApp.Logics.Util;
using AgreeApp.Views.Markup.Control.ExtendedElements;
using AgreeApp.Views.Markup.Extension;
using System;

namespace AgreeApp.Views.Page.PreviewDocuments;

public partial class AttachMultiFilePage : Page.Bases.PageBase
{
    #region AttachMultiFilePage

    /// <summary>
    /// Each style is added to Resources before later styles read it through BasedOn and before
    /// labels look it up by key.
    /// </summary>
    private void InitializeComponent()
    {
        main = this;

        this.SetBinding(SwipeEnableProperty, new Microsoft.Maui.Controls.Binding("IsVisibleDelete", converter: Markup.Converter.InverseBooleanConverter.Instance));

        System.Reflection.PropertyInfo setterValueProperty = typeof(Microsoft.Maui.Controls.Setter).GetProperty(nameof(Microsoft.Maui.Controls.Setter.Value));

        Microsoft.Maui.Controls.Style baseLabelStyle = new(typeof(Microsoft.Maui.Controls.Label));
        baseLabelStyle.Setters.Add(new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.Label.TextColorProperty, Value = Styles.Colors.TextColorBlack });
        baseLabelStyle.Setters.Add(new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.View.HorizontalOptionsProperty, Value = Microsoft.Maui.Controls.LayoutOptions.Start });
        baseLabelStyle.Setters.Add(new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.View.VerticalOptionsProperty, Value = Microsoft.Maui.Controls.LayoutOptions.Start });
        baseLabelStyle.Setters.Add(new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.Label.HorizontalTextAlignmentProperty, Value = Microsoft.Maui.TextAlignment.Start });
        baseLabelStyle.Setters.Add(new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.Label.VerticalTextAlignmentProperty, Value = Microsoft.Maui.TextAlignment.Center });
        baseLabelStyle.Setters.Add(new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.VisualElement.InputTransparentProperty, Value = true });
        this.Resources.Add("baseLabelStyle", baseLabelStyle);

        Microsoft.Maui.Controls.Style lbTitleStyle = new(typeof(Microsoft.Maui.Controls.Label))
        {
            BasedOn = (Microsoft.Maui.Controls.Style)this.Resources["baseLabelStyle"]
        };
        lbTitleStyle.Setters.Add(new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.Label.FontFamilyProperty, Value = Styles.Fonts.JapanBold });
        Microsoft.Maui.Controls.Setter titleFontSize = new() { Property = Microsoft.Maui.Controls.Label.FontSizeProperty };
        titleFontSize.Value = ProvideSize("18", titleFontSize, setterValueProperty);
        lbTitleStyle.Setters.Add(titleFontSize);
        this.Resources.Add("lbTitleStyle", lbTitleStyle);

        Microsoft.Maui.Controls.Style lbInstructionsStyle = new(typeof(Microsoft.Maui.Controls.Label))
        {
            BasedOn = (Microsoft.Maui.Controls.Style)this.Resources["baseLabelStyle"]
        };
        Microsoft.Maui.Controls.Setter instructionsFontSize = new() { Property = Microsoft.Maui.Controls.Label.FontSizeProperty };
        instructionsFontSize.Value = ProvideSize("12", instructionsFontSize, setterValueProperty);
        lbInstructionsStyle.Setters.Add(instructionsFontSize);
        lbInstructionsStyle.Setters.Add(new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.Label.CharacterSpacingProperty, Value = -0.36 });
        lbInstructionsStyle.Setters.Add(new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.Label.LineHeightProperty, Value = 1.25 });
        this.Resources.Add("lbInstructionsStyle", lbInstructionsStyle);

        gridMain = new Microsoft.Maui.Controls.Grid
        {
            Style = (Microsoft.Maui.Controls.Style)Microsoft.Maui.Controls.Application.Current.Resources["gridBaseStyle"],
            BackgroundColor = Styles.Colors.BackgroundSignaturePage,
        };

        Microsoft.Maui.Controls.RowDefinition footerRow = new();
        footerRow.SetValue(Microsoft.Maui.Controls.RowDefinition.HeightProperty, ProvideSize("66", footerRow, Microsoft.Maui.Controls.RowDefinition.HeightProperty));
        Microsoft.Maui.Controls.RowDefinition safeAreaRow = new();
        safeAreaRow.SetBinding(Microsoft.Maui.Controls.RowDefinition.HeightProperty, new Microsoft.Maui.Controls.Binding("SafeAreaBottom", source: this));
        gridMain.RowDefinitions.Add(new Microsoft.Maui.Controls.RowDefinition() { Height = Microsoft.Maui.GridLength.Auto });
        gridMain.RowDefinitions.Add(new Microsoft.Maui.Controls.RowDefinition() { Height = Microsoft.Maui.GridLength.Star });
        gridMain.RowDefinitions.Add(footerRow);
        gridMain.RowDefinitions.Add(safeAreaRow);

        Markup.Control.GroupElements.NavigationBar navigationBar = new();
        Microsoft.Maui.Controls.Grid.SetRow(navigationBar, 0);
        navigationBar.SetValue(Markup.Control.GroupElements.NavigationBar.CenterToolBarTypeProperty, Markup.Control.GroupElements.ToolBarType.CenterToolBarType.LogoSubVersion);
        navigationBar.SetBinding(Markup.Control.GroupElements.NavigationBar.LeftCommandProperty, new Microsoft.Maui.Controls.Binding("GoBackCommand"));
        gridMain.Add(navigationBar);

        Microsoft.Maui.Controls.Label lblSwitchMode = new()
        {
            TextColor = Styles.Colors.TextColorBlue,
            VerticalOptions = Microsoft.Maui.Controls.LayoutOptions.EndAndExpand,
            HorizontalOptions = Microsoft.Maui.Controls.LayoutOptions.EndAndExpand,
            BackgroundColor = Styles.Colors.ButtonNoBackground,
        };
        Microsoft.Maui.Controls.Grid.SetRow(lblSwitchMode, 0);
        lblSwitchMode.SetBinding(Microsoft.Maui.Controls.Label.TextProperty, new Microsoft.Maui.Controls.Binding("EditTextButton"));
        lblSwitchMode.SetValue(Microsoft.Maui.Controls.Label.FontSizeProperty, ProvideSize("16", lblSwitchMode, Microsoft.Maui.Controls.Label.FontSizeProperty));
        lblSwitchMode.SetValue(Microsoft.Maui.Controls.Label.PaddingProperty, ProvideSizeOnIdiom("0,0,13,10", "0,0,20,10", lblSwitchMode, Microsoft.Maui.Controls.Label.PaddingProperty));
        lblSwitchMode.SetBinding(Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, new Microsoft.Maui.Controls.Binding("EnabledAttachButton"));
        lblSwitchMode.SetBinding(Markup.Effect.TouchEffect.CommandProperty, new Microsoft.Maui.Controls.Binding("SwitchModeCommand"));
        lblSwitchMode.SetValue(Markup.Effect.TouchEffect.IsHighlightOpacityProperty, true);
        lblSwitchMode.SetValue(Microsoft.Maui.Controls.PlatformConfiguration.AndroidSpecific.VisualElement.ElevationProperty, 6f);

        Microsoft.Maui.Controls.DataTrigger japaneseTrigger = new(typeof(Microsoft.Maui.Controls.Label))
        {
            Binding = new Microsoft.Maui.Controls.Binding(".", source: LanguageUtil.CurrentLanguage),
            Value = "ja",
        };
        Microsoft.Maui.Controls.Setter japaneseFontSize = new() { Property = Microsoft.Maui.Controls.Label.FontSizeProperty };
        japaneseFontSize.Value = ProvideSizeOnIdiom("14", "16", japaneseFontSize, setterValueProperty);
        japaneseTrigger.Setters.Add(japaneseFontSize);
        Microsoft.Maui.Controls.Setter japanesePadding = new() { Property = Microsoft.Maui.Controls.Label.PaddingProperty };
        japanesePadding.Value = ProvideSizeOnIdiom("0,0,10,10", "0,0,20,10", japanesePadding, setterValueProperty);
        japaneseTrigger.Setters.Add(japanesePadding);
        lblSwitchMode.Triggers.Add(japaneseTrigger);
        lblSwitchMode.Effects.Add(new Markup.Effect.TouchEffect());
        gridMain.Add(lblSwitchMode);

        Microsoft.Maui.Controls.ScrollView scrollContent = new()
        {
            BackgroundColor = Microsoft.Maui.Graphics.Colors.Transparent,
            HorizontalOptions = Microsoft.Maui.Controls.LayoutOptions.Fill,
            VerticalOptions = Microsoft.Maui.Controls.LayoutOptions.Fill,
            Orientation = Microsoft.Maui.ScrollOrientation.Vertical,
            VerticalScrollBarVisibility = Microsoft.Maui.ScrollBarVisibility.Default,
            HorizontalScrollBarVisibility = Microsoft.Maui.ScrollBarVisibility.Never,
        };
        Microsoft.Maui.Controls.Grid.SetRow(scrollContent, 1);
        scrollContent.SetValue(Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific.ScrollView.ShouldDelayContentTouchesProperty, false);

        Microsoft.Maui.Controls.Grid contentFrame = new()
        {
            Style = (Microsoft.Maui.Controls.Style)Microsoft.Maui.Controls.Application.Current.Resources["gridBaseStyle"],
        };

        Microsoft.Maui.Controls.RowDefinition topRow = new();
        topRow.SetValue(Microsoft.Maui.Controls.RowDefinition.HeightProperty, ProvideSize("14", topRow, Microsoft.Maui.Controls.RowDefinition.HeightProperty));
        Microsoft.Maui.Controls.RowDefinition spacerRow = new();
        spacerRow.SetValue(Microsoft.Maui.Controls.RowDefinition.HeightProperty, ProvideSizeOnIdiom("15", "10", spacerRow, Microsoft.Maui.Controls.RowDefinition.HeightProperty));
        Microsoft.Maui.Controls.RowDefinition bottomRow = new();
        bottomRow.SetValue(Microsoft.Maui.Controls.RowDefinition.HeightProperty, ProvideSize("30", bottomRow, Microsoft.Maui.Controls.RowDefinition.HeightProperty));
        contentFrame.RowDefinitions.Add(topRow);
        contentFrame.RowDefinitions.Add(new Microsoft.Maui.Controls.RowDefinition() { Height = Microsoft.Maui.GridLength.Auto });
        contentFrame.RowDefinitions.Add(new Microsoft.Maui.Controls.RowDefinition() { Height = Microsoft.Maui.GridLength.Auto });
        contentFrame.RowDefinitions.Add(new Microsoft.Maui.Controls.RowDefinition() { Height = Microsoft.Maui.GridLength.Auto });
        contentFrame.RowDefinitions.Add(new Microsoft.Maui.Controls.RowDefinition() { Height = Microsoft.Maui.GridLength.Auto });
        contentFrame.RowDefinitions.Add(new Microsoft.Maui.Controls.RowDefinition() { Height = Microsoft.Maui.GridLength.Auto });
        contentFrame.RowDefinitions.Add(spacerRow);
        contentFrame.RowDefinitions.Add(new Microsoft.Maui.Controls.RowDefinition() { Height = Microsoft.Maui.GridLength.Auto });
        contentFrame.RowDefinitions.Add(bottomRow);

        Microsoft.Maui.Controls.ColumnDefinition leftColumn = new();
        leftColumn.SetValue(Microsoft.Maui.Controls.ColumnDefinition.WidthProperty, ProvideSize("20", leftColumn, Microsoft.Maui.Controls.ColumnDefinition.WidthProperty));
        Microsoft.Maui.Controls.ColumnDefinition rightColumn = new();
        rightColumn.SetValue(Microsoft.Maui.Controls.ColumnDefinition.WidthProperty, ProvideSize("20", rightColumn, Microsoft.Maui.Controls.ColumnDefinition.WidthProperty));
        contentFrame.ColumnDefinitions.Add(leftColumn);
        contentFrame.ColumnDefinitions.Add(new Microsoft.Maui.Controls.ColumnDefinition() { Width = Microsoft.Maui.GridLength.Star });
        contentFrame.ColumnDefinitions.Add(rightColumn);

        Microsoft.Maui.Controls.Label lblTitle = new()
        {
            Style = (Microsoft.Maui.Controls.Style)this.Resources["lbTitleStyle"],
            Text = AppResources.TitleAttachMultiFile,
        };
        Microsoft.Maui.Controls.Grid.SetRow(lblTitle, 1);
        Microsoft.Maui.Controls.Grid.SetColumn(lblTitle, 1);
        lblTitle.SetBinding(Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, new Microsoft.Maui.Controls.Binding("BindingContext.IsVisibleDelete", converter: Markup.Converter.InverseBooleanConverter.Instance, source: this));
        contentFrame.Add(lblTitle);

        lblHeader = new Microsoft.Maui.Controls.Label
        {
            Style = (Microsoft.Maui.Controls.Style)this.Resources["lbInstructionsStyle"],
            Text = AppResources.DescAttachMultiFile,
        };
        Microsoft.Maui.Controls.Grid.SetRow(lblHeader, 2);
        Microsoft.Maui.Controls.Grid.SetColumn(lblHeader, 1);
        lblHeader.SetBinding(Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, new Microsoft.Maui.Controls.Binding("BindingContext.IsVisibleDelete", converter: Markup.Converter.InverseBooleanConverter.Instance, source: this));
        lblHeader.SetValue(Microsoft.Maui.Controls.View.MarginProperty, ProvideSizeOnIdiom("0,4,0,19", "0,4,0,23", lblHeader, Microsoft.Maui.Controls.View.MarginProperty));
        contentFrame.Add(lblHeader);

        lblDelete = new Microsoft.Maui.Controls.Label
        {
            Style = (Microsoft.Maui.Controls.Style)this.Resources["lbInstructionsStyle"],
            Text = AppResources.DeleteSelectedImages,
            CharacterSpacing = 0,
        };
        Microsoft.Maui.Controls.Grid.SetRow(lblDelete, 2);
        Microsoft.Maui.Controls.Grid.SetColumn(lblDelete, 1);
        lblDelete.SetValue(Microsoft.Maui.Controls.Label.FontSizeProperty, ProvideSize("14", lblDelete, Microsoft.Maui.Controls.Label.FontSizeProperty));
        lblDelete.SetBinding(Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, new Microsoft.Maui.Controls.Binding("BindingContext.IsVisibleDelete", source: this));
        lblDelete.SetValue(Microsoft.Maui.Controls.View.MarginProperty, ProvideSize("1,-5,0,19", lblDelete, Microsoft.Maui.Controls.View.MarginProperty));
        contentFrame.Add(lblDelete);

        attachedFileCollection = new Microsoft.Maui.Controls.CollectionView
        {
            HorizontalOptions = Microsoft.Maui.Controls.LayoutOptions.Fill,
            VerticalOptions = Microsoft.Maui.Controls.LayoutOptions.Fill,
            VerticalScrollBarVisibility = Microsoft.Maui.ScrollBarVisibility.Never,
            ItemSizingStrategy = Microsoft.Maui.Devices.DeviceInfo.Platform == Microsoft.Maui.Devices.DevicePlatform.iOS
                ? Microsoft.Maui.Controls.ItemSizingStrategy.MeasureFirstItem
                : Microsoft.Maui.Controls.ItemSizingStrategy.MeasureAllItems,
            ItemsLayout = new Microsoft.Maui.Controls.GridItemsLayout(Microsoft.Maui.Controls.ItemsLayoutOrientation.Vertical) { Span = 2 },
            ItemTemplate = new Microsoft.Maui.Controls.DataTemplate(new AttachMultiFileItemTemplate(this).LoadDataTemplate),
        };
        Microsoft.Maui.Controls.Grid.SetRow(attachedFileCollection, 3);
        Microsoft.Maui.Controls.Grid.SetColumn(attachedFileCollection, 1);
        attachedFileCollection.SetValue(Microsoft.Maui.Controls.View.MarginProperty, ProvideSize("-10,0", attachedFileCollection, Microsoft.Maui.Controls.View.MarginProperty));
        attachedFileCollection.SetBinding(Microsoft.Maui.Controls.ItemsView.ItemsSourceProperty, new Microsoft.Maui.Controls.Binding("AttachFiles"));
        contentFrame.Add(attachedFileCollection);

        Microsoft.Maui.Controls.Label lblErrorExtensionFile = new()
        {
            Style = (Microsoft.Maui.Controls.Style)this.Resources["lbInstructionsStyle"],
            Text = AppResources.MessageErrorValidateFileExtension,
            HorizontalOptions = Microsoft.Maui.Controls.LayoutOptions.Start,
            HorizontalTextAlignment = Microsoft.Maui.TextAlignment.Start,
            VerticalOptions = Microsoft.Maui.Controls.LayoutOptions.End,
            VerticalTextAlignment = Microsoft.Maui.TextAlignment.End,
            TextColor = Styles.Colors.TextColorRed,
        };
        Microsoft.Maui.Controls.Grid.SetRow(lblErrorExtensionFile, 4);
        Microsoft.Maui.Controls.Grid.SetColumn(lblErrorExtensionFile, 1);
        lblErrorExtensionFile.SetValue(Microsoft.Maui.Controls.View.MarginProperty, ProvideSize("0,15,0,18", lblErrorExtensionFile, Microsoft.Maui.Controls.View.MarginProperty));
        lblErrorExtensionFile.SetBinding(Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, new Microsoft.Maui.Controls.Binding("IsVisibleErrorExtensionFile"));
        lblErrorExtensionFile.CharacterSpacing = 0;
        lblErrorExtensionFile.LineHeight = 1.1;

        Microsoft.Maui.Controls.DataTrigger totalLimitTrigger = new(typeof(Microsoft.Maui.Controls.Label))
        {
            Binding = new Microsoft.Maui.Controls.Binding("IsVisibleErrorTotalLimitSizeFile"),
            Value = "True",
        };
        Microsoft.Maui.Controls.Setter totalLimitMargin = new() { Property = Microsoft.Maui.Controls.View.MarginProperty };
        totalLimitMargin.Value = ProvideSize("0,15,0,0", totalLimitMargin, setterValueProperty);
        totalLimitTrigger.Setters.Add(totalLimitMargin);
        lblErrorExtensionFile.Triggers.Add(totalLimitTrigger);
        contentFrame.Add(lblErrorExtensionFile);

        Microsoft.Maui.Controls.Label lblErrorTotalLimitSizeFile = new()
        {
            Style = (Microsoft.Maui.Controls.Style)this.Resources["lbInstructionsStyle"],
            Text = AppResources.MessageErrorValidateFileSizeLarge,
            HorizontalOptions = Microsoft.Maui.Controls.LayoutOptions.Start,
            HorizontalTextAlignment = Microsoft.Maui.TextAlignment.Start,
            VerticalOptions = Microsoft.Maui.Controls.LayoutOptions.End,
            VerticalTextAlignment = Microsoft.Maui.TextAlignment.End,
            TextColor = Styles.Colors.TextColorRed,
        };
        Microsoft.Maui.Controls.Grid.SetRow(lblErrorTotalLimitSizeFile, 5);
        Microsoft.Maui.Controls.Grid.SetColumn(lblErrorTotalLimitSizeFile, 1);
        lblErrorTotalLimitSizeFile.SetValue(Microsoft.Maui.Controls.View.MarginProperty, ProvideSize("0,15,0,18", lblErrorTotalLimitSizeFile, Microsoft.Maui.Controls.View.MarginProperty));
        lblErrorTotalLimitSizeFile.SetBinding(Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, new Microsoft.Maui.Controls.Binding("IsVisibleErrorTotalLimitSizeFile"));
        lblErrorTotalLimitSizeFile.CharacterSpacing = 0;
        lblErrorTotalLimitSizeFile.LineHeight = 1.1;

        Microsoft.Maui.Controls.DataTrigger extensionTrigger = new(typeof(Microsoft.Maui.Controls.Label))
        {
            Binding = new Microsoft.Maui.Controls.Binding("IsVisibleErrorExtensionFile"),
            Value = "True",
        };
        Microsoft.Maui.Controls.Setter extensionMargin = new() { Property = Microsoft.Maui.Controls.View.MarginProperty };
        extensionMargin.Value = ProvideSize("0,6,0,18", extensionMargin, setterValueProperty);
        extensionTrigger.Setters.Add(extensionMargin);
        lblErrorTotalLimitSizeFile.Triggers.Add(extensionTrigger);
        contentFrame.Add(lblErrorTotalLimitSizeFile);

        Microsoft.Maui.Controls.BoxView boxImage = new()
        {
            Color = Microsoft.Maui.Graphics.Colors.White,
            VerticalOptions = Microsoft.Maui.Controls.LayoutOptions.FillAndExpand,
            HorizontalOptions = Microsoft.Maui.Controls.LayoutOptions.FillAndExpand,
            CornerRadius = new Microsoft.Maui.CornerRadius(5)
        };
        Microsoft.Maui.Controls.Grid.SetRow(boxImage, 7);
        Microsoft.Maui.Controls.Grid.SetColumn(boxImage, 1);
        boxImage.SetBinding(Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, new Microsoft.Maui.Controls.Binding("IsVisibleComment"));
        contentFrame.Add(boxImage);

        Microsoft.Maui.Controls.Label lblComment = new()
        {
            VerticalOptions = Microsoft.Maui.Controls.LayoutOptions.Center,
            HorizontalOptions = Microsoft.Maui.Controls.LayoutOptions.Start,
            VerticalTextAlignment = Microsoft.Maui.TextAlignment.Center,
            LineHeight = 1.05,
            CharacterSpacing = 0,
            Style = (Microsoft.Maui.Controls.Style)this.Resources["lbInstructionsStyle"],
        };
        Microsoft.Maui.Controls.Grid.SetRow(lblComment, 7);
        Microsoft.Maui.Controls.Grid.SetColumn(lblComment, 1);
        lblComment.SetBinding(Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, new Microsoft.Maui.Controls.Binding("IsVisibleComment"));
        lblComment.SetBinding(Microsoft.Maui.Controls.Label.TextProperty, new Microsoft.Maui.Controls.Binding("Comment"));
        lblComment.SetValue(Microsoft.Maui.Controls.View.MarginProperty, ProvideSize("10,10,0,12", lblComment, Microsoft.Maui.Controls.View.MarginProperty));
        lblComment.SetValue(Microsoft.Maui.Controls.Label.PaddingProperty, ProvideSize("0,1,0,0", lblComment, Microsoft.Maui.Controls.Label.PaddingProperty));
        contentFrame.Add(lblComment);

        scrollContent.Content = contentFrame;
        gridMain.Add(scrollContent);

        boxViewBottomShadow = new ContentViewShadowTop
        {
            HorizontalOptions = Microsoft.Maui.Controls.LayoutOptions.Fill,
            VerticalOptions = Microsoft.Maui.Controls.LayoutOptions.Fill,
            BackgroundColor = Styles.Colors.ButtonBackgroundWhite,
        };
        Microsoft.Maui.Controls.Grid.SetRow(boxViewBottomShadow, 2);
        Microsoft.Maui.Controls.Grid.SetRowSpan(boxViewBottomShadow, 2);
        gridMain.Add(boxViewBottomShadow);

        attachFileUpload = new ButtonDisabledStates
        {
            Text = AppResources.TextButtonAttachMultiFile,
        };
        Microsoft.Maui.Controls.Grid.SetRow(attachFileUpload, 2);
        attachFileUpload.SetBinding(Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, new Microsoft.Maui.Controls.Binding("IsVisibleDelete", converter: Markup.Converter.InverseBooleanConverter.Instance));
        attachFileUpload.SetValue(Microsoft.Maui.Controls.PlatformConfiguration.AndroidSpecific.VisualElement.ElevationProperty, 6f);
        attachFileUpload.SetBinding(Microsoft.Maui.Controls.Button.CommandProperty, new Microsoft.Maui.Controls.Binding("ConfirmAttachMultiFileCommand"));
        attachFileUpload.SetBinding(Microsoft.Maui.Controls.VisualElement.IsEnabledProperty, new Microsoft.Maui.Controls.Binding("EnabledAttachButton"));
        gridMain.Add(attachFileUpload);

        deleteFileUpload = new ButtonDisabledStates
        {
            Text = AppResources.TextButtonDeleteFile,
            BackgroundColor = Styles.Colors.ButtonBackgroundRed,
        };
        Microsoft.Maui.Controls.Grid.SetRow(deleteFileUpload, 2);
        deleteFileUpload.SetBinding(Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, new Microsoft.Maui.Controls.Binding("IsVisibleDelete"));
        deleteFileUpload.SetValue(Microsoft.Maui.Controls.PlatformConfiguration.AndroidSpecific.VisualElement.ElevationProperty, 6f);
        deleteFileUpload.SetBinding(Microsoft.Maui.Controls.Button.CommandProperty, new Microsoft.Maui.Controls.Binding("DeleteCommand"));
        deleteFileUpload.SetBinding(Microsoft.Maui.Controls.VisualElement.IsEnabledProperty, new Microsoft.Maui.Controls.Binding("EnabledDeleteButton"));
        deleteFileUpload.SetValue(Microsoft.Maui.Controls.VisualStateManager.VisualStateGroupsProperty, new Microsoft.Maui.Controls.VisualStateGroupList
        {
            new Microsoft.Maui.Controls.VisualStateGroup
            {
                Name = "CommonStates",
                States =
                {
                    new Microsoft.Maui.Controls.VisualState
                    {
                        Name = "Normal",
                        Setters =
                        {
                            new Microsoft.Maui.Controls.Setter
                            {
                                Property = Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty,
                                Value = Styles.Colors.ButtonBackgroundRed
                            }
                        }
                    },
                    new Microsoft.Maui.Controls.VisualState
                    {
                        Name = "Pressed",
                        Setters =
                        {
                            new Microsoft.Maui.Controls.Setter
                            {
                                Property = Microsoft.Maui.Controls.Button.TextColorProperty,
                                Value = Styles.Colors.BackgroundColorGray
                            },
                            new Microsoft.Maui.Controls.Setter
                            {
                                Property = Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty,
                                Value = Styles.Colors.ButtonHighlightBackgroundRed
                            }
                        }
                    },
                    new Microsoft.Maui.Controls.VisualState
                    {
                        Name = "Disabled",
                        Setters =
                        {
                            new Microsoft.Maui.Controls.Setter
                            {
                                Property = Microsoft.Maui.Controls.VisualElement.OpacityProperty,
                                Value = 0.38,
                            }
                        }
                    },
                },
            }
        });
        gridMain.Add(deleteFileUpload);

        this.Content = gridMain;
    }

    private static object ProvideSize(string value, object targetObject, object targetProperty)
    {
        return ((Microsoft.Maui.Controls.Xaml.IMarkupExtension)new DynamicSize { Value = value }).ProvideValue(CreateServiceProvider(targetObject, targetProperty));
    }

    private static object ProvideSizeOnIdiom(string phone, string tablet, object targetObject, object targetProperty)
    {
        Microsoft.Maui.Controls.Xaml.OnIdiomExtension onIdiom = new();
        // Each idiom value is first resolved through DynamicSize, targeting the extension's own
        // Phone or Tablet property, so OnIdiom picks between converted values.
        onIdiom.Phone = ProvideSize(phone, onIdiom, typeof(Microsoft.Maui.Controls.Xaml.OnIdiomExtension).GetProperty(nameof(Microsoft.Maui.Controls.Xaml.OnIdiomExtension.Phone)));
        onIdiom.Tablet = ProvideSize(tablet, onIdiom, typeof(Microsoft.Maui.Controls.Xaml.OnIdiomExtension).GetProperty(nameof(Microsoft.Maui.Controls.Xaml.OnIdiomExtension.Tablet)));
        return ((Microsoft.Maui.Controls.Xaml.IMarkupExtension)onIdiom).ProvideValue(CreateServiceProvider(targetObject, targetProperty));
    }

    private static IServiceProvider CreateServiceProvider(object targetObject, object targetProperty)
    {
        Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider = new();
        // The extensions learn the target object and property only from this service entry.
        serviceProvider.Add(typeof(Microsoft.Maui.Controls.Xaml.IProvideValueTarget), new Microsoft.Maui.Controls.Xaml.Internals.ValueTargetProvider(targetObject, targetProperty));
        return serviceProvider;
    }

    #endregion
}
