using Microsoft.Maui.Controls;

namespace AgreeApp.Logics.Service.Implements.Loading
{
    /// <summary>
    /// Hosts a dialog view inside the overlay of a page or popup.
    /// </summary>
    public class DialogContainer : ContentView
    {
        public bool IsPopupContent { get; set; }

        public bool IsPageContent { get; set; }
    }
}
