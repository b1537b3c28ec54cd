using System.Windows;
using GuiShared.ViewModels;

namespace ToolControlGUI
{
    /// <summary>
    /// The main window: the editor, and the overlay area above it.
    /// </summary>
    public partial class MainWindow : Window
    {
        private readonly DisplayManager mInfo;

        public MainWindow(DisplayManager info)
        {
            mInfo = info;
            DataContext = info;
            InitializeComponent();
        }

        public void ShowEditor()
        {
            EditorArea.Visibility = Visibility.Visible;
        }

        private void OnMessageOk(object sender, RoutedEventArgs e) => ((MessageOverlayVM)((FrameworkElement)sender).DataContext).Ok();

        private void OnDialogYes(object sender, RoutedEventArgs e) => ((DialogOverlayVM)((FrameworkElement)sender).DataContext).Answer(true);

        private void OnDialogNo(object sender, RoutedEventArgs e) => ((DialogOverlayVM)((FrameworkElement)sender).DataContext).Answer(false);
    }
}
