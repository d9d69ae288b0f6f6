/*
 * Page that exposes a settable AbsoluteLayout used as its popup view.
 */
using Microsoft.Maui.Controls;

namespace AgreeApp.Logics.Service.Implements.Loading
{
    public interface ITabbedPage
    {
        AbsoluteLayout PopupView { get; set; }
    }
}
