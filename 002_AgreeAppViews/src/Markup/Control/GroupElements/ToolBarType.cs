/*
 * Holds the enum that picks what NavigationBar shows in its centre: nothing, the title, or a logo
 * variant.
 */
namespace AgreeApp.Views.Markup.Control.GroupElements;

/// <summary>
/// ナビゲーションバーの表示種別
/// </summary>
public class ToolBarType
{
    /// <summary>
    /// ナビゲーションバー中央の表示
    /// </summary>
    public enum CenterToolBarType
    {
        None,
        Title,
        LogoSubVersion,
        LogoSubVersionFixedVer1,
        LogoSubVersionFixedVer2,
    }
}
