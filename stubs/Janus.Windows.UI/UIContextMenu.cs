// Stand-in for the Janus context menu of the command bars (not served on NuGet): its commands shown in a WinForms ContextMenuStrip on the controls the command manager gives it to; Popup is raised as it opens.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Janus.Windows.UI.CommandBars
{
	public class UIContextMenu : Component, ISupportInitialize
	{
		private ContextMenuStrip m_strip;

		public UICommandCollection Commands { get; } = new UICommandCollection();

		public UICommandManager CommandManager { get; set; }

		public string Key { get; set; }

		public InheritableBoolean UseThemes { get; set; }

		public VisualStyle VisualStyle { get; set; }

		public event EventHandler Popup;

		// the control the menu was last opened on
		public System.Windows.Forms.Control SourceControl
		{
			get { return m_strip != null ? m_strip.SourceControl : null; }
		}

		// the menu strip, filled with the commands each time it opens (their text, shortcut and visibility from the manager's command of that key)
		internal ContextMenuStrip Strip
		{
			get
			{
				if (m_strip == null)
				{
					m_strip = new ContextMenuStrip();
					m_strip.Opening += (sender, e) =>
					{
						Popup?.Invoke(this, EventArgs.Empty);
						Fill();
					};
				}
				return m_strip;
			}
		}

		private void Fill()
		{
			m_strip.Items.Clear();
			foreach (UICommand item in Commands)
			{
				if (item.CommandType == CommandType.Separator)
				{
					m_strip.Items.Add(new ToolStripSeparator());
					continue;
				}

				UICommand command = CommandManager != null ? CommandManager.Commands.Find(c => c.Key == item.Key) ?? item : item;
				var menuItem = new ToolStripMenuItem(command.Text) { ShortcutKeys = (Keys)command.Shortcut, Visible = command.IsVisible };
				menuItem.Click += (sender, e) => CommandManager?.OnCommandClick(command);
				m_strip.Items.Add(menuItem);
			}
		}

		public void Show(Control control, System.Drawing.Point position)
		{
			Strip.Show(control, position);
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}

	public class UIContextMenuCollection : System.Collections.Generic.List<UIContextMenu>
	{
	}

	public delegate void CommandEventHandler(object sender, CommandEventArgs e);

	public class CommandEventArgs : EventArgs
	{
		public CommandEventArgs(UICommand command)
		{
			Command = command;
		}

		public UICommand Command { get; private set; }
	}
}
