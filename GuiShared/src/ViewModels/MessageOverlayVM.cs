using System;

namespace GuiShared.ViewModels
{
    /// <summary>
    /// A message with an OK button; OK, or the timeout, closes it and then runs closedCallback.
    /// </summary>
    public class MessageOverlayVM : AbstractOverlayVM
    {
        private readonly Action mClosedCallback;

        public string Message { get; }

        public MessageOverlayVM(string message, IDisplayManagerBase info, Action closedCallback = null, int timeoutSeconds = 0)
            : base(info, timeoutSeconds)
        {
            Message = message;
            mClosedCallback = closedCallback;
        }

        public void Ok() => Close(mClosedCallback);

        protected override void OnTimeout() => Ok();
    }
}
