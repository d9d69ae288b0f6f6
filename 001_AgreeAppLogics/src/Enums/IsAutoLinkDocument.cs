/*
 * Switch for automatic document storage: 0 off, 1 on.
 */
namespace AgreeApp.Logics.Enums
{
    public enum IsAutoLinkDocument
    {
        AutomaticStorageOff = 0,
        AutomaticStorageOn = 1,
    }
}
