/*
 * Configures the Android WebView and replaces the Source mapping so that a SecureWebView with a
 * URL source is loaded with its extra headers through a custom client. That client raises
 * AddressChanged after each history update, and the handler turns this into CustomCanGoBack and
 * CustomCanGoForward values that ignore a leading blank page. Downloads are passed to another app
 * through a view intent, and the address subscription is removed when the handler disconnects.
 */
using Android.Content;
using Android.Views;
using Android.Webkit;
using Microsoft.Maui.Handlers;
using AgreeApp.Views.Markup.Control.ExtendedElements;
using Microsoft.Maui;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Platform;
using WebView = Android.Webkit.WebView;

namespace AgreeAppMaui.Platforms.Android.Markup.Handlers;
public class WebviewHandlerCustom : WebViewHandler
{
    private static readonly string BlankPage = "about:blank";
    public WebviewHandlerCustom() : base(CustomMapper)
    {
    }

    protected override WebView CreatePlatformView()
    {
        var webView = base.CreatePlatformView();
        // A wide viewport with overview mode lets pages lay out at their own viewport width and
        // zoom out to fit the screen.
        webView.Settings.UseWideViewPort = true;
        webView.Settings.LoadWithOverviewMode = true;
        webView.OverScrollMode = OverScrollMode.Never;

        webView.Settings.SetSupportMultipleWindows(false);
        webView.Settings.JavaScriptCanOpenWindowsAutomatically = true;
        webView.Settings.JavaScriptEnabled = true;

        webView.SetDownloadListener(new DownloadListener());
        return webView;
    }

    /// <summary>
    /// Static because the mapper is static; it forwards to the instance method only when the
    /// handler is this type and the view is not null.
    /// </summary>
    private static void MapSource(WebViewHandler handler, Microsoft.Maui.Controls.WebView webView)
    {
        WebviewHandlerCustom mauiCustomeWebViewHandler = handler as WebviewHandlerCustom;

        if (mauiCustomeWebViewHandler != null && webView != null)
            mauiCustomeWebViewHandler.MapSourceWithHeader(handler, webView);
    }

    private void MapSourceWithHeader(WebViewHandler handler, Microsoft.Maui.Controls.WebView webView)
    {
        IWebViewDelegate? platformWebView = handler.PlatformView as IWebViewDelegate;
        var source = webView.Source;

        if (source != null && platformWebView != null)
        {
            // For a SecureWebView with a URL source, a new client is installed after this load and
            // the URL is loaded again with the headers.
            source.Load(platformWebView);

            UpdateCanGoBackForward(handler.PlatformView, webView);

            if (webView is not SecureWebView secureWebView)
                return;

            if (webView.Source is not UrlWebViewSource urlSource)
                return;

            // Missing headers become an empty dictionary, so the client skips merging headers.
            var headers = secureWebView.Headers ?? new Dictionary<string, string>();
            var customMauiWebViewClient = new CustomMauiWebViewClient(handler, headers);
            customMauiWebViewClient.AddressChanged += OnUrlChanged;
            handler.PlatformView.SetWebViewClient(customMauiWebViewClient);
            handler.PlatformView.LoadUrl(urlSource.Url, headers);
        }
        else
        {
            // With no source or no delegate the blank page is loaded, which OnUrlChanged later
            // treats as empty history.
            handler.PlatformView.LoadUrl(BlankPage);
        }
    }
    private void OnUrlChanged(string? url)
    {
        if (VirtualView is SecureWebView secureWebView && PlatformView is not null)
        {
            var historyList = PlatformView.CopyBackForwardList();

            // The PageView always has an Index number of 0
            // GoBack/GoForward, the first page in the history is "about:blank", 
            // and there is actually no content on this page,
            // So the CanGoBack and CanGoForward functions must be modified.
            if (historyList is not null && historyList.CurrentIndex == 1 && historyList.GetItemAtIndex(0)?.Url == BlankPage)
            {
                // For history [about:blank, page] at index 1 this gives false even though the
                // platform view could go back.
                secureWebView.CustomCanGoBack = false;
            }
            else
            {
                secureWebView.CustomCanGoBack = PlatformView.CanGoBack();
            }

            // Forward navigation is taken from the platform view unchanged.
            secureWebView.CustomCanGoForward = PlatformView.CanGoForward();
            
            secureWebView.NotifyUpdateCanGoBackForward();
        }
    }

    private void UpdateCanGoBackForward(WebView platformWebView, IWebView? webView)
    {
        if (webView == null || platformWebView == null)
        {
            return;
        }
        // These standard values are set once after each Source load; later navigation updates only
        // the custom properties through OnUrlChanged.
        webView.CanGoBack = platformWebView.CanGoBack();
        webView.CanGoForward = platformWebView.CanGoForward();
    }

    protected override void DisconnectHandler(WebView platformView)
    {
        // Removing the subscription stops a client that outlives this handler from calling
        // OnUrlChanged.
        if (platformView.WebViewClient is CustomMauiWebViewClient webViewClient)
            webViewClient.AddressChanged -= OnUrlChanged;
        base.DisconnectHandler(platformView);
    }

    /// <summary>
    /// Starts from the default WebView mapper and overrides only Source, so every other property
    /// keeps its default mapping.
    /// </summary>
    private static readonly IPropertyMapper<Microsoft.Maui.Controls.WebView, WebViewHandler> CustomMapper =
        new PropertyMapper<Microsoft.Maui.Controls.WebView, WebViewHandler>(WebViewHandler.Mapper)
        {
            ["Source"] = MapSource,
        };
}

class CustomMauiWebViewClient : MauiWebViewClient
{
    readonly Dictionary<string, string> _headers;
    public CustomMauiWebViewClient(WebViewHandler handler, Dictionary<string, string> headers) : base(handler)
    {
        _headers = headers;
    }
    public delegate void AddressChangedEventHandler(string? url);
    public event AddressChangedEventHandler AddressChanged;

    public override WebResourceResponse? ShouldInterceptRequest(WebView? view, IWebResourceRequest? request)
    {
        // Headers from the SecureWebView are added to the request's header dictionary only for
        // keys it lacks, so request values win on duplicates; the base handles the request in both
        // branches.
        if (_headers != null && _headers.Count > 0)
        {
            IDictionary<string, string> headers = request.RequestHeaders ?? new Dictionary<string, string>();
            foreach (var pair in _headers)
            {
                if (!headers.ContainsKey(pair.Key))
                    headers[pair.Key] = pair.Value;
            }

            return base.ShouldInterceptRequest(view, request);
        }

        return base.ShouldInterceptRequest(view, request);
    }

    public override void DoUpdateVisitedHistory(WebView? view, string? url, bool isReload)
    {
        base.DoUpdateVisitedHistory(view, url, isReload);
        // Reports the view's current Url rather than the url argument.
        AddressChanged?.Invoke(view?.Url);
    }

}

class DownloadListener : global::Java.Lang.Object, global::Android.Webkit.IDownloadListener
{
    public void OnDownloadStart(string? url, string? userAgent, string? contentDisposition, string? mimetype, long contentLength)
    {
        // The download URL is opened with a view intent for another app to handle; if there is no
        // current activity, nothing is started.
        var intent = new Intent(Intent.ActionView);
        intent.SetData(global::Android.Net.Uri.Parse(url));
        intent.AddFlags(ActivityFlags.NewTask);

        // Start the selected activity
        Microsoft.Maui.ApplicationModel.Platform.CurrentActivity?.StartActivity(intent);
    }
}
