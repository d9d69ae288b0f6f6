/*
 * Builds the template input page in code: a navigation bar row, a refreshable scrolling content
 * row and a bottom button row. Controls bind by name to the binding context, such as the envelope
 * name, the folder list and the commands. Sizes are written as strings and passed through
 * ProvideDynamicSize, which runs a DynamicSize extension against the target object and property.
 * InitializeComponent creates every element field, so the constructor can only touch them after it
 * has run.
 */
using AgreeApp.Views.Markup.Behavior;
using AgreeApp.Views.Markup.Behavior.Validators;
using AgreeApp.Views.Markup.Control.ExtendedElements;
using AgreeApp.Views.Markup.Control.GroupElements;
using AgreeApp.Views.Markup.Converter;
using AgreeApp.Views.Markup.Effect;
using AgreeApp.Views.Markup.Extension;
using AgreeApp.Views.Page.Bases;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using System;
using System.Reflection;
using AndroidSpecific = Microsoft.Maui.Controls.PlatformConfiguration.AndroidSpecific;
using iOSSpecific = Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;


namespace AgreeApp.Views.Page.Request;

/// <summary>
/// テンプレート入力画面
/// </summary>
public partial class TemplateInputInformationPage : PageBase
{
    #region Elements

    private TemplateInputInformationPage self;
    private Grid mainLayout;
    private Grid gridContent;
    /// <summary>
    /// row0 to row10 hold gridContent's fixed-size rows; rowBottomButton is mainLayout's third row.
    /// </summary>
    private RowDefinition rowBottomButton, row0, row2, row3, row4, row6, row8, row10;
    private Label lbStateListMessage, lbEnvelopeName, lbInputFolderTitle, lbAddFolder;
    private RefreshView refreshView;
    private ScrollView scrollView;
    private StackLayout stackFolders;
    private BoxView boxTapButtonAddFolder;
    private NavigationBar navBar;
    private ButtonDisabledStates bottomButton;

    /// <summary>
    /// フォルダ行テンプレートの親要素
    /// </summary>
    private sealed partial class AdditionalFoldersTemplateLoader
    {
        /// <summary>
        /// Holds the template and this page, in that order.
        /// </summary>
        internal object[] parentValues;
        internal TemplateInputInformationPage root;
    }

    #endregion

    #region Constructors
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public TemplateInputInformationPage()
    {
        // 初期化
        InitializeComponent();
        // rowBottomButton starts at zero height in InitializeComponent; this line gives it its
        // sized height, so the row must already exist.
        rowBottomButton.Height = DynamicSize.CalculateSize(66);
    }

    #endregion

    #region Layout

