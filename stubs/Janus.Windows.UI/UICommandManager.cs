// Stand-in for the Janus command manager (not served on NuGet): holds the commands and the rebars of a form.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Janus.Windows.UI.CommandBars
{
	public class UICommandManager : Component, ISupportInitialize
	{
		public UICommandManager()
		{
		}

		public UICommandManager(IContainer container)
		{
			if (container != null)
				container.Add(this);
		}

		public UICommandCollection Commands { get; } = new UICommandCollection();

		public InheritableBoolean AllowClose { get; set; }

		public InheritableBoolean AllowCustomize { get; set; }

		public bool AllowMerge { get; set; }

		public UIRebar BottomRebar { get; set; }

		public UIRebar LeftRebar { get; set; }

		public UIRebar RightRebar { get; set; }

		public UIRebar TopRebar { get; set; }

		public ContainerControl ContainerControl { get; set; }

		public Guid Id { get; set; }

		public bool UseThemes { get; set; }

		public VisualStyle VisualStyle { get; set; }

		public UIContextMenuCollection ContextMenus { get; } = new UIContextMenuCollection();

		public event CommandEventHandler CommandClick;

		internal void OnCommandClick(UICommand command)
		{
			CommandClick?.Invoke(this, new CommandEventArgs(command));
		}

		// the control shows the menu on a right click
		public void SetContextMenu(Control control, UIContextMenu menu)
		{
			control.ContextMenuStrip = menu == null ? null : menu.Strip;
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}

	public class UICommandCollection : List<UICommand>
	{
	}
}
