/*
 * The four display states a view moves through, Empty to DrawingSingture.
 */
namespace AgreeAppMaui.Platforms.Android.Markup.Renderer.PdfViews.PdfLibrarys.Views;

public enum StateView
{
    Empty,

    Loading,

    Showning,

    DrawingSingture,
}
