/*
 * Callback that receives rendered page bitmaps as a params array.
 */
using Android.Graphics;

namespace AgreeAppMaui.Platforms.Android.Markup.Renderer.PdfViews.PdfLibrarys.Pdfs;

public interface IOnPdfPageRenderListener
{
    void OnRendered(params Bitmap[] bitmaps);
}
