/*
 * Holds one bindable flag telling a view whether to show a notification; SetProperty raises a
 * change only when the new value differs.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Views.Styles;
using AgreeApp.Views.Util;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Prism.Mvvm;

namespace AgreeApp.Views.Model.DocumentManagement
{
    public class NotificationModel : BindableBase
    {
        private bool _visibleNotification;

        public bool VisibleNotification
        {
            get => _visibleNotification;
            set => SetProperty(ref _visibleNotification, value);
        }
    }
}
