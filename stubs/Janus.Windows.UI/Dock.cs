// Stand-in for the Janus dock panels (not served on NuGet): panels on WinForms Panels docked in the manager's container; the manager's layout (each panel's id, text, closed and auto-hide state and size) is written to an XML stream and read back.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace Janus.Windows.UI.Dock
{
	public class UIPanelManager : Component
	{
		public UIPanelManager()
		{
			Panels = new UIPanelCollection(this);
		}

		public UIPanelManager(IContainer container) : this()
		{
			if (container != null)
				container.Add(this);
		}

		public UIPanelCollection Panels { get; private set; }

		public ContainerControl ContainerControl { get; set; }

		public bool TabbedMdi { get; set; }

		public TabbedMdiSettings TabbedMdiSettings { get; } = new TabbedMdiSettings();

		public void SaveLayoutFile(Stream stream)
		{
			var doc = new XmlDocument();
			XmlElement root = doc.CreateElement("UIPanelManagerLayout");
			doc.AppendChild(root);
			SavePanels(doc, root, Panels);
			doc.Save(stream);
		}

		private static void SavePanels(XmlDocument doc, XmlElement parent, UIPanelCollection panels)
		{
			foreach (UIPanelBase panel in panels)
			{
				XmlElement element = doc.CreateElement("Panel");
				element.SetAttribute("Id", panel.Id.ToString());
				element.SetAttribute("Text", panel.Text ?? string.Empty);
				element.SetAttribute("Closed", panel.Closed.ToString());
				element.SetAttribute("AutoHide", panel.AutoHide.ToString());
				element.SetAttribute("Width", panel.Width.ToString());
				element.SetAttribute("Height", panel.Height.ToString());
				parent.AppendChild(element);
				UIPanelGroup group = panel as UIPanelGroup;
				if (group != null)
					SavePanels(doc, element, group.Panels);
			}
		}

		// applies the stored state to the panels of the same ids
		public void LoadLayoutFile(Stream stream)
		{
			var doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.Load(stream);
			foreach (XmlElement element in doc.DocumentElement.GetElementsByTagName("Panel"))
			{
				UIPanelBase panel = Find(Panels, new Guid(element.GetAttribute("Id")));
				if (panel == null)
					continue;
				panel.Text = element.GetAttribute("Text");
				panel.Closed = bool.Parse(element.GetAttribute("Closed"));
				panel.AutoHide = bool.Parse(element.GetAttribute("AutoHide"));
				panel.Width = int.Parse(element.GetAttribute("Width"));
				panel.Height = int.Parse(element.GetAttribute("Height"));
			}
		}

		private static UIPanelBase Find(UIPanelCollection panels, Guid id)
		{
			foreach (UIPanelBase panel in panels)
			{
				if (panel.Id == id)
					return panel;
				UIPanelGroup group = panel as UIPanelGroup;
				UIPanelBase found = group != null ? Find(group.Panels, id) : null;
				if (found != null)
					return found;
			}
			return null;
		}

		internal void Show(UIPanelBase panel)
		{
			if (ContainerControl != null && panel.Parent == null)
				ContainerControl.Controls.Add(panel);
		}
	}

	public class UIPanelBase : Panel
	{
		public UIPanelBase()
		{
			Dock = DockStyle.Left;
		}

		public Guid Id { get; set; } = Guid.NewGuid();

		public bool AutoHide { get; set; }

		public bool Closed
		{
			get { return !Visible; }
			set { Visible = !value; }
		}
	}

	public class UIPanel : UIPanelBase
	{
	}

	public class UIPanelGroup : UIPanelBase
	{
		public UIPanelGroup()
		{
			Panels = new UIPanelCollection(this);
		}

		public UIPanelCollection Panels { get; private set; }
	}

	// the panels of a manager (docked in its container) or of a group (docked in the group)
	public class UIPanelCollection : Collection<UIPanelBase>
	{
		private readonly UIPanelManager m_manager;
		private readonly UIPanelGroup m_group;

		internal UIPanelCollection(UIPanelManager manager)
		{
			m_manager = manager;
		}

		internal UIPanelCollection(UIPanelGroup group)
		{
			m_group = group;
		}

		protected override void InsertItem(int index, UIPanelBase item)
		{
			base.InsertItem(index, item);
			if (m_group != null)
				m_group.Controls.Add(item);
			else
				m_manager.Show(item);
		}
	}

	public class TabbedMdiSettings
	{
	}
}
