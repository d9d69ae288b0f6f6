/*
 * One item in a list of notices; only IsUnread raises change notifications, and it starts true, so
 * a new notice reads as unread until it is set false.
 */
using System;
using Prism.Mvvm;

namespace AgreeApp.Views.Model.Notices
{
    public class NoticeModel : BindableBase
    {
        public string Id { get; set; }

        public string Title { get; set; }

        public string Url { get; set; }

        public DateTime? PostDateTime { get; set; }

        private bool _isUnread = true;
        public bool IsUnread
        {
            get => _isUnread;
            set => SetProperty(ref _isUnread, value); 
        }
    }
}
