/*
 * A WebView that holds extra request headers and navigation flags, with a method that announces
 * changes to those flags.
 */
namespace AgreeApp.Views.Markup.Control.ExtendedElements;

/// <summary>
/// リクエストに独自ヘッダーを付ける WebView
/// </summary>
public class SecureWebView : WebView
{
    /// <summary>すべてのリクエストに付けるヘッダー</summary>
    public Dictionary<string, string> Headers { get; set; }

    /// <summary>戻る・進むができるか（プラットフォーム側が設定する）</summary>
    public bool CustomCanGoBack { get; set; }
    /// <summary>
    /// Like CustomCanGoBack, a plain property that raises nothing when set.
    /// </summary>
    public bool CustomCanGoForward { get; set; }

    /// <summary>CustomCanGoBack / CustomCanGoForward の変更を通知する</summary>
    public void NotifyUpdateCanGoBackForward()
    {
        // Plain setters raise nothing, so this must be called after updating either flag for
        // bindings to see the new values.
        OnPropertyChanged(nameof(CustomCanGoBack));
        OnPropertyChanged(nameof(CustomCanGoForward));
    }
}
