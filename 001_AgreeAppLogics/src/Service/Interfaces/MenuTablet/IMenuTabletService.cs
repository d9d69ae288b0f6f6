/*
 * Subscribes and unsubscribes flyout UI update actions through a Prism SubscriptionToken, and
 * requests updates with a string message.
 */
using Prism.Events;
using System;

namespace AgreeApp.Logics.Service.Interfaces.MenuTablet
{
    public interface IMenuTabletService
    {
        SubscriptionToken SubscribeUpdateUIFlyout(Action<string> actionUpdateUIFlyout);

        void UnsubscribeUpdateUIFlyout(SubscriptionToken subscriptionToken);

        void RequestUpdateUIFlyout(string messageUpdateUIFlyout);
    }
}
