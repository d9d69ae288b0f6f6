/*
 * The three kinds of change a Singtures update can report.
 */
namespace AgreeAppMaui.Platforms.Android.Markup.Renderer.PdfViews.PdfLibrarys.Views;

public enum SingturesChangedState
{
    Add,
    Remove,
    Update
}
