using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using SelsaRen.Comply.Gui.Shared.Controls;
using SelsaRen.Comply.Shared;

namespace SelsaRen.Comply.Gui.Filter
{
	/// <summary>
	/// Picks a name from ServerObjectBrowserControlViewModel's list: a server box, the names, and an
	/// insert button that hands the chosen name on.
	/// </summary>
	public class ServerObjectBrowserControl : BaseComplyControl<ServerObjectBrowserControlViewModel>
	{
		private readonly ComboBox m_serversComboBox = new ComboBox();
		private readonly ListBox m_namesListBox = new ListBox();

		public event EventHandler<EventArgs<string>> ValueInserted;

		public ServerObjectBrowserControl()
		{
			var insertButton = new Button { Content = "Insert" };
			insertButton.Click += InsertButton_Click;
			var panel = new DockPanel();
			DockPanel.SetDock(m_serversComboBox, Dock.Top);
			DockPanel.SetDock(insertButton, Dock.Bottom);
			panel.Children.Add(m_serversComboBox);
			panel.Children.Add(insertButton);
			panel.Children.Add(m_namesListBox);
			Content = panel;
		}

		protected override void ControlInitialize()
		{
			DataContext = Model;
			m_serversComboBox.DisplayMemberPath = "FullName";
			m_serversComboBox.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("Servers"));
			m_serversComboBox.SetBinding(Selector.SelectedItemProperty, new Binding("CurrentServerId") { Mode = BindingMode.TwoWay });
			m_namesListBox.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("Names"));
			Model.CurrentServerId = Model.Servers.FirstOrDefault();
		}

		private void InsertButton_Click(object sender, RoutedEventArgs e)
		{
			if (ValueInserted != null && m_namesListBox.SelectedItem != null)
			{
				ValueInserted(this, new EventArgs<string>((string)m_namesListBox.SelectedItem));
			}
		}
	}
}
