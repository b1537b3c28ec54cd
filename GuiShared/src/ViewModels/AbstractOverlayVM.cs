using System;
using System.Threading;

namespace GuiShared.ViewModels
{
    /// <summary>
    /// A view model shown in the program's overlay area until it closes. With a timeout it closes by
    /// itself after that many seconds, on the thread it was launched on.
    /// </summary>
    public abstract class AbstractOverlayVM
    {
        protected readonly IDisplayManagerBase mInfo;
        private readonly int mTimeoutSeconds;
        private Timer mTimer;
        private bool mClosed;

        protected AbstractOverlayVM(IDisplayManagerBase info, int timeoutSeconds)
        {
            mInfo = info;
            mTimeoutSeconds = timeoutSeconds;
        }

        public void Launch()
        {
            mInfo.LaunchOverlay(this);
            if (mTimeoutSeconds > 0)
            {
                SynchronizationContext context = SynchronizationContext.Current;
                mTimer = new Timer(_ =>
                {
                    if (context is null)
                        OnTimeout();
                    else
                        context.Post(x => OnTimeout(), null);
                }, null, mTimeoutSeconds * 1000, Timeout.Infinite);
            }
        }

        protected abstract void OnTimeout();

        /// <summary>
        /// Takes the overlay down, then runs whenClosed; only the first call does anything.
        /// </summary>
        protected void Close(Action whenClosed)
        {
            lock (this)
            {
                if (mClosed)
                    return;
                mClosed = true;
            }
            mTimer?.Dispose();
            mInfo.CloseOverlay(this);
            whenClosed?.Invoke();
        }
    }
}
