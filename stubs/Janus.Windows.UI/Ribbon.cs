// Stand-in for the Janus ribbon (not served on NuGet): a ToolStrip showing the commands of its tabs' groups as buttons, with their shortcuts.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.Ribbon
{
	public enum CommandSizeStyle
	{
		Default,
		Small,
		Large
	}

	public enum Office2007ColorScheme
	{
		Default,
		Custom
	}

	public delegate void CommandEventHandler(object sender, CommandEventArgs e);

	public class CommandEventArgs : EventArgs
	{
		public CommandEventArgs(CommandBase command)
		{
			Command = command;
		}

		public CommandBase Command { get; private set; }
	}

	public class SuperTipSettings
	{
		public object ImageListProvider { get; set; }
	}

	public class SuperTipComponent
	{
		public int AutoPopDelay { get; set; }
		public Color BackColor { get; set; }
		public Font Font { get; set; }
		public Color FooterForeColor { get; set; }
		public Color ForeColor { get; set; }
		public ImageList ImageList { get; set; }
	}

	public class ControlBoxMenu
	{
		private readonly SuperTipSettings m_superTipSettings = new SuperTipSettings();

		public SuperTipSettings SuperTipSettings
		{
			get { return m_superTipSettings; }
		}
	}

	public abstract class CommandBase : Component
	{
		private readonly SuperTipSettings m_superTipSettings = new SuperTipSettings();
		private string m_text;
		private Image m_image;
		private bool m_enabled = true;
		private bool m_visible = true;

		internal event EventHandler Changed;

		public string Key { get; set; }

		public string Name { get; set; }

		public SuperTipSettings SuperTipSettings
		{
			get { return m_superTipSettings; }
		}

		public string Text
		{
			get { return m_text; }
			set { m_text = value; OnChanged(); }
		}

		public Image Image
		{
			get { return m_image; }
			set { m_image = value; OnChanged(); }
		}

		public bool Enabled
		{
			get { return m_enabled; }
			set { m_enabled = value; OnChanged(); }
		}

		public bool Visible
		{
			get { return m_visible; }
			set { m_visible = value; OnChanged(); }
		}

		protected void OnChanged()
		{
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}
	}

	public class ButtonCommand : CommandBase
	{
		private bool m_checked;

		public event CommandEventHandler Click;

		public Shortcut Shortcut { get; set; }

		public CommandSizeStyle SizeStyle { get; set; }

		public bool CheckOnClick { get; set; }

		public bool Checked
		{
			get { return m_checked; }
			set { m_checked = value; OnChanged(); }
		}

		public void PerformClick()
		{
			if (!Enabled)
				return;
			if (CheckOnClick)
				Checked = !Checked;
			if (Click != null)
				Click(this, new CommandEventArgs(this));
		}
	}

	public class ItemCollection<T> : Collection<T>
	{
		internal event EventHandler Changed;

		public void AddRange(T[] items)
		{
			foreach (T item in items)
				Add(item);
		}

		protected override void InsertItem(int index, T item)
		{
			base.InsertItem(index, item);
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}
	}

	public class RibbonGroup : Component
	{
		private readonly ItemCollection<CommandBase> m_commands = new ItemCollection<CommandBase>();
		private readonly SuperTipSettings m_superTipSettings = new SuperTipSettings();
		private readonly SuperTipSettings m_dialogButtonSuperTipSettings = new SuperTipSettings();
		private bool m_visible = true;

		internal event EventHandler Changed;

		public ItemCollection<CommandBase> Commands
		{
			get { return m_commands; }
		}

		public SuperTipSettings SuperTipSettings
		{
			get { return m_superTipSettings; }
		}

		public SuperTipSettings DialogButtonSuperTipSettings
		{
			get { return m_dialogButtonSuperTipSettings; }
		}

		public string Key { get; set; }

		public string Name { get; set; }

		public string Text { get; set; }

		public bool Visible
		{
			get { return m_visible; }
			set
			{
				m_visible = value;
				if (Changed != null)
					Changed(this, EventArgs.Empty);
			}
		}
	}

	public class RibbonTab : Component
	{
		private readonly ItemCollection<RibbonGroup> m_groups = new ItemCollection<RibbonGroup>();

		public ItemCollection<RibbonGroup> Groups
		{
			get { return m_groups; }
		}

		public string Key { get; set; }

		public string Name { get; set; }

		public string Text { get; set; }
	}

	public class Ribbon : ToolStrip, ISupportInitialize
	{
		private readonly ItemCollection<RibbonTab> m_tabs = new ItemCollection<RibbonTab>();
		private readonly ControlBoxMenu m_controlBoxMenu = new ControlBoxMenu();
		private readonly SuperTipComponent m_superTipComponent = new SuperTipComponent();
		private bool m_initializing;
		private Form m_form;

		public Ribbon()
		{
			Dock = DockStyle.Top;
			GripStyle = ToolStripGripStyle.Hidden;
			ImageScalingSize = new Size(32, 32);
			m_tabs.Changed += delegate { Rebuild(); };
		}

		public ItemCollection<RibbonTab> Tabs
		{
			get { return m_tabs; }
		}

		public ControlBoxMenu ControlBoxMenu
		{
			get { return m_controlBoxMenu; }
		}

		public SuperTipComponent SuperTipComponent
		{
			get { return m_superTipComponent; }
		}

		public bool EnableGlassEffect { get; set; }
		public int FirstTabOffset { get; set; }
		public Color ForeColorDark { get; set; }
		public Color ForeColorLight { get; set; }
		public bool HandlesTitleBar { get; set; }
		public Office2007ColorScheme Office2007ColorScheme { get; set; }
		public Color Office2007CustomColor { get; set; }
		public bool ShowCaptionBar { get; set; }
		public bool ShowControlBoxButton { get; set; }
		public bool ShowCustomizeButton { get; set; }
		public bool ShowQuickCustomizeMenu { get; set; }
		public int TabStripHeight { get; set; }

		public void BeginInit()
		{
			m_initializing = true;
		}

		public void EndInit()
		{
			m_initializing = false;
			Rebuild();
		}

		private void Rebuild()
		{
			if (m_initializing)
				return;

			Items.Clear();
			foreach (RibbonTab tab in m_tabs)
			{
				tab.Groups.Changed -= OnItemsChanged;
				tab.Groups.Changed += OnItemsChanged;
				foreach (RibbonGroup group in tab.Groups)
				{
					group.Commands.Changed -= OnItemsChanged;
					group.Commands.Changed += OnItemsChanged;
					group.Changed -= OnGroupChanged;
					group.Changed += OnGroupChanged;
					if (Items.Count > 0)
						Items.Add(new ToolStripSeparator { Tag = group });
					foreach (CommandBase command in group.Commands)
					{
						ToolStripButton button = new ToolStripButton { Tag = command, Name = command.Name };
						CommandBase c = command;
						button.Click += delegate
						{
							ButtonCommand bc = c as ButtonCommand;
							if (bc != null)
								bc.PerformClick();
						};
						command.Changed -= OnCommandChanged;
						command.Changed += OnCommandChanged;
						Items.Add(button);
						UpdateButton(button, group);
					}
				}
			}
		}

		private void OnItemsChanged(object sender, EventArgs e)
		{
			Rebuild();
		}

		private void OnGroupChanged(object sender, EventArgs e)
		{
			Rebuild();
		}

		private void OnCommandChanged(object sender, EventArgs e)
		{
			foreach (ToolStripItem item in Items)
			{
				if (item.Tag == sender)
				{
					RibbonGroup group = null;
					foreach (RibbonTab tab in m_tabs)
						foreach (RibbonGroup g in tab.Groups)
							if (g.Commands.Contains((CommandBase)sender))
								group = g;
					UpdateButton((ToolStripButton)item, group);
				}
			}
		}

		private static void UpdateButton(ToolStripButton button, RibbonGroup group)
		{
			CommandBase command = (CommandBase)button.Tag;
			ButtonCommand bc = command as ButtonCommand;
			button.Text = command.Text;
			button.Image = command.Image;
			button.DisplayStyle = command.Image == null ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.ImageAndText;
			button.TextImageRelation = bc != null && bc.SizeStyle == CommandSizeStyle.Small ? TextImageRelation.ImageBeforeText : TextImageRelation.ImageAboveText;
			button.Enabled = command.Enabled;
			button.Visible = command.Visible && (group == null || group.Visible);
			button.Checked = bc != null && bc.Checked;
			button.ToolTipText = command.Text;
		}

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			if (m_form != null)
				m_form.KeyDown -= OnFormKeyDown;
			m_form = FindForm();
			if (m_form != null)
				m_form.KeyDown += OnFormKeyDown;
		}

		private void OnFormKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Handled || !Enabled)
				return;
			foreach (RibbonTab tab in m_tabs)
				foreach (RibbonGroup group in tab.Groups)
					foreach (CommandBase command in group.Commands)
					{
						ButtonCommand bc = command as ButtonCommand;
						if (bc != null && bc.Shortcut != Shortcut.None && (Keys)bc.Shortcut == e.KeyData && bc.Enabled && bc.Visible && group.Visible)
						{
							e.Handled = true;
							bc.PerformClick();
							return;
						}
					}
		}
	}
}
