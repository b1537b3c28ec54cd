using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Windows;
using Common.EventAggregator.Events;
using Database;
using Database.Getters;
using GuiShared.Events;
using GuiShared.ViewModels;
using ToolControlGUI.Employees.Groups;
using ToolControlSystem.Wcf;

namespace ToolControlGUI
{
    /// <summary>
    /// The main window: the list of groups, the group editor, and the overlay area above them.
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
            EditorArea.DataContext = new GroupMainEditorVM(mInfo);
            mInfo.EventManager.GetEvent<GroupUpdateEvent>().Subscribe(LoadGroups, ThreadOption.UIThread, true);
            LoadGroups(-1);
            EditorArea.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Reloads the list of groups and selects the one with the given id, as after it was stored.
        /// </summary>
        private void LoadGroups(int selectedGroupId)
        {
            List<WcfGroup> groups;
            using (DbConnection conn = DalFactory.GetDbConnection(mInfo.DbConnectionString))
            {
                conn.Open();
                groups = new WcfGroupGetter(conn).GetAll();
            }
            GroupList.ItemsSource = groups;
            GroupList.SelectedItem = groups.FirstOrDefault(g => g.Id == selectedGroupId);
        }

        private void OnMessageOk(object sender, RoutedEventArgs e) => ((MessageOverlayVM)((FrameworkElement)sender).DataContext).Ok();

        private void OnDialogYes(object sender, RoutedEventArgs e) => ((DialogOverlayVM)((FrameworkElement)sender).DataContext).Answer(true);

        private void OnDialogNo(object sender, RoutedEventArgs e) => ((DialogOverlayVM)((FrameworkElement)sender).DataContext).Answer(false);
    }
}
