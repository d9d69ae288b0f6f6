/*
 * Wraps a Prism MenuTabletEvent from the EventAggregator so callers can publish flyout-update
 * messages as strings, and subscribe to or unsubscribe from them by token.
 */
using AgreeApp.Logics.Service.Interfaces.MenuTablet;
using AgreeApp.Logics.Util;
using Prism.Events;
using System;

namespace AgreeApp.Logics.Service.Implements.MenuTablet
{
    public class MenuTabletService : IMenuTabletService
    {
        private MenuTabletEvent _menuTabletEvent;

        public MenuTabletService(EventAggregator eventAggregator) 
        {
            _menuTabletEvent = eventAggregator.GetEvent<MenuTabletEvent>();
        }

        public void RequestUpdateUIFlyout(string messageUpdateUIFlyout)
        {
            // On non-tablet devices the message is dropped, so subscribers are never notified
            // there.
            if(CommonUtilities.IsTablet)
                _menuTabletEvent.Publish(messageUpdateUIFlyout);
        }

        public SubscriptionToken SubscribeUpdateUIFlyout(Action<string> actionUpdateUIFlyout)
        {
            return _menuTabletEvent.Subscribe(actionUpdateUIFlyout);
        }

        public void UnsubscribeUpdateUIFlyout(SubscriptionToken subscriptionToken)
        {
            _menuTabletEvent.Unsubscribe(subscriptionToken);
        }
    }
}
