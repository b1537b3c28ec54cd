namespace ToolControlGUI.Subscriptions.Notifications
{
    /// <summary>
    /// Interaction logic for NotificationsControlView.xaml
    /// </summary>
    public partial class NotificationsControlView
    {
        /// <summary>
        /// Code-behind only; all behaviour lives in the view model.
        /// </summary>
        public NotificationsControlView()
        {
            InitializeComponent();
        }
    }
}
