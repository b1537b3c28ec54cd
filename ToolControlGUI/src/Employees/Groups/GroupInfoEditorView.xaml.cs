/*
 * Code-behind for the group info editor view; it only loads the XAML markup, and all behaviour
 * lives in GroupInfoEditorVM and the XAML bindings.
 */
using Common;
using GuiShared.Events;
using System.Media;
using ToolControlGUI.Locations;
using GuiShared.ViewModels;
using ToolControlSystem.LocalizedText;
using ToolControlSystem.Wcf;
using ToolControlSystem.DisplayClasses;
using ToolControlSystem.Enums;
using System.Windows;
using Database;
using Database.Getters;
using System.Data.Common;
using ToolControlGUI.Shared;
using ToolControlGUI.AdminClient;

namespace ToolControlGUI.Employees.Groups
{
	/// <summary>
	/// Interaction logic for GroupInfoEditorView.xaml
	/// </summary>
  public partial class GroupInfoEditorView 
	{
		public GroupInfoEditorView()
		{
			this.InitializeComponent();
		}
	}
}
