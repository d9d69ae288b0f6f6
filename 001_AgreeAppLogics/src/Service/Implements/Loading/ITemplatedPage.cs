/*
 * Page exposing a settable AbsoluteLayout template container and a settable content view.
 */
using Microsoft.Maui.Controls;

namespace AgreeApp.Logics.Service.Implements.Loading
{
    public interface ITemplatedPage
    {
        AbsoluteLayout TemplateContainer { get; set; }
        View Content { get; set; }
    }
}
