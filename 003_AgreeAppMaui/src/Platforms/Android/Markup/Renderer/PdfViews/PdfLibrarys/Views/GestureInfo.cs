/*
 * Groups the gesture objects for one PdfView. The constructor builds the tap, gesture and scale
 * managers, each bound to that view, and attaches the double-tap listener to the compat gesture
 * detector. Flinging is a flag that other code can set and read.
 */
using Android.Content;
using Android.Views;
using AgreeAppMaui.Platforms.Android.Markup.Renderer.PdfViews.PdfLibrarys.Gestures;
using AndroidX.Core.View;

namespace AgreeAppMaui.Platforms.Android.Markup.Renderer.PdfViews.PdfLibrarys.Views;
public class GestureInfo
{
    public GestureDetector.IOnDoubleTapListener OnDoubleTapListener { get; private set; }
    public GestureManager GestureManager { get; private set; }
    public GestureDetectorCompat GestureDetectorCompat { get; private set; }
    public ScaleGestureDetector ScaleDetector { get; private set; }
    public bool Flinging { get; set; } = false;

    public GestureInfo(PdfView pdfView)
    {
        OnDoubleTapListener = new TapManager(pdfView);
        GestureManager = new GestureManager(pdfView);
        GestureDetectorCompat = new GestureDetectorCompat(pdfView.Context, GestureManager);
        GestureDetectorCompat.SetOnDoubleTapListener(OnDoubleTapListener);
        ScaleDetector = new ScaleGestureDetector(pdfView.Context, new ScaleManager(pdfView));
    }
}