    /// <summary>
    /// 画面レイアウトの構築
    /// </summary>
    private void InitializeComponent()
    {
        PropertyInfo setterValueProperty = typeof(Setter).GetProperty(nameof(Setter.Value));

        self = this;

        Behaviors.Add(new DismissKeyboardBehavior());

        // リソース
        var baseGridStyle = new Style(typeof(Grid));
        baseGridStyle.Setters.Add(new Setter { Property = Grid.RowSpacingProperty, Value = 0d });
        baseGridStyle.Setters.Add(new Setter { Property = Grid.ColumnSpacingProperty, Value = 0d });
        baseGridStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand });
        baseGridStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.FillAndExpand });
        Resources.Add("baseGridStyle", baseGridStyle);

        var baseBoxStyle = new Style(typeof(BoxView));
        baseBoxStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand });
        baseBoxStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.FillAndExpand });
        baseBoxStyle.Setters.Add(new Setter { Property = BoxView.ColorProperty, Value = Styles.Colors.GridBackgroundWhite });
        baseBoxStyle.Setters.Add(new Setter { Property = VisualElement.InputTransparentProperty, Value = true });
        baseBoxStyle.Setters.Add(new Setter { Property = BoxView.CornerRadiusProperty, Value = new CornerRadius(5d) });
        Resources.Add("baseBoxStyle", baseBoxStyle);

        var baseLabelStyle = new Style(typeof(Label));
        baseLabelStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Start });
        baseLabelStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Start });
        baseLabelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Styles.Colors.TextColorBlack });
        baseLabelStyle.Setters.Add(new Setter { Property = VisualElement.InputTransparentProperty, Value = true });
        Resources.Add("baseLabelStyle", baseLabelStyle);

        var labelTitleStyle = new Style(typeof(Label)) { BasedOn = baseLabelStyle };
        var titleFontSizeSetter = new Setter { Property = Label.FontSizeProperty };
        titleFontSizeSetter.Value = ProvideDynamicSize("18", titleFontSizeSetter, setterValueProperty);
        labelTitleStyle.Setters.Add(titleFontSizeSetter);
        labelTitleStyle.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = Styles.Fonts.JapanBold });
        var titleMarginSetter = new Setter { Property = View.MarginProperty };
        titleMarginSetter.Value = ProvideDynamicSize("1,0,0,0", titleMarginSetter, setterValueProperty);
        labelTitleStyle.Setters.Add(titleMarginSetter);
        Resources.Add("labelTitleStyle", labelTitleStyle);

        var labelDescriptionStyle = new Style(typeof(Label)) { BasedOn = baseLabelStyle };
        var descriptionFontSizeSetter = new Setter { Property = Label.FontSizeProperty };
        descriptionFontSizeSetter.Value = ProvideDynamicSize("12", descriptionFontSizeSetter, setterValueProperty);
        labelDescriptionStyle.Setters.Add(descriptionFontSizeSetter);
        Resources.Add("labelDescriptionStyle", labelDescriptionStyle);

        var basePickerStyle = new Style(typeof(Picker));
        basePickerStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Fill });
        basePickerStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Fill });
        basePickerStyle.Setters.Add(new Setter { Property = Picker.HorizontalTextAlignmentProperty, Value = TextAlignment.Start });
        basePickerStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Microsoft.Maui.Graphics.Colors.Transparent });
        var pickerFontSizeSetter = new Setter { Property = Picker.FontSizeProperty };
        pickerFontSizeSetter.Value = ProvideDynamicSize("14", pickerFontSizeSetter, setterValueProperty);
        basePickerStyle.Setters.Add(pickerFontSizeSetter);
        basePickerStyle.Setters.Add(new Setter { Property = Picker.TitleProperty, Value = AppResources.InputInformation_PleaseSelectPlaceholder });
        basePickerStyle.Setters.Add(new Setter { Property = TouchEffect.HighlightColorProperty, Value = Styles.Colors.SettingButtonHighlightColor });
        basePickerStyle.Setters.Add(new Setter { Property = iOSSpecific.Picker.UpdateModeProperty, Value = iOSSpecific.UpdateMode.WhenFinished });
        Resources.Add("basePickerStyle", basePickerStyle);

        var highlightButtonStyle = new Style(typeof(HighlightButton));
        highlightButtonStyle.Setters.Add(new Setter { Property = Button.CornerRadiusProperty, Value = 0 });
        highlightButtonStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Styles.Colors.ButtonBackgroundWhite });
        highlightButtonStyle.Setters.Add(new Setter { Property = HighlightButton.HighlightColorProperty, Value = Styles.Colors.SettingButtonHighlightColor });
        Resources.Add("HighlightButton", highlightButtonStyle);

        var additionalFoldersTemplate = new DataTemplate();
        var templateLoader = new AdditionalFoldersTemplateLoader();
        templateLoader.parentValues = new object[] { additionalFoldersTemplate, this };
        templateLoader.root = this;
        additionalFoldersTemplate.LoadTemplate = templateLoader.LoadDataTemplate;
        Resources.Add("additionalFoldersTemplate", additionalFoldersTemplate);

        // 画面全体
        mainLayout = new Grid
        {
            Style = baseGridStyle,
            BackgroundColor = Styles.Colors.BackgroundColorGray,
        };
        mainLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        mainLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
        rowBottomButton = new RowDefinition { Height = new GridLength(0d) };
        mainLayout.RowDefinitions.Add(rowBottomButton);

        // 状態メッセージ
        lbStateListMessage = new Label
        {
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
            HorizontalTextAlignment = TextAlignment.Center,
            VerticalTextAlignment = TextAlignment.Center,
            InputTransparent = true,
            TextColor = Styles.Colors.TextColorBlack,
        };
        Grid.SetRow(lbStateListMessage, 1);
        lbStateListMessage.SetValue(View.MarginProperty, ProvideDynamicSize("20,0", lbStateListMessage, View.MarginProperty));
        lbStateListMessage.SetValue(Label.FontSizeProperty, ProvideDynamicSize("12", lbStateListMessage, Label.FontSizeProperty));
        lbStateListMessage.SetBinding(VisualElement.IsVisibleProperty, new Binding("VisibleStateListMessage"));
        lbStateListMessage.SetBinding(Label.TextProperty, new Binding("StateListMessage"));
        mainLayout.Children.Add(lbStateListMessage);

        // 入力領域
        refreshView = new RefreshView
        {
            IsEnabled = true,
            RefreshColor = Styles.Colors.ButtonBackgroundColorBlack,
        };
        Grid.SetRow(refreshView, 1);
        refreshView.SetBinding(RefreshView.IsRefreshingProperty, new Binding("IsRefreshing"));
        refreshView.SetBinding(RefreshView.CommandProperty, new Binding("RefreshCommand"));

        scrollView = new ScrollView
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.Fill,
            Orientation = ScrollOrientation.Vertical,
            VerticalScrollBarVisibility = ScrollBarVisibility.Never,
        };
        Grid.SetRow(scrollView, 1);
        scrollView.SetValue(iOSSpecific.ScrollView.ShouldDelayContentTouchesProperty, true);

        gridContent = new Grid
        {
            Style = baseGridStyle,
            BackgroundColor = Styles.Colors.BackgroundColorGray,
        };
        gridContent.SetBinding(VisualElement.IsVisibleProperty, new Binding("VisibleStateListMessage", converter: InverseBooleanConverter.Instance));

        row0 = CreateSizedRow("17");
        gridContent.RowDefinitions.Add(row0);
        gridContent.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        row2 = CreateSizedRow("7");
        gridContent.RowDefinitions.Add(row2);
        row3 = CreateSizedRow("46");
        gridContent.RowDefinitions.Add(row3);
        row4 = CreateSizedRow("17");
        gridContent.RowDefinitions.Add(row4);
        gridContent.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        row6 = CreateSizedRow("8");
        gridContent.RowDefinitions.Add(row6);
        gridContent.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        row8 = CreateSizedRow("10");
        gridContent.RowDefinitions.Add(row8);
        gridContent.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        row10 = CreateSizedRow("40");
        gridContent.RowDefinitions.Add(row10);

        gridContent.ColumnDefinitions.Add(CreateSizedColumn("21"));
        gridContent.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
        gridContent.ColumnDefinitions.Add(CreateSizedColumn("35"));
        gridContent.ColumnDefinitions.Add(CreateSizedColumn("19"));

        // 封筒名
        lbEnvelopeName = new Label { Style = labelDescriptionStyle };
        Grid.SetRow(lbEnvelopeName, 1);
        Grid.SetColumn(lbEnvelopeName, 1);
        var envelopeNameSpan = new Span
        {
            Text = AppResources.InputInformation_EnvelopeName,
            TextColor = Styles.Colors.TextColorBlack,
        };
        var envelopeNameRequiredSpan = new Span { TextColor = Styles.Colors.DeleteButtonColor };
        envelopeNameRequiredSpan.SetBinding(Span.TextProperty, new Binding("IsEnvelopeNameRequired", converter: RequestTemplateIsRequiredItemToStringConverter.Instance));
        var envelopeNameText = new FormattedString();
        envelopeNameText.Spans.Add(envelopeNameSpan);
        envelopeNameText.Spans.Add(envelopeNameRequiredSpan);
        lbEnvelopeName.FormattedText = envelopeNameText;
        gridContent.Children.Add(lbEnvelopeName);

        var envelopeNameBackground = new BoxView
        {
            Color = Styles.Colors.ButtonBackgroundWhite,
            VerticalOptions = LayoutOptions.Fill,
            HorizontalOptions = LayoutOptions.Fill,
            CornerRadius = new CornerRadius(5d),
            InputTransparent = true,
        };
        Grid.SetRow(envelopeNameBackground, 3);
        Grid.SetColumn(envelopeNameBackground, 1);
        Grid.SetColumnSpan(envelopeNameBackground, 2);
        gridContent.Children.Add(envelopeNameBackground);

        var envelopeNameEntry = new BorderEntry
        {
            VerticalOptions = LayoutOptions.Fill,
            HorizontalOptions = LayoutOptions.Fill,
            HorizontalTextAlignment = TextAlignment.Start,
            VerticalTextAlignment = TextAlignment.Center,
            BackgroundColor = Microsoft.Maui.Graphics.Colors.Transparent,
            MaxLength = 255,
            ReturnType = ReturnType.Done,
            TextColor = Styles.Colors.TextColorDark,
        };
        Grid.SetRow(envelopeNameEntry, 3);
        Grid.SetColumn(envelopeNameEntry, 1);
        Grid.SetColumnSpan(envelopeNameEntry, 2);
        envelopeNameEntry.SetValue(Entry.FontSizeProperty, ProvideDynamicSize("14", envelopeNameEntry, Entry.FontSizeProperty));
        envelopeNameEntry.SetValue(BorderEntry.CornerRadiusProperty, 5);
        envelopeNameEntry.SetValue(BorderEntry.IsBorderLessProperty, true);
        envelopeNameEntry.SetValue(BorderEntry.LeftPaddingProperty, ProvideDynamicSize("12", envelopeNameEntry, BorderEntry.LeftPaddingProperty));
        envelopeNameEntry.SetValue(BorderEntry.RightPaddingProperty, ProvideDynamicSize("12", envelopeNameEntry, BorderEntry.RightPaddingProperty));
        envelopeNameEntry.SetBinding(Entry.ReturnCommandProperty, new Binding("NextCommand"));
        envelopeNameEntry.SetBinding(Entry.TextProperty, new Binding("EnvelopeName"));

        var envelopeNameValidation = new TextValidationBehavior();
        envelopeNameValidation.SetValue(ValidationBehavior.FlagsProperty, ValidationFlags.ValidateOnValueChanging);
        envelopeNameValidation.SetValue(TextValidationBehavior.DecorationFlagsProperty, TextDecorationFlags.Trim);
        envelopeNameValidation.SetValue(TextValidationBehavior.MinimumLengthProperty, 1);
        envelopeNameEntry.Behaviors.Add(envelopeNameValidation);

        var validState = new VisualState { Name = "Valid" };
        validState.Setters.Add(new Setter { Property = BorderEntry.IsBorderLessProperty, Value = true });
        var invalidState = new VisualState { Name = "Invalid" };
        invalidState.Setters.Add(new Setter { Property = BorderEntry.IsBorderLessProperty, Value = false });
        invalidState.Setters.Add(new Setter { Property = BorderEntry.BorderWidthProperty, Value = 1d });
        invalidState.Setters.Add(new Setter { Property = BorderEntry.BorderColorProperty, Value = Styles.Colors.ItemFreeTextBorderColor });
        var commonStates = new VisualStateGroup { Name = "CommonStates" };
        commonStates.States.Add(validState);
        commonStates.States.Add(invalidState);
        VisualStateManager.GetVisualStateGroups(envelopeNameEntry).Add(commonStates);
        gridContent.Children.Add(envelopeNameEntry);

        // フォルダ
        lbInputFolderTitle = new Label
        {
            Text = AppResources.InputInformation_Folder,
            Style = labelDescriptionStyle,
        };
        Grid.SetRow(lbInputFolderTitle, 5);
        Grid.SetColumn(lbInputFolderTitle, 1);
        gridContent.Children.Add(lbInputFolderTitle);

        stackFolders = new StackLayout
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.StartAndExpand,
            Orientation = StackOrientation.Vertical,
            Spacing = 0d,
            BackgroundColor = Microsoft.Maui.Graphics.Colors.Transparent,
        };
        Grid.SetRow(stackFolders, 7);
        Grid.SetColumn(stackFolders, 1);
        Grid.SetColumnSpan(stackFolders, 2);
        stackFolders.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("ListAdditionalFolders"));
        BindableLayout.SetItemTemplate(stackFolders, additionalFoldersTemplate);
        gridContent.Children.Add(stackFolders);

        // フォルダ追加
        boxTapButtonAddFolder = new BoxView
        {
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Fill,
            CornerRadius = new CornerRadius(0d),
            Color = Microsoft.Maui.Graphics.Colors.Transparent,
        };
        Grid.SetRow(boxTapButtonAddFolder, 10);
        Grid.SetColumn(boxTapButtonAddFolder, 0);
        Grid.SetColumnSpan(boxTapButtonAddFolder, 4);
        boxTapButtonAddFolder.SetBinding(TouchEffect.CommandProperty, new Binding("AddFolderCommand"));
        boxTapButtonAddFolder.SetValue(TouchEffect.IsHighlightOpacityProperty, true);
        boxTapButtonAddFolder.Effects.Add(new TouchEffect());

        lbAddFolder = new Label
        {
            VerticalOptions = LayoutOptions.Start,
            HorizontalOptions = LayoutOptions.Center,
            VerticalTextAlignment = TextAlignment.Start,
            HorizontalTextAlignment = TextAlignment.Center,
            TextColor = Styles.Colors.TextColorBlue,
            Text = AppResources.InputInformation_AddFolder,
        };
        Grid.SetRow(lbAddFolder, 10);
        Grid.SetColumn(lbAddFolder, 0);
        Grid.SetColumnSpan(lbAddFolder, 4);
        lbAddFolder.SetValue(Label.FontSizeProperty, ProvideDynamicSize("16", lbAddFolder, Label.FontSizeProperty));
        lbAddFolder.SetBinding(VisualElement.OpacityProperty, new Binding("Opacity", source: boxTapButtonAddFolder));
        gridContent.Children.Add(lbAddFolder);
        gridContent.Children.Add(boxTapButtonAddFolder);

        scrollView.Content = gridContent;
        refreshView.Content = scrollView;
        mainLayout.Children.Add(refreshView);

        // ナビゲーションバー
        navBar = new NavigationBar
        {
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Fill,
        };
        Grid.SetRow(navBar, 0);
        navBar.SetBinding(NavigationBar.LeftCommandProperty, new Binding("GoBackCommand"));
        navBar.SetValue(NavigationBar.CenterToolBarTypeProperty, Markup.Control.GroupElements.ToolBarType.CenterToolBarType.Title);
        navBar.SetValue(NavigationBar.TextProperty, AppResources.InputInformationTitle);
        mainLayout.Children.Add(navBar);

        // 下部ボタン
        var bottomShadow = new ContentViewShadowTop
        {
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Fill,
            BackgroundColor = Styles.Colors.ButtonBackgroundWhite,
        };
        Grid.SetRow(bottomShadow, 2);
        bottomShadow.SetBinding(VisualElement.IsVisibleProperty, new Binding("VisibleBottomButton"));
        mainLayout.Children.Add(bottomShadow);

        bottomButton = new ButtonDisabledStates();
        Grid.SetRow(bottomButton, 2);
        bottomButton.SetValue(Button.TextProperty, AppResources.Next);
        bottomButton.SetValue(AndroidSpecific.VisualElement.ElevationProperty, 6f);
        bottomButton.SetBinding(Button.CommandProperty, new Binding("NextCommand"));
        bottomButton.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsEnabledButtonNext"));
        var editTrigger = new DataTrigger(typeof(Button))
        {
            Binding = new Binding("IsEdit"),
            Value = "true",
        };
        editTrigger.Setters.Add(new Setter { Property = Button.TextProperty, Value = AppResources.Done });
        bottomButton.Triggers.Add(editTrigger);
        mainLayout.Children.Add(bottomButton);

        Content = mainLayout;
    }

    /// <summary>
    /// 画面サイズに応じた高さの行を生成
    /// </summary>
    private static RowDefinition CreateSizedRow(string size)
    {
        var row = new RowDefinition();
        // The row itself is passed as the target, so the extension sees which object and property
        // it is sizing.
        row.SetValue(RowDefinition.HeightProperty, ProvideDynamicSize(size, row, RowDefinition.HeightProperty));
        return row;
    }

    /// <summary>
    /// 画面サイズに応じた幅の列を生成
    /// </summary>
    private static ColumnDefinition CreateSizedColumn(string size)
    {
        var column = new ColumnDefinition();
        column.SetValue(ColumnDefinition.WidthProperty, ProvideDynamicSize(size, column, ColumnDefinition.WidthProperty));
        return column;
    }

    /// <summary>
    /// 画面サイズに応じた値を取得
    /// </summary>
    private static object ProvideDynamicSize(string value, object targetObject, object targetProperty)
    {
        // value is the same string markup would give, such as "12" or "20,0".
        IMarkupExtension dynamicSize = new DynamicSize { Value = value };
        return dynamicSize.ProvideValue(new ValueTargetProvider(targetObject, targetProperty));
    }

    /// <summary>
    /// 値の設定先を提供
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
            // Only IProvideValueTarget is served; any other request gets null.
            return serviceType == typeof(IProvideValueTarget) ? this : null;
        }
    }

    #endregion
}
