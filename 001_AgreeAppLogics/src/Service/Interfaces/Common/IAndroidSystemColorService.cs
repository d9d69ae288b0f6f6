/*
 * Sets the Android status bar to a given color, and sets the background.
 */
using Microsoft.Maui.Graphics;

namespace AgreeApp.Logics.Service.Interfaces.Common
{
    public interface IAndroidSystemColorService
    {
        void SetStatusBar(Color color);

        void SetBackground();
    }
}
