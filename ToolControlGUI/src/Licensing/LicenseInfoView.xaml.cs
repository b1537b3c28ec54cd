namespace ToolControlGUI.Licensing
{
    /// <summary>
    /// Interaction logic for LicenseInfoView.xaml
    /// </summary>
    public partial class LicenseInfoView
    {
        /// <summary>
        /// Code-behind only; behaviour is in the bound view model.
        /// </summary>
        public LicenseInfoView()
        {
            InitializeComponent();
        }
    }
}
