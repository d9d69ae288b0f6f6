/*
 * Reports the main display's size, either in raw pixels or divided by display density to give
 * density-independent units, reading the current display info on each get.
 */
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Implements.Common
{
    public class DeviceInfoService : IDeviceInfoService
    {
        public Size DpSize
        {
            get
            {
                var info = DeviceDisplay.MainDisplayInfo;
                // Dividing by density converts pixels to units; for example, 1080 by 2400 pixels
                // at density 2.75 gives about 392.7 by 872.7.
                return new Size(info.Width / info.Density, info.Height / info.Density);
            }
        }

        public Size Pxsize
        {
            get
            { 
                var info = DeviceDisplay.MainDisplayInfo;
                return new Size(info.Width, info.Height);
            }
        }
    }
}
