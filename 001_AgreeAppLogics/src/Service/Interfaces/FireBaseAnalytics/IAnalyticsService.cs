/*
 * Records analytics events: screen views, user actions, seal creation and deletion, logins,
 * shares, and user properties.
 */
namespace AgreeApp.Logics.Service.Interfaces.FireBaseAnalytics
{
    public interface IAnalyticsService
    {
        void LogScreenView(string pageName);
        void LogUserAction(string screenName, string uiName);
        void LogCreateSeal(string method);
        void LogDeleteSeal(int deletedCount);
        void LogLogin(string method);
        void LogShare(string contentType, string itemId);
        void SetUserProperty(string propertyName, string value);
    }
}
