using Android.Graphics;
using Android.Webkit;
using Android.Widget;
using WebView = Android.Webkit.WebView;

namespace AgreeAppMaui.Platforms.Android.Markup.Handlers;

class CustomWebClient : WebViewClient
{
	private string _titleWebViewContentEmpty = "about:blank";
	private bool _reloadAttempted;

	public override void OnPageFinished(WebView? view, string? url)
	{
		base.OnPageFinished(view, url);

		if (view == null)
			return;

		// Only the two agreement PDF addresses get a reload check; any other finished page is left
		// as it is.
		if (url != null && url.Contains("https://www.sign-service.example/order/pdf/agreement.pdf") || (url != null && url.Contains("https://www.sign-service.example/order/pdf/en/agreement.pdf")))
		{
			// A blank title or zero content height means the PDF rendered nothing, so the same URL
			// is loaded again once.
			if (view.Title!.Equals(_titleWebViewContentEmpty) || view.ContentHeight == 0)
			{
				if (!_reloadAttempted)
				{
					_reloadAttempted = true;
					view.LoadUrl(url);
				}
			}
			else
			{
				_reloadAttempted = false;
			}
		}
	}
}
