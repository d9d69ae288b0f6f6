/*
 * Builds a page for attaching several images in code: a grid holding a navigation bar, an edit
 * label, a list of attached images with a header, a bottom shadow, and attach and delete buttons
 * whose visibility flips on the bound IsVisibleDelete flag. Sizes come from ProvideDynamicSize,
 * which runs the DynamicSize markup extension against the element and its parents. The constructor
 * builds the layout first, then registers the page by name.
 */
using AgreeApp.Logics.Util;
using AgreeApp.Logics.Configurations;
using AgreeApp.Views.Markup.Control.ExtendedElements;
using AgreeApp.Views.Markup.Control.GroupElements;
using AgreeApp.Views.Markup.Converter;
using AgreeApp.Views.Markup.Effect;
using AgreeApp.Views.Markup.Extension;
using AgreeApp.Views.Page.Bases;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls.Xaml.Internals;
using AndroidSpecific = Microsoft.Maui.Controls.PlatformConfiguration.AndroidSpecific;
using AppColors = AgreeApp.Views.Styles.Colors;

namespace AgreeApp.Views.Page.PreviewDocuments;

/// <summary>
/// 複数画像添付画面
/// </summary>
public partial class AttachMultipleImagePage : PageBase
{
  /// <summary>
  /// Always this page, assigned in InitializeComponent and registered under its own name.
  /// </summary>
  private AttachMultipleImagePage main;
  private Grid gridContainer;
  private CollectionView attachedImagesCollection;
  private Label lblTitle;
  private Label lblDelete;
  private ContentViewShadowTop boxViewBottomShadow;
  private ButtonDisabledStates attachButton;
  private ButtonDisabledStates deleteButton;

  public AttachMultipleImagePage()
  {
    NavigationPage.SetHasNavigationBar(this, false);
    // Must run first so that main is set before it is registered below.
    InitializeComponent();
    // The image cells find the page ("main") through this name scope.
    NameScope.SetNameScope(this, new NameScope());
    NameScope.GetNameScope(this).RegisterName(nameof(main), this);
  }

