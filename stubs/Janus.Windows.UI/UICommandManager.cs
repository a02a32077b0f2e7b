// Stand-in for the Janus command manager (not served on NuGet): holds the commands and the rebars of a form.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Janus.Windows.UI.CommandBars
{
	public class UICommandManager : Component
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
	}

	public class UICommandCollection : List<UICommand>
	{
	}
}
