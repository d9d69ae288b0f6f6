/*
 * Ends the application through a single ExitApp call.
 */
namespace AgreeApp.Logics.Service.Interfaces.Common
{
    public interface ICloseApplication
    {
        void ExitApp();
    }
}
