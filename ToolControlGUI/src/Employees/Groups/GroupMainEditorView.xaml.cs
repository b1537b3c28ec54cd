/*
 * Code-behind for the group main editor view; it only loads the XAML markup, and the editing logic
 * sits in GroupMainEditorVM.
 */
using Common;
using System.Media;
using ToolControlGUI.Locations;
using GuiShared.GuiUpdaters;
using ToolControlSystem.LocalizedText;
using ToolControlSystem.Wcf;
using ToolControlSystem.DisplayClasses;
using ToolControlSystem.Enums;
using System.Windows;
using System.Windows.Controls;
using ToolControlSystem.Interfaces;
using GuiShared.Events;

namespace ToolControlGUI.Employees.Groups
{
	/// <summary>
	/// Interaction logic for GroupMainEditorView.xaml
	/// </summary>
  public partial class GroupMainEditorView 
	{
		public GroupMainEditorView()
		{
			this.InitializeComponent();
		}
	}
}
