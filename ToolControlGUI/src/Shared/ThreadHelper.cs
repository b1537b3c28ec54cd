using System;
using System.Windows;
using System.Windows.Threading;
using ToolControlOperations;

namespace ToolControlGUI.Shared
{
    public class ThreadHelper : BaseThreadHelper
    {
        /// <summary>
        /// Runs func on the UI thread and returns its result; what func throws is thrown again on the
        /// calling thread.
        /// </summary>
        public static T LaunchOnUIThreadWithExceptionsOnCallingThread<T>(Func<T> func)
        {
            Dispatcher dispatcher = Application.Current?.Dispatcher;
            return dispatcher is null || dispatcher.CheckAccess() ? func() : dispatcher.Invoke(func);
        }

        public static void LaunchOnUIThreadWithExceptionsOnCallingThread(Action action)
        {
            LaunchOnUIThreadWithExceptionsOnCallingThread(() =>
            {
                action();
                return true;
            });
        }
    }
}
