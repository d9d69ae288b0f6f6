/*
 * Push notification categories: Documents is 0 and the default, Promotions is 1.
 */
namespace AgreeApp.Logics.Enums
{
    public enum PushNotificationsCategory
    {
        Documents = 0,
        Promotions = 1
    }
}
