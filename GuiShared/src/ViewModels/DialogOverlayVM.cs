using System;

namespace GuiShared.ViewModels
{
    /// <summary>
    /// A yes/no question; the answer closes it and goes to onAnswer. The timeout answers no.
    /// </summary>
    public class DialogOverlayVM : AbstractOverlayVM
    {
        private readonly Action<bool> mOnAnswer;

        public string Message { get; }

        public DialogOverlayVM(string message, IDisplayManagerBase info, Action<bool> onAnswer, int timeoutSeconds = 0)
            : base(info, timeoutSeconds)
        {
            Message = message;
            mOnAnswer = onAnswer;
        }

        public void Answer(bool yes) => Close(() => mOnAnswer?.Invoke(yes));

        protected override void OnTimeout() => Answer(false);
    }
}
