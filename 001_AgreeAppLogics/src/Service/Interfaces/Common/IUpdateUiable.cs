/*
 * Lets a UI element take a new ImageSource to show.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace AgreeApp.Logics.Service.Interfaces.Common
{
    public interface IUpdateUIable
    {
        void UpdateImage(ImageSource newSource);
    }
}
