/*
 * Registers two extra steps on the shared MAUI handler mappers. They run after the default mapping
 * of a WebView's Source and of an Entry's ReturnCommand. Each call appends another entry to the
 * mapper it targets.
 */
using Android.Graphics;
using Android.Views.InputMethods;
using Android.Webkit;
using AndroidX.AppCompat.Widget;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Handlers.Compatibility;

namespace AgreeAppMaui.Platforms.Android.Markup.Handlers;

public class CustomHandler
{
    public static void AppendWebViewPdfSource()
    {
        // Runs every time a WebView's Source is mapped, after the built-in Source mapping.
        Microsoft.Maui.Handlers.WebViewHandler.Mapper.AppendToMapping(nameof(Microsoft.Maui.IWebView.Source), AppendWebviewSource);

        void AppendWebviewSource(Microsoft.Maui.Handlers.IWebViewHandler handler, Microsoft.Maui.IWebView view)
        {
            var androidWebView = handler?.PlatformView;
            if (androidWebView == null || view == null)
            {
                return;
            }

            // Only URL sources are handled; HTML or other sources keep the default settings.
            if (view.Source is not UrlWebViewSource urlWebViewSource)
            {
                return;
            }

            var url = urlWebViewSource.Url;
            // The settings and client below change only for URLs containing one of the two
            // agreement PDF addresses; every other page keeps the stock WebView setup.
            if (url.Contains("https://www.sign-service.example/order/pdf/agreement.pdf") || url.Contains("https://www.sign-service.example/order/pdf/en/agreement.pdf"))
            {
                var webSettings = androidWebView?.Settings;
                
                if (webSettings == null)
                {
                    return;
                }
                
                webSettings.JavaScriptEnabled = true; // Bật JavaScript
                webSettings.AllowFileAccess = true; // Cho phép truy cập tệp
                webSettings.AllowFileAccessFromFileURLs = true;
                webSettings.AllowUniversalAccessFromFileURLs = true; // Cho phép truy cập nội dung từ file URLs
                // Replaces the WebView's client with CustomWebClient, but only for these PDF
                // pages.
                androidWebView!.SetWebViewClient(new CustomWebClient());
            }
        }
    }

    public static void AppendEntryReturnCommand()
    {
        // Hooks the platform EditText each time an Entry's ReturnCommand is mapped.
        Microsoft.Maui.Handlers.EntryHandler.Mapper.AppendToMapping(nameof(Microsoft.Maui.IEntry.ReturnCommand), AppendEntryReturnCommand);

        void AppendEntryReturnCommand(Microsoft.Maui.Handlers.IEntryHandler handler, Microsoft.Maui.IEntry entry)
        {
            var editText = handler.PlatformView;
            if (editText is not null)
            {
                //to avoid multiple subscription
                editText.EditorAction -= PlatformView_EditorAction;
                editText.EditorAction += PlatformView_EditorAction;
            }

            void PlatformView_EditorAction(object? sender, global::Android.Widget.TextView.EditorActionEventArgs e)
            {
                //check if this is the return key; Android maps the return key to ime.actionDone in the xml so we are listening for "Done"; 
                if (e.ActionId.Equals(ImeAction.Done))
                {
                    if (handler?.VirtualView is Microsoft.Maui.Controls.Entry fe && fe.IsFocused)
                    {
                        fe.Unfocus();
                    }
                }
            }
        }
    }
}
