/*
 * Shows one tickable row per tool status, each pre-ticked from the notification's email and text
 * arrays. Confirm writes the ticked statuses back into that same notification object and hands it
 * to the callback through Close. Cancel and timeout share a single close path that skips the
 * callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using GuiShared.ViewModels;
using ToolControlOperations;
using ToolControlSystem.Enums;
using ToolControlSystem.Wcf;

namespace ToolControlGUI.Subscriptions.Notifications
{
    /// <summary>
    /// Edits which tool events a notification sends by email and by text; confirm calls back with the
    /// edited notification, cancel only closes. While text notifications are retired
    /// (sunsetTextNotifications) no text event can be chosen.
    /// </summary>
    public class EditNotificationVM : AbstractOverlayVM
    {
        public class EventChoice
        {
            public ToolStatuses Status { get; set; }
            public bool Email { get; set; }
            public bool Text { get; set; }
        }

        private readonly Action<WcfNotificationUpdate> mOnConfirm;
        private readonly WcfNotificationUpdate mNotification;

        public EditNotificationVM(IDisplayManagerInfo info, Action<WcfNotificationUpdate> onConfirm, WcfNotificationUpdate notification, bool sunsetTextNotifications)
            : base(info, 0)
        {
            mOnConfirm = onConfirm;
            mNotification = notification;
            SunsetTextNotifications = sunsetTextNotifications;
            // Enum.GetValues yields the statuses in declared order, so the rows read Out, Loaned,
            // UnaccountedFor. For a null array, null == true is false, so every box of that kind
            // starts unticked.
            Events = Enum.GetValues<ToolStatuses>().Select(s => new EventChoice
            {
                Status = s,
                Email = notification.EmailEvents?.Contains(s) == true,
                Text = notification.TextEvents?.Contains(s) == true
            }).ToList();
            ConfirmCommand = new SimpleCommand { ExecuteDelegate = x => Confirm() };
            CancelCommand = new SimpleCommand { ExecuteDelegate = x => OnTimeout() };
        }

        public List<EventChoice> Events { get; }

        public bool SunsetTextNotifications { get; }

        public ICommand ConfirmCommand { get; }

        public ICommand CancelCommand { get; }

        private void Confirm()
        {
            mNotification.EmailEvents = Events.Where(e => e.Email).Select(e => e.Status).ToArray();
            // The sunset check sits inside the filter, so text ticks are dropped rather than
            // saved. If Out is ticked for text while texts are retired, TextEvents becomes an
            // empty array and SendText turns false.
            mNotification.TextEvents = Events.Where(e => e.Text && !SunsetTextNotifications).Select(e => e.Status).ToArray();
            Close(() => mOnConfirm(mNotification));
        }

        protected override void OnTimeout() => Close(null);
    }
}
