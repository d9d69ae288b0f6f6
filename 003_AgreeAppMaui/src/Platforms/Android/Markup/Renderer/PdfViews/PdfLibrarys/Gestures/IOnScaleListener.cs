/*
 * Listener contracts for pinch scaling, with factor and focus point, and for single and double
 * taps at a point.
 */
namespace AgreeAppMaui.Platforms.Android.Markup.Renderer.PdfViews.PdfLibrarys.Gestures;

public interface IOnScaleListener
{
    void OnScale(float scaleFactor, float focusX, float focusY);
}


public interface IOnTapListener
{
    void OnSingleTap(float x, float y);

    void OnDoubleTap(float x, float y);
}
