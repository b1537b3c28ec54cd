using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;

namespace ToolControlOperations
{
    /// <summary>
    /// Runs work on the WPF dispatcher thread, which owns the bound collection views.
    /// </summary>
    public class BaseThreadHelper
    {
        /// <summary>
        /// Refreshes the view on the UI thread, then runs afterRefresh there. With wait the call
        /// returns once that has run; else it only queues it. On the UI thread itself it runs at once.
        /// </summary>
        public static void RefreshOnUIThread(ICollectionView view, bool wait = false, Action afterRefresh = null)
        {
            void Refresh()
            {
                view.Refresh();
                afterRefresh?.Invoke();
            }

            Dispatcher dispatcher = Application.Current?.Dispatcher;
            if (dispatcher is null || dispatcher.CheckAccess())
                Refresh();
            else if (wait)
                dispatcher.Invoke(Refresh);
            else
                dispatcher.BeginInvoke((Action)Refresh);
        }
    }
}
