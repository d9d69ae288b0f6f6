/*
 * Static palette of Color values for the views. Each value is parsed once from a hex string when
 * the class is first used. Six-digit strings give opaque RGB, and eight-digit strings put the
 * alpha byte first. Many names share one value, such as the four fields set to #0086CD. Each field
 * is still separate, so retuning a shade means changing every field that carries it.
 */
namespace AgreeApp.Views.Styles;

/// <summary>
/// アプリ共通の色
/// </summary>
public static class Colors
{
    /// <summary>
    /// PrimaryColor, BlueBackgroundColor, BorderButtonColor and TextColorBlue hold the same blue;
    /// changing one leaves the others as they are.
    /// </summary>
    public static readonly Color PrimaryColor = Color.FromArgb("#0086CD");
    public static readonly Color BlueBackgroundColor = Color.FromArgb("#0086CD");
    /// <summary>
    /// Darker than PrimaryColor, for the pressed state of blue buttons.
    /// </summary>
    public static readonly Color ButtonPressedStateHighlightColorBlue = Color.FromArgb("#006AA3");
    /// <summary>
    /// The three highlight fields here share one light gray, the same value as LineColorLightGray.
    /// </summary>
    public static readonly Color SettingButtonHighlightColor = Color.FromArgb("#E5E5EA");
    public static readonly Color HighlightCellColor = Color.FromArgb("#E5E5EA");
    public static readonly Color ListViewHightlightColor = Color.FromArgb("#E5E5EA");

    public static readonly Color BackgroundButtonDisable = Color.FromArgb("#B8B8B8");
    public static readonly Color BackgroundColorGray = Color.FromArgb("#F2F2F7");
    public static readonly Color BackgroundLoginPage = Color.FromArgb("#FFFFFF");
    public static readonly Color BackgroundSignaturePage = Color.FromArgb("#F2F2F7");
    public static readonly Color GridBackgroundGray = Color.FromArgb("#F2F2F7");
    public static readonly Color GridBackgroundWhite = Color.FromArgb("#FFFFFF");
    /// <summary>
    /// Alpha A6 is 166 of 255, about 65 percent, over white.
    /// </summary>
    public static readonly Color PopupBackgroundWhite65Opaque = Color.FromArgb("#A6FFFFFF");

    public static readonly Color BorderButtonColor = Color.FromArgb("#0086CD");
    public static readonly Color BorderCheckBoxColor = Color.FromArgb("#8E8E93");
    public static readonly Color CheckBoxUnselectedColor = Color.FromArgb("#C7C7CC");
    /// <summary>
    /// The same red as ButtonBackgroundRed, DeleteButtonColor, HotTextColor and TextColorRed;
    /// ButtonHighlightBackgroundRed is its darker pressed shade.
    /// </summary>
    public static readonly Color ItemFreeTextBorderColor = Color.FromArgb("#E60012");
    public static readonly Color BoxViewDragIndicator = Color.FromArgb("#3C3C43");
    public static readonly Color BoxViewSeparator = Color.FromArgb("#D1D1D6");
    public static readonly Color LineColorGray = Color.FromArgb("#C7C7CC");
    public static readonly Color LineColorLightGray = Color.FromArgb("#E5E5EA");
    public static readonly Color SelectBoxViewColorBlack = Color.FromArgb("#000000");
    public static readonly Color ShadowColorGray = Color.FromArgb("#8E8E93");

    public static readonly Color ButtonBackgroundColorBlack = Color.FromArgb("#1C1C1E");
    public static readonly Color ButtonBackgroundGray = Color.FromArgb("#8E8E93");
    public static readonly Color ButtonBackgroundRed = Color.FromArgb("#E60012");
    public static readonly Color ButtonBackgroundWhite = Color.FromArgb("#FFFFFF");
    public static readonly Color ButtonHighlightBackgroundRed = Color.FromArgb("#B3000E");
    /// <summary>
    /// Alpha 00 makes this fully transparent, whatever the RGB digits are.
    /// </summary>
    public static readonly Color ButtonNoBackground = Color.FromArgb("#00FFFFFF");
    public static readonly Color DeleteButtonColor = Color.FromArgb("#E60012");

    public static readonly Color HotTextColor = Color.FromArgb("#E60012");
    /// <summary>
    /// NormalTextColor and TextColorDark are the same dark gray, which differs from TextColorBlack.
    /// </summary>
    public static readonly Color NormalTextColor = Color.FromArgb("#333333");
    public static readonly Color TextColorBlack = Color.FromArgb("#000000");
    public static readonly Color TextColorBlue = Color.FromArgb("#0086CD");
    public static readonly Color TextColorDark = Color.FromArgb("#333333");
    public static readonly Color TextColorPlaceholder = Color.FromArgb("#B8B8B8");
    public static readonly Color TextColorRed = Color.FromArgb("#E60012");
    public static readonly Color TextColorSignaturePage = Color.FromArgb("#1C1C1E");
    public static readonly Color TextColorWhite = Color.FromArgb("#FFFFFF");

    // 署名者ごとの色
    public static readonly Color Signer1stColorSkyBlue = Color.FromArgb("#4FC3F7");
    public static readonly Color Signer2ndColorLightRed = Color.FromArgb("#EF9A9A");
    public static readonly Color Signer3rdColorAqua = Color.FromArgb("#4DD0E1");
    public static readonly Color Signer4thColorLightGreen = Color.FromArgb("#AED581");
    public static readonly Color Signer5thColorBrown = Color.FromArgb("#A1887F");
    public static readonly Color Signer6thColorOrange = Color.FromArgb("#FFB74D");
    public static readonly Color Signer7thColorPurple = Color.FromArgb("#BA68C8");
    public static readonly Color Signer8thColorGrass = Color.FromArgb("#9CCC65");
    public static readonly Color Signer9thColorLightPurple = Color.FromArgb("#B39DDB");
    /// <summary>
    /// Ten signer colors are defined, first through tenth, with one field for each position.
    /// </summary>
    public static readonly Color Signer10thColorGray = Color.FromArgb("#BDBDBD");
}
