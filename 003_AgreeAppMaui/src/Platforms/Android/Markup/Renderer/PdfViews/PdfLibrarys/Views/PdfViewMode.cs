namespace AgreeAppMaui.Platforms.Android.Markup.Renderer.PdfViews.PdfLibrarys.Views;
/// <summary>
/// Chooses whether pages keep their pixel size or scale to the view width.
/// </summary>
public enum PdfViewMode
{
    /// <summary>
    /// Will render the pdf with its original device pixel width and height
    /// </summary>
    ORIGINAL,

    /// <summary>
    /// Will render the pdf to fit the width of the view and make the pdf height to adjust according to its specified aspect ratio
    /// </summary>
    FIT_WIDTH
}