  /// <summary>
  /// 画面レイアウトを構築する
  /// </summary>
  private void InitializeComponent()
  {
    main = this;
    gridContainer = new Grid();
    attachedImagesCollection = new CollectionView();
    lblTitle = new Label();
    lblDelete = new Label();
    boxViewBottomShadow = new ContentViewShadowTop();
    attachButton = new ButtonDisabledStates();
    deleteButton = new ButtonDisabledStates();

    SetBinding(PageBase.SwipeEnableProperty, new Binding("IsVisibleDelete", converter: InverseBooleanConverter.Instance));

    // スタイル
    var addStyle = new Style(typeof(Label));
    addStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.CenterAndExpand });
    addStyle.Setters.Add(new Setter { Property = VisualElement.InputTransparentProperty, Value = true });
    addStyle.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = new Binding("IsAdd") });
    Resources.Add("AddStyle", addStyle);

    var titleStyle = new Style(typeof(Label));
    titleStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = AppColors.TextColorBlack });
    titleStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Start });
    titleStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Start });
    titleStyle.Setters.Add(new Setter { Property = Label.LineHeightProperty, Value = 1.25 });
    Resources.Add("lbTitleStyle", titleStyle);

    var instructionsStyle = new Style(typeof(Label)) { BasedOn = titleStyle };
    var instructionsFontSize = new Setter { Property = Label.FontSizeProperty };
    instructionsFontSize.Value = ProvideDynamicSize("12", SetterValueProperty, instructionsFontSize, instructionsStyle, this);
    instructionsStyle.Setters.Add(instructionsFontSize);
    instructionsStyle.Setters.Add(new Setter { Property = Label.CharacterSpacingProperty, Value = -0.36 });
    Resources.Add("lbInstructionsStyle", instructionsStyle);

    var deleteImagesStyle = new Style(typeof(Label)) { BasedOn = titleStyle };
    var deleteImagesFontSize = new Setter { Property = Label.FontSizeProperty };
    deleteImagesFontSize.Value = ProvideDynamicSize("14", SetterValueProperty, deleteImagesFontSize, deleteImagesStyle, this);
    deleteImagesStyle.Setters.Add(deleteImagesFontSize);
    Resources.Add("lbDeleteImagesStyle", deleteImagesStyle);

    var gridBaseStyle = (Style)Application.Current.Resources["gridBaseStyle"];

    // 画面全体のグリッド
    gridContainer.BackgroundColor = AppColors.BackgroundSignaturePage;
    gridContainer.Style = gridBaseStyle;
    gridContainer.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
    gridContainer.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
    var buttonRow = new RowDefinition();
    buttonRow.Height = (GridLength)ProvideDynamicSize("66", RowDefinition.HeightProperty, buttonRow, gridContainer, this);
    gridContainer.RowDefinitions.Add(buttonRow);
    var safeAreaRow = new RowDefinition();
    safeAreaRow.SetBinding(RowDefinition.HeightProperty, new Binding("SafeAreaBottom", source: this));
    gridContainer.RowDefinitions.Add(safeAreaRow);
    var leftColumn = new ColumnDefinition();
    leftColumn.Width = (GridLength)ProvideDynamicSize("19.5", ColumnDefinition.WidthProperty, leftColumn, gridContainer, this);
    gridContainer.ColumnDefinitions.Add(leftColumn);
    gridContainer.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
    var rightColumn = new ColumnDefinition();
    rightColumn.Width = (GridLength)ProvideDynamicSize("19.5", ColumnDefinition.WidthProperty, rightColumn, gridContainer, this);
    gridContainer.ColumnDefinitions.Add(rightColumn);

    // 添付画像一覧
    Grid.SetRow(attachedImagesCollection, 1);
    Grid.SetColumn(attachedImagesCollection, 0);
    Grid.SetColumnSpan(attachedImagesCollection, 3);
    attachedImagesCollection.HorizontalOptions = LayoutOptions.FillAndExpand;
    attachedImagesCollection.VerticalOptions = LayoutOptions.FillAndExpand;
    attachedImagesCollection.Margin = (Thickness)ProvideDynamicSize("10, 0, 14, 0", View.MarginProperty, attachedImagesCollection, gridContainer, this);
    attachedImagesCollection.VerticalScrollBarVisibility = ScrollBarVisibility.Always;
    attachedImagesCollection.SetBinding(ItemsView.ItemsSourceProperty, new Binding("ImagesAttached"));

    // 一覧のヘッダー
    var headerGrid = new Grid();
    headerGrid.Style = gridBaseStyle;
    var headerTopRow = new RowDefinition();
    headerTopRow.Height = (GridLength)ProvideDynamicSize("11", RowDefinition.HeightProperty, headerTopRow, headerGrid, attachedImagesCollection, gridContainer, this);
    headerGrid.RowDefinitions.Add(headerTopRow);
    var headerSpaceRow = new RowDefinition();
    headerSpaceRow.Height = (GridLength)ProvideDynamicSize("2", RowDefinition.HeightProperty, headerSpaceRow, headerGrid, attachedImagesCollection, gridContainer, this);
    headerGrid.RowDefinitions.Add(headerSpaceRow);
    headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
    var headerBottomRow = new RowDefinition();
    headerBottomRow.Height = (GridLength)ProvideDynamicSize("16", RowDefinition.HeightProperty, headerBottomRow, headerGrid, attachedImagesCollection, gridContainer, this);
    headerGrid.RowDefinitions.Add(headerBottomRow);
    var headerLeftColumn = new ColumnDefinition();
    headerLeftColumn.Width = (GridLength)ProvideDynamicSize("9.5", ColumnDefinition.WidthProperty, headerLeftColumn, headerGrid, attachedImagesCollection, gridContainer, this);
    headerGrid.ColumnDefinitions.Add(headerLeftColumn);
    headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
    var headerRightColumn = new ColumnDefinition();
    headerRightColumn.Width = (GridLength)ProvideDynamicSize("5.5", ColumnDefinition.WidthProperty, headerRightColumn, headerGrid, attachedImagesCollection, gridContainer, this);
    headerGrid.ColumnDefinitions.Add(headerRightColumn);

    Grid.SetRow(lblTitle, 2);
    Grid.SetColumn(lblTitle, 1);
    lblTitle.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.IsVisibleDelete", converter: InverseBooleanConverter.Instance, source: this));
    lblTitle.Text = AppResources.AttachMultipleImagesDescription;
    lblTitle.Style = instructionsStyle;
    headerGrid.Children.Add(lblTitle);

    Grid.SetRow(lblDelete, 1);
    Grid.SetRowSpan(lblDelete, 2);
    Grid.SetColumn(lblDelete, 1);
    lblDelete.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.IsVisibleDelete", source: this));
    lblDelete.Text = AppResources.DeleteSelectedImages;
    lblDelete.Style = deleteImagesStyle;
    headerGrid.Children.Add(lblDelete);

    attachedImagesCollection.Header = headerGrid;

    var imageTemplate = new AttachImageGridTemplate();
    var itemTemplate = new DataTemplate(imageTemplate.LoadDataTemplate);
    imageTemplate.parentValues = new object[] { itemTemplate, attachedImagesCollection, gridContainer, this };
    imageTemplate.root = this;
    attachedImagesCollection.ItemTemplate = itemTemplate;
    gridContainer.Children.Add(attachedImagesCollection);

    // ナビゲーションバー
    var navigationBar = new NavigationBar();
    Grid.SetRow(navigationBar, 0);
    Grid.SetColumnSpan(navigationBar, 3);
    navigationBar.SetValue(NavigationBar.CenterToolBarTypeProperty, ToolBarType.CenterToolBarType.LogoSubVersion);
    navigationBar.SetBinding(NavigationBar.LeftCommandProperty, new Binding("GoBackCommand"));
    gridContainer.Children.Add(navigationBar);

    // 編集ボタン
    var editLabel = new Label();
    Grid.SetRow(editLabel, 0);
    Grid.SetColumnSpan(editLabel, 3);
    editLabel.SetBinding(Label.TextProperty, new Binding("EditTextButton"));
    editLabel.TextColor = AppColors.TextColorBlue;
    editLabel.FontSize = (double)ProvideDynamicSize("16", Label.FontSizeProperty, editLabel, gridContainer, this);
    editLabel.VerticalOptions = LayoutOptions.EndAndExpand;
    editLabel.HorizontalOptions = LayoutOptions.EndAndExpand;
    editLabel.Padding = (Thickness)ProvideDynamicSize("0,0,16,9", Label.PaddingProperty, editLabel, gridContainer, this);
    editLabel.BackgroundColor = AppColors.ButtonNoBackground;
    editLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsVisibleEditButton"));
    editLabel.SetBinding(TouchEffect.CommandProperty, new Binding("EditCommand"));
    editLabel.SetValue(TouchEffect.IsHighlightOpacityProperty, true);
    editLabel.SetValue(AndroidSpecific.VisualElement.ElevationProperty, 6f);

    var japaneseTrigger = new DataTrigger(typeof(Label))
    {
      Binding = new Binding(".", source: LanguageUtil.CurrentLanguage),
      Value = "ja",
    };
    var japaneseFontSize = new Setter { Property = Label.FontSizeProperty };
    japaneseFontSize.Value = ProvideDynamicSize("14", SetterValueProperty, japaneseFontSize, japaneseTrigger, editLabel, gridContainer, this);
    japaneseTrigger.Setters.Add(japaneseFontSize);
    var japanesePadding = new Setter { Property = Label.PaddingProperty };
    japanesePadding.Value = ProvideDynamicSize("0,0,10,10", SetterValueProperty, japanesePadding, japaneseTrigger, editLabel, gridContainer, this);
    japaneseTrigger.Setters.Add(japanesePadding);
    editLabel.Triggers.Add(japaneseTrigger);
    editLabel.Effects.Add(new TouchEffect());
    gridContainer.Children.Add(editLabel);

    // 下部の影
    Grid.SetRow(boxViewBottomShadow, 2);
    Grid.SetRowSpan(boxViewBottomShadow, 2);
    Grid.SetColumnSpan(boxViewBottomShadow, 3);
    boxViewBottomShadow.VerticalOptions = LayoutOptions.Fill;
    boxViewBottomShadow.HorizontalOptions = LayoutOptions.Fill;
    boxViewBottomShadow.BackgroundColor = AppColors.ButtonBackgroundWhite;
    gridContainer.Children.Add(boxViewBottomShadow);

    // 添付ボタン
    Grid.SetRow(attachButton, 2);
    Grid.SetColumnSpan(attachButton, 3);
    attachButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsVisibleDelete", converter: InverseBooleanConverter.Instance));
    attachButton.Text = AppResources.AttachImage;
    attachButton.SetValue(AndroidSpecific.VisualElement.ElevationProperty, 6f);
    attachButton.SetBinding(Button.CommandProperty, new Binding("ConfirmAttachCommand"));
    attachButton.SetBinding(VisualElement.IsEnabledProperty, new Binding("EnabledAttachButton"));
    gridContainer.Children.Add(attachButton);

    // 削除ボタン
    Grid.SetRow(deleteButton, 2);
    Grid.SetColumnSpan(deleteButton, 3);
    deleteButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsVisibleDelete"));
    deleteButton.Text = AppResources.DeleteImage;
    deleteButton.BackgroundColor = AppColors.ButtonBackgroundRed;
    deleteButton.SetValue(AndroidSpecific.VisualElement.ElevationProperty, 6f);
    deleteButton.SetBinding(Button.CommandProperty, new Binding("DeleteCommand"));
    deleteButton.SetBinding(VisualElement.IsEnabledProperty, new Binding("EnabledDeleteButton"));

    var commonStates = new VisualStateGroup { Name = "CommonStates" };
    var normalState = new VisualState { Name = "Normal" };
    normalState.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = AppColors.ButtonBackgroundRed });
    commonStates.States.Add(normalState);
    var pressedState = new VisualState { Name = "Pressed" };
    pressedState.Setters.Add(new Setter { Property = Button.TextColorProperty, Value = AppColors.BackgroundColorGray });
    pressedState.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = AppColors.ButtonHighlightBackgroundRed });
    commonStates.States.Add(pressedState);
    var disabledState = new VisualState { Name = "Disabled" };
    disabledState.Setters.Add(new Setter { Property = VisualElement.OpacityProperty, Value = 0.38 });
    commonStates.States.Add(disabledState);
    VisualStateManager.SetVisualStateGroups(deleteButton, new VisualStateGroupList { commonStates });
    gridContainer.Children.Add(deleteButton);

    Content = gridContainer;
  }

  /// <summary>
  /// Setter.Value プロパティ
  /// </summary>
  private static readonly System.Reflection.PropertyInfo SetterValueProperty = typeof(Setter).GetProperty(nameof(Setter.Value));

  /// <summary>
  /// 画面サイズに応じた値を取得する
  /// </summary>
  private static object ProvideDynamicSize(string value, object targetProperty, params object[] targetAndParents)
  {
    var serviceProvider = new XamlServiceProvider();
    // The target list runs from the element outward through its parents, with one empty name-scope
    // slot for each entry.
    var valueTarget = new SimpleValueTargetProvider(targetAndParents, targetProperty, new INameScope[targetAndParents.Length], false);
    serviceProvider.Add(typeof(IProvideValueTarget), valueTarget);
    serviceProvider.Add(typeof(IReferenceProvider), valueTarget);
    return ((IMarkupExtension)new DynamicSize { Value = value }).ProvideValue(serviceProvider);
  }
}
