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

		// the commands' text and visibility, by key
		public UICommandBarsLayout GetLayout()
		{
			var doc = new System.Xml.XmlDocument();
			System.Xml.XmlElement root = doc.CreateElement("UICommandBarsLayout");
			doc.AppendChild(root);
			foreach (UICommand command in Commands)
			{
				System.Xml.XmlElement element = doc.CreateElement("Command");
				element.SetAttribute("Key", command.Key ?? string.Empty);
				element.SetAttribute("Text", command.Text ?? string.Empty);
				element.SetAttribute("Visible", command.IsVisible.ToString());
				root.AppendChild(element);
			}
			return new UICommandBarsLayout(root.OuterXml);
		}

		public void LoadLayout(UICommandBarsLayout layout)
		{
			var doc = new System.Xml.XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(layout.GetXmlString());
			foreach (System.Xml.XmlElement element in doc.DocumentElement.SelectNodes("Command"))
			{
				UICommand command = Commands.Find(c => c.Key == element.GetAttribute("Key"));
				if (command == null)
					continue;
				command.Text = element.GetAttribute("Text");
				command.IsVisible = bool.Parse(element.GetAttribute("Visible"));
			}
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

	public class UICommandBarsLayout
	{
		private readonly string m_xml;

		internal UICommandBarsLayout(string xml)
		{
			m_xml = xml;
		}

		public List<Janus.Windows.Common.Layouts.JanusLayoutReference> LayoutReferences { get; } = new List<Janus.Windows.Common.Layouts.JanusLayoutReference>();

		public static UICommandBarsLayout FromXMLString(string xml)
		{
			return new UICommandBarsLayout(xml);
		}

		public string GetXmlString()
		{
			return m_xml;
		}
	}
}
