/*
 * Device size given in two units, DpSize and Pxsize.
 */
using Microsoft.Maui.Graphics;

namespace AgreeApp.Logics.Service.Interfaces.Common
{
    public interface IDeviceInfoService
    {
        Size DpSize { get; }
        Size Pxsize { get; }
    }
}
