/*
 * Parameterless callback reporting that a PDF load has completed.
 */
namespace AgreeAppMaui.Platforms.Android.Markup.Renderer.PdfViews.PdfLibrarys.Pdfs;

public interface IOnPdfLoadListener
{
    void OnLoaded();
}
