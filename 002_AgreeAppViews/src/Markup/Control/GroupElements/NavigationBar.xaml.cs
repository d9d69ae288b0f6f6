/*
 * Draws a top bar whose back button, centre title or logo, and submenu button are driven by
 * bindable properties. Changes to LeftCommand and CenterToolBarType run UpdateVisibility, which
 * shows or hides the named XAML elements. The constructor runs it once after InitializeComponent,
 * so the defaults (no command, Title) take effect. Text, SumenuCommand and VisibleSubmenu do not
 * call UpdateVisibility.
 */
using System.Windows.Input;

namespace AgreeApp.Views.Markup.Control.GroupElements;

/// <summary>
/// 画面上部のナビゲーションバー（戻るボタン・タイトルまたはロゴ・サブメニューボタン）
/// </summary>
public partial class NavigationBar : ContentView
{
    public static readonly BindableProperty TextProperty =
        BindableProperty.Create(nameof(Text), typeof(string), typeof(NavigationBar), null);

    /// <summary>
    /// Setting or clearing the command shows or hides the back button at once, because the change
    /// callback reruns UpdateVisibility.
    /// </summary>
    public static readonly BindableProperty LeftCommandProperty =
        BindableProperty.Create(nameof(LeftCommand), typeof(ICommand), typeof(NavigationBar), null,
            propertyChanged: (bindable, _, _) => ((NavigationBar)bindable).UpdateVisibility());

    /// <summary>
    /// Defaults to Title, so a bar with no setting shows the title label and hides the logo.
    /// </summary>
    public static readonly BindableProperty CenterToolBarTypeProperty =
        BindableProperty.Create(nameof(CenterToolBarType), typeof(ToolBarType.CenterToolBarType), typeof(NavigationBar), ToolBarType.CenterToolBarType.Title,
            propertyChanged: (bindable, _, _) => ((NavigationBar)bindable).UpdateVisibility());

    public static readonly BindableProperty SumenuCommandProperty =
        BindableProperty.Create(nameof(SumenuCommand), typeof(ICommand), typeof(NavigationBar), null);

    public static readonly BindableProperty VisibleSubmenuProperty =
        BindableProperty.Create(nameof(VisibleSubmenu), typeof(bool), typeof(NavigationBar), false);

    /// <summary>タイトル</summary>
    public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }

    /// <summary>戻るボタンのコマンド（未設定なら戻るボタンを表示しない）</summary>
    public ICommand LeftCommand { get => (ICommand)GetValue(LeftCommandProperty); set => SetValue(LeftCommandProperty, value); }

    /// <summary>中央の表示種別</summary>
    public ToolBarType.CenterToolBarType CenterToolBarType { get => (ToolBarType.CenterToolBarType)GetValue(CenterToolBarTypeProperty); set => SetValue(CenterToolBarTypeProperty, value); }

    /// <summary>サブメニューボタンのコマンド</summary>
    public ICommand SumenuCommand { get => (ICommand)GetValue(SumenuCommandProperty); set => SetValue(SumenuCommandProperty, value); }

    /// <summary>サブメニューボタンを表示するか</summary>
    public bool VisibleSubmenu { get => (bool)GetValue(VisibleSubmenuProperty); set => SetValue(VisibleSubmenuProperty, value); }

    public NavigationBar()
    {
        InitializeComponent();
        UpdateVisibility();
    }

    private void UpdateVisibility()
    {
        // Property callbacks can fire before InitializeComponent has created the named elements;
        // this guard skips them then, and the constructor's own call applies the state afterwards.
        if (backButton == null)
            return;
        backButton.IsVisible = LeftCommand != null;
        titleLabel.IsVisible = CenterToolBarType == ToolBarType.CenterToolBarType.Title;
        // Every value other than None and Title shows the logo. For example,
        // LogoSubVersionFixedVer1 hides the title and shows the logo, while None hides both.
        logoImage.IsVisible = CenterToolBarType is not (ToolBarType.CenterToolBarType.None or ToolBarType.CenterToolBarType.Title);
    }
}
