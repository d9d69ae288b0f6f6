/*
 * Builds the approver-setting page in code. It registers shared styles, then lays out a three-row
 * root grid: navigation bar, content, and a bottom row whose height is bound to SafeAreaBottom.
 * The search entry, department picker and user list bind to view-model properties.
 * Screen-dependent sizes come from the DynamicSize markup extension via ProvideDynamicSize, which
 * gets the target and its parent chain.
 */
namespace AgreeApp.Views.Page.Request;

using System.Reflection;
using AgreeApp.Views.Converters;
using AgreeApp.Views.Markup.Behavior;
using AgreeApp.Views.Markup.Control.ExtendedElements;
using AgreeApp.Views.Markup.Control.GroupElements;
using AgreeApp.Views.Markup.Converter;
using AgreeApp.Views.Markup.Effect;
using AgreeApp.Views.Markup.Extension;
using AgreeApp.Views.Page.Bases;
using AgreeApp.Views.Styles;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls.Xaml.Internals;
using iOSSpecific = Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;

/// <summary>
/// 出力先承認者設定変更ページ.
/// </summary>
public partial class SettingDestinationApproverEditPage : PageBase
{
    /// <summary>
    /// Styles go into Resources before any element reads them, and labelTitleStyle's BasedOn lookup
    /// needs baseLabelStyle registered first.
    /// </summary>
    private void InitializeComponent()
    {
        main = this;
        Behaviors.Add(new DismissKeyboardBehavior());

        var baseGridStyle = new Style(typeof(Grid));
        baseGridStyle.Setters.Add(new Setter { Property = Grid.RowSpacingProperty, Value = 0d });
        baseGridStyle.Setters.Add(new Setter { Property = Grid.ColumnSpacingProperty, Value = 0d });
        baseGridStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand });
        baseGridStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.FillAndExpand });
        Resources.Add("baseGridStyle", baseGridStyle);

        var baseLabelStyle = new Style(typeof(Label));
        baseLabelStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Start });
        baseLabelStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Start });
        baseLabelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Colors.TextColorBlack });
        baseLabelStyle.Setters.Add(new Setter { Property = VisualElement.InputTransparentProperty, Value = true });
        Resources.Add("baseLabelStyle", baseLabelStyle);

        var basePickerStyle = new Style(typeof(Picker));
        basePickerStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Fill });
        basePickerStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Fill });
        basePickerStyle.Setters.Add(new Setter { Property = Picker.HorizontalTextAlignmentProperty, Value = TextAlignment.Start });
        basePickerStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Microsoft.Maui.Graphics.Colors.Transparent });
        var pickerFontSize = new Setter { Property = Picker.FontSizeProperty };
        pickerFontSize.Value = ProvideSetterSize("14", pickerFontSize, basePickerStyle);
        basePickerStyle.Setters.Add(pickerFontSize);
        basePickerStyle.Setters.Add(new Setter { Property = Picker.TitleProperty, Value = AppResources.SettingApprover_FilterDepartmentPlaceholder });
        basePickerStyle.Setters.Add(new Setter { Property = Picker.TitleColorProperty, Value = Colors.NormalTextColor });
        basePickerStyle.Setters.Add(new Setter { Property = Picker.TextColorProperty, Value = Colors.TextColorDark });
        basePickerStyle.Setters.Add(new Setter { Property = TouchEffect.HighlightColorProperty, Value = Colors.SettingButtonHighlightColor });
        basePickerStyle.Setters.Add(new Setter { Property = iOSSpecific.Picker.UpdateModeProperty, Value = iOSSpecific.UpdateMode.WhenFinished });
        Resources.Add("basePickerStyle", basePickerStyle);

        var labelTitleStyle = new Style(typeof(Label)) { BasedOn = (Style)Resources["baseLabelStyle"] };
        var titleFontSize = new Setter { Property = Label.FontSizeProperty };
        titleFontSize.Value = ProvideSetterSize("18", titleFontSize, labelTitleStyle);
        labelTitleStyle.Setters.Add(titleFontSize);
        labelTitleStyle.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = Fonts.JapanBold });
        var titleMargin = new Setter { Property = View.MarginProperty };
        titleMargin.Value = ProvideSetterSize("1,0,0,0", titleMargin, labelTitleStyle);
        labelTitleStyle.Setters.Add(titleMargin);
        Resources.Add("labelTitleStyle", labelTitleStyle);

        var labelDescriptionStyle = new Style(typeof(Label)) { BasedOn = (Style)Resources["baseLabelStyle"] };
        var descriptionFontSize = new Setter { Property = Label.FontSizeProperty };
        descriptionFontSize.Value = ProvideSetterSize("12", descriptionFontSize, labelDescriptionStyle);
        labelDescriptionStyle.Setters.Add(descriptionFontSize);
        Resources.Add("labelDescriptionStyle", labelDescriptionStyle);

        var highlightButtonStyle = new Style(typeof(HighlightButton));
        highlightButtonStyle.Setters.Add(new Setter { Property = Button.CornerRadiusProperty, Value = 0 });
        highlightButtonStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Colors.ButtonBackgroundWhite });
        highlightButtonStyle.Setters.Add(new Setter { Property = HighlightButton.HighlightColorProperty, Value = Colors.SettingButtonHighlightColor });
        Resources.Add("HighlightButton", highlightButtonStyle);

        var rootGrid = new Grid
        {
            Style = (Style)Resources["baseGridStyle"],
            BackgroundColor = Colors.BackgroundColorGray,
        };
        rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
        var safeAreaRow = new RowDefinition();
        safeAreaRow.SetBinding(RowDefinition.HeightProperty, new Binding("SafeAreaBottom", source: this));
        rootGrid.RowDefinitions.Add(safeAreaRow);

        var refreshView = new RefreshView
        {
            VerticalOptions = LayoutOptions.Fill,
            HorizontalOptions = LayoutOptions.Fill,
            BackgroundColor = Microsoft.Maui.Graphics.Colors.Transparent,
            ZIndex = 2,
            RefreshColor = Colors.ButtonBackgroundColorBlack,
        };
        Grid.SetRow(refreshView, 1);
        refreshView.SetBinding(VisualElement.IsVisibleProperty, new Binding("VisibleStateListMessage"));
        refreshView.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsRefreshEnabled"));
        refreshView.SetBinding(RefreshView.IsRefreshingProperty, new Binding("IsRefreshing"));
        refreshView.SetBinding(RefreshView.CommandProperty, new Binding("RefreshCommand"));
        var scrollView = new ScrollView
        {
            ZIndex = 1,
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Fill,
            Orientation = ScrollOrientation.Vertical,
            BackgroundColor = Microsoft.Maui.Graphics.Colors.Transparent,
            VerticalScrollBarVisibility = ScrollBarVisibility.Never,
        };
        scrollView.SetValue(iOSSpecific.ScrollView.ShouldDelayContentTouchesProperty, false);
        scrollView.Content = new ContentView { BackgroundColor = Microsoft.Maui.Graphics.Colors.Transparent };
        refreshView.Content = scrollView;
        rootGrid.Children.Add(refreshView);

        lbStateListMessage = new Label
        {
            BackgroundColor = Microsoft.Maui.Graphics.Colors.Transparent,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
            HorizontalTextAlignment = TextAlignment.Center,
            VerticalTextAlignment = TextAlignment.Center,
            InputTransparent = true,
            TextColor = Colors.TextColorBlack,
        };
        Grid.SetRow(lbStateListMessage, 1);
        lbStateListMessage.SetValue(View.MarginProperty, ProvideDynamicSize("20,0", View.MarginProperty, lbStateListMessage, rootGrid, this));
        lbStateListMessage.SetValue(Label.FontSizeProperty, ProvideDynamicSize("12", Label.FontSizeProperty, lbStateListMessage, rootGrid, this));
        lbStateListMessage.SetBinding(VisualElement.IsVisibleProperty, new Binding("VisibleStateListMessage"));
        lbStateListMessage.SetBinding(Label.TextProperty, new Binding("StateListMessage"));
        rootGrid.Children.Add(lbStateListMessage);

        var contentGrid = new Grid { Style = (Style)Resources["baseGridStyle"] };
        Grid.SetRow(contentGrid, 1);
        contentGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("VisibleStateListMessage", converter: InverseBooleanConverter.Instance));
        foreach (var height in new[] { "13", "46", "20", "46", "20" })
        {
            var row = new RowDefinition();
            row.SetValue(RowDefinition.HeightProperty, ProvideDynamicSize(height, RowDefinition.HeightProperty, row, contentGrid, rootGrid, this));
            contentGrid.RowDefinitions.Add(row);
        }

        contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
        var leftColumn = new ColumnDefinition();
        leftColumn.SetValue(ColumnDefinition.WidthProperty, ProvideDynamicSize("17", ColumnDefinition.WidthProperty, leftColumn, contentGrid, rootGrid, this));
        contentGrid.ColumnDefinitions.Add(leftColumn);
        contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
        var rightColumn = new ColumnDefinition();
        rightColumn.SetValue(ColumnDefinition.WidthProperty, ProvideDynamicSize("16", ColumnDefinition.WidthProperty, rightColumn, contentGrid, rootGrid, this));
        contentGrid.ColumnDefinitions.Add(rightColumn);

        var searchBackground = new BoxView
        {
            Color = Colors.ButtonBackgroundWhite,
            VerticalOptions = LayoutOptions.Fill,
            HorizontalOptions = LayoutOptions.Fill,
            CornerRadius = new CornerRadius(5d),
            InputTransparent = true,
        };
        Grid.SetRow(searchBackground, 1);
        Grid.SetColumn(searchBackground, 1);
        contentGrid.Children.Add(searchBackground);

        entrySearch = new BorderEntry
        {
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Fill,
            BackgroundColor = Microsoft.Maui.Graphics.Colors.Transparent,
            MaxLength = 255,
            ReturnType = ReturnType.Done,
            TextColor = Colors.TextColorDark,
        };
        Grid.SetRow(entrySearch, 1);
        Grid.SetColumn(entrySearch, 1);
        entrySearch.SetBinding(Entry.ReturnCommandProperty, new Binding("SearchUserCommand"));
        entrySearch.SetBinding(Entry.TextProperty, new Binding("SearchUserName"));
        entrySearch.SetValue(BorderEntry.IsBorderLessProperty, true);
        entrySearch.SetValue(BorderEntry.CornerRadiusProperty, 5);
        entrySearch.SetValue(BorderEntry.LeftPaddingProperty, ProvideDynamicSize("41", BorderEntry.LeftPaddingProperty, entrySearch, contentGrid, rootGrid, this));
        entrySearch.SetValue(BorderEntry.RightPaddingProperty, ProvideDynamicSize("12", BorderEntry.RightPaddingProperty, entrySearch, contentGrid, rootGrid, this));
        entrySearch.SetValue(Entry.FontSizeProperty, ProvideDynamicSize("14", Entry.FontSizeProperty, entrySearch, contentGrid, rootGrid, this));
        entrySearch.Placeholder = AppResources.SettingApprover_NameOrEmailPlaceholder;
        entrySearch.PlaceholderColor = Colors.NormalTextColor;
        contentGrid.Children.Add(entrySearch);

        imgEntrySearch = new Image
        {
            HorizontalOptions = LayoutOptions.Start,
            VerticalOptions = LayoutOptions.Center,
            Source = ImageSource.FromFile("search_blue"),
            InputTransparent = true,
        };
        Grid.SetRow(imgEntrySearch, 1);
        Grid.SetColumn(imgEntrySearch, 1);
        imgEntrySearch.SetValue(VisualElement.HeightRequestProperty, ProvideDynamicSize("22", VisualElement.HeightRequestProperty, imgEntrySearch, contentGrid, rootGrid, this));
        imgEntrySearch.SetValue(VisualElement.WidthRequestProperty, ProvideDynamicSize("18", VisualElement.WidthRequestProperty, imgEntrySearch, contentGrid, rootGrid, this));
        imgEntrySearch.SetValue(View.MarginProperty, ProvideDynamicSize("11, 0, 0, 0", View.MarginProperty, imgEntrySearch, contentGrid, rootGrid, this));
        contentGrid.Children.Add(imgEntrySearch);

        pickerDepartment = new BorderPicker
        {
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Fill,
            Style = (Style)Resources["basePickerStyle"],
        };
        Grid.SetRow(pickerDepartment, 3);
        Grid.SetColumn(pickerDepartment, 1);
        pickerDepartment.SetValue(VisualElement.HeightRequestProperty, ProvideDynamicSize("46", VisualElement.HeightRequestProperty, pickerDepartment, contentGrid, rootGrid, this));
        pickerDepartment.BackgroundColor = Colors.GridBackgroundWhite;
        pickerDepartment.SetValue(BorderPicker.CornerRadiusProperty, 5);
        pickerDepartment.SetValue(BorderPicker.IsBorderLessProperty, true);
        pickerDepartment.SetValue(BorderPicker.LeftPaddingProperty, ProvideDynamicSize("16", BorderPicker.LeftPaddingProperty, pickerDepartment, contentGrid, rootGrid, this));
        pickerDepartment.SetValue(BorderPicker.RightPaddingProperty, ProvideDynamicSize("34", BorderPicker.RightPaddingProperty, pickerDepartment, contentGrid, rootGrid, this));
        pickerDepartment.SetBinding(Picker.ItemsSourceProperty, new Binding("ListDepartments"));
        pickerDepartment.SetBinding(Picker.SelectedItemProperty, new Binding("SelectedDepartment"));
        pickerDepartment.ItemDisplayBinding = new Binding("Department", converter: StringIsNullOrEmptyDisplayConverter.Instance);
        pickerDepartment.Effects.Add(new LocalizedPickerEffect());
        pickerDepartment.Effects.Add(new TouchEffect());
        contentGrid.Children.Add(pickerDepartment);

        var dropdownImage = new Image
        {
            Source = ImageSource.FromFile("dropdown"),
            Aspect = Aspect.AspectFit,
            HorizontalOptions = LayoutOptions.End,
            VerticalOptions = LayoutOptions.Center,
            InputTransparent = true,
        };
        Grid.SetRow(dropdownImage, 3);
        Grid.SetColumn(dropdownImage, 1);
        dropdownImage.SetValue(VisualElement.WidthRequestProperty, ProvideDynamicSize("19", VisualElement.WidthRequestProperty, dropdownImage, contentGrid, rootGrid, this));
        dropdownImage.SetValue(VisualElement.HeightRequestProperty, ProvideDynamicSize("11", VisualElement.HeightRequestProperty, dropdownImage, contentGrid, rootGrid, this));
        dropdownImage.SetValue(View.MarginProperty, ProvideDynamicSize("0,0,10,0", View.MarginProperty, dropdownImage, contentGrid, rootGrid, this));
        contentGrid.Children.Add(dropdownImage);

        usersList = new ListViewCustom
        {
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Fill,
            IsPullToRefreshEnabled = false,
            SeparatorColor = Colors.LineColorGray,
            BackgroundColor = Microsoft.Maui.Graphics.Colors.Transparent,
        };
        Grid.SetRow(usersList, 5);
        Grid.SetColumn(usersList, 0);
        Grid.SetColumnSpan(usersList, 3);
        usersList.SetValue(ListViewCustom.SeparatorHeightProperty, 1d);
        usersList.SetValue(ListViewCustom.SeparatorMarginProperty, ProvideDynamicSize("20, 0, 20, 0", ListViewCustom.SeparatorMarginProperty, usersList, contentGrid, rootGrid, this));
        usersList.SetValue(ListView.RowHeightProperty, ProvideDynamicSize("84", ListView.RowHeightProperty, usersList, contentGrid, rootGrid, this));
        usersList.SetBinding(ListView.ItemsSourceProperty, new Binding("ListUsers"));
        var rowTemplate = new DataTemplate();
        var rowTemplateLoader = new ApproverRowTemplate
        {
            parentValues = new object[] { rowTemplate, usersList, contentGrid, rootGrid, this },
            root = this,
        };
        rowTemplate.LoadTemplate = rowTemplateLoader.LoadDataTemplate;
        usersList.ItemTemplate = rowTemplate;
        contentGrid.Children.Add(usersList);

        simulatorGestureDismissKeyboard = new ContentView
        {
            IsVisible = false,
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Fill,
            BackgroundColor = Microsoft.Maui.Graphics.Colors.Transparent,
        };
        Grid.SetRow(simulatorGestureDismissKeyboard, 5);
        Grid.SetColumn(simulatorGestureDismissKeyboard, 0);
        Grid.SetColumnSpan(simulatorGestureDismissKeyboard, 3);
        var dismissKeyboardGesture = new TapGestureRecognizer();
        dismissKeyboardGesture.Tapped += OnGestureTapped;
        simulatorGestureDismissKeyboard.GestureRecognizers.Add(dismissKeyboardGesture);
        contentGrid.Children.Add(simulatorGestureDismissKeyboard);
        rootGrid.Children.Add(contentGrid);

        navBar = new NavigationBar
        {
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Fill,
        };
        Grid.SetRow(navBar, 0);
        navBar.SetBinding(NavigationBar.LeftCommandProperty, new Binding("GoBackCommand"));
        navBar.SetValue(NavigationBar.CenterToolBarTypeProperty, Markup.Control.GroupElements.ToolBarType.CenterToolBarType.Title);
        navBar.SetValue(NavigationBar.TextProperty, AppResources.SettingApproverInfoTitle);
        rootGrid.Children.Add(navBar);

        Content = rootGrid;
    }

    /// <summary>
    /// スタイルのセッターに設定する画面サイズ対応の値を取得する.
    /// </summary>
    private object ProvideSetterSize(string value, Setter setter, Style style)
    {
        // For style setters, the target property is Setter.Value, found by reflection, and the
        // parent chain is the setter and then its style.
        return ProvideDynamicSize(value, typeof(Setter).GetRuntimeProperty("Value"), setter, style, this);
    }

    /// <summary>
    /// 対象プロパティに設定する画面サイズ対応の値を取得する.
    /// </summary>
    private object ProvideDynamicSize(string value, object targetProperty, params object[] targetAndParents)
    {
        // When the page has no name scope, an empty one is used so the value target still gets a
        // scope.
        var nameScope = NameScope.GetNameScope(this) ?? new NameScope();
        var valueTarget = new SimpleValueTargetProvider(targetAndParents, targetProperty, new INameScope[] { nameScope }, false);
        var serviceProvider = new XamlServiceProvider();
        serviceProvider.Add(typeof(IProvideValueTarget), valueTarget);
        serviceProvider.Add(typeof(IReferenceProvider), valueTarget);
        // The value target serves both as IProvideValueTarget and IReferenceProvider for
        // DynamicSize.
        return ((IMarkupExtension)new DynamicSize { Value = value }).ProvideValue(serviceProvider);
    }
}
