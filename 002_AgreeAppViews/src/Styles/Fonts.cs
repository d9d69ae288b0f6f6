/*
 * Font aliases and their .otf file names; each alias is its file name without the extension.
 */
namespace AgreeApp.Views.Styles;

/// <summary>
/// フォント名（FontFamily のエイリアス）
/// </summary>
public static class Fonts
{
    public const string JapanRegular = "NotoSansJP-Regular";
    public const string JapanBold = "NotoSansJP-Bold";
    public const string FontJapanRegularFileName = "NotoSansJP-Regular.otf";
    public const string FontJapanBoldFileName = "NotoSansJP-Bold.otf";
}
