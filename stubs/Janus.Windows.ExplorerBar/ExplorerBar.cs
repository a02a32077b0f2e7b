// Stand-in for the Janus explorer bar (not served on NuGet): a WinForms TreeView with each group a root node and its items beneath; its layout (groups' text, visibility and expansion, items' text and visibility, by key) is written to XML and read back.
using System.Collections.ObjectModel;
using System.Windows.Forms;
using System.Xml;

namespace Janus.Windows.ExplorerBar
{
	public class ExplorerBar : TreeView
	{
		public ExplorerBar()
		{
			Groups = new ExplorerBarGroupCollection(this);
			AfterExpand += (sender, e) => { if (e.Node.Tag is ExplorerBarGroup group) group.m_expanded = true; };
			AfterCollapse += (sender, e) => { if (e.Node.Tag is ExplorerBarGroup group) group.m_expanded = false; };
		}

		public ExplorerBarGroupCollection Groups { get; private set; }

		public ExplorerBarLayout GetLayout()
		{
			var doc = new XmlDocument();
			XmlElement root = doc.CreateElement("ExplorerBarLayout");
			doc.AppendChild(root);
			foreach (ExplorerBarGroup group in Groups)
			{
				XmlElement groupElement = doc.CreateElement("Group");
				groupElement.SetAttribute("Key", group.Key ?? string.Empty);
				groupElement.SetAttribute("Text", group.Text ?? string.Empty);
				groupElement.SetAttribute("Visible", group.Visible.ToString());
				groupElement.SetAttribute("Expanded", group.Expanded.ToString());
				foreach (ExplorerBarItem item in group.Items)
				{
					XmlElement itemElement = doc.CreateElement("Item");
					itemElement.SetAttribute("Key", item.Key ?? string.Empty);
					itemElement.SetAttribute("Text", item.Text ?? string.Empty);
					itemElement.SetAttribute("Visible", item.Visible.ToString());
					groupElement.AppendChild(itemElement);
				}
				root.AppendChild(groupElement);
			}
			return new ExplorerBarLayout(root.OuterXml);
		}

		// applies the stored text, visibility and expansion to the groups and items of the same keys
		public void LoadLayout(ExplorerBarLayout layout)
		{
			var doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(layout.GetXmlString());
			foreach (XmlElement groupElement in doc.DocumentElement.SelectNodes("Group"))
			{
				ExplorerBarGroup group = Groups[groupElement.GetAttribute("Key")];
				if (group == null)
					continue;
				group.Text = groupElement.GetAttribute("Text");
				group.Visible = bool.Parse(groupElement.GetAttribute("Visible"));
				group.m_expanded = bool.Parse(groupElement.GetAttribute("Expanded"));
				foreach (XmlElement itemElement in groupElement.SelectNodes("Item"))
				{
					ExplorerBarItem item = group.Items[itemElement.GetAttribute("Key")];
					if (item == null)
						continue;
					item.Text = itemElement.GetAttribute("Text");
					item.Visible = bool.Parse(itemElement.GetAttribute("Visible"));
				}
			}
			Rebuild();
		}

		internal void Rebuild()
		{
			BeginUpdate();
			Nodes.Clear();
			foreach (ExplorerBarGroup group in Groups)
			{
				if (!group.Visible)
					continue;
				TreeNode groupNode = Nodes.Add(group.Text ?? string.Empty);
				groupNode.Tag = group;
				foreach (ExplorerBarItem item in group.Items)
				{
					if (item.Visible)
						groupNode.Nodes.Add(item.Text ?? string.Empty).Tag = item;
				}
				bool expanded = group.m_expanded;
				if (expanded)
					groupNode.Expand();
				else
					groupNode.Collapse();
				group.m_expanded = expanded;
			}
			EndUpdate();
		}
	}

	public class ExplorerBarGroup
	{
		internal bool m_expanded = true;

		public ExplorerBarGroup()
		{
			Items = new ExplorerBarItemCollection(this);
		}

		internal ExplorerBar Bar { get; set; }

		public ExplorerBarItemCollection Items { get; private set; }

		public string Key { get; set; }

		public string Text { get; set; }

		public string TagString { get; set; }

		public bool Visible { get; set; } = true;

		public bool Expanded
		{
			get { return m_expanded; }
			set { m_expanded = value; Bar?.Rebuild(); }
		}
	}

	public class ExplorerBarItem
	{
		public string Key { get; set; }

		public string Text { get; set; }

		public string TagString { get; set; }

		public bool Visible { get; set; } = true;
	}

	public class ExplorerBarGroupCollection : Collection<ExplorerBarGroup>
	{
		private readonly ExplorerBar m_bar;

		internal ExplorerBarGroupCollection(ExplorerBar bar)
		{
			m_bar = bar;
		}

		public ExplorerBarGroup this[string key]
		{
			get
			{
				foreach (ExplorerBarGroup group in this)
				{
					if (group.Key == key)
						return group;
				}
				return null;
			}
		}

		protected override void InsertItem(int index, ExplorerBarGroup item)
		{
			base.InsertItem(index, item);
			item.Bar = m_bar;
			m_bar.Rebuild();
		}

		protected override void RemoveItem(int index)
		{
			base.RemoveItem(index);
			m_bar.Rebuild();
		}
	}

	public class ExplorerBarItemCollection : Collection<ExplorerBarItem>
	{
		private readonly ExplorerBarGroup m_group;

		internal ExplorerBarItemCollection(ExplorerBarGroup group)
		{
			m_group = group;
		}

		public ExplorerBarItem this[string key]
		{
			get
			{
				foreach (ExplorerBarItem item in this)
				{
					if (item.Key == key)
						return item;
				}
				return null;
			}
		}

		protected override void InsertItem(int index, ExplorerBarItem item)
		{
			base.InsertItem(index, item);
			m_group.Bar?.Rebuild();
		}

		protected override void RemoveItem(int index)
		{
			base.RemoveItem(index);
			m_group.Bar?.Rebuild();
		}
	}

	public class ExplorerBarLayout
	{
		private readonly string m_xml;

		internal ExplorerBarLayout(string xml)
		{
			m_xml = xml;
		}

		public System.Collections.Generic.List<Janus.Windows.Common.Layouts.JanusLayoutReference> LayoutReferences { get; } = new System.Collections.Generic.List<Janus.Windows.Common.Layouts.JanusLayoutReference>();

		public static ExplorerBarLayout FromXMLString(string xml)
		{
			return new ExplorerBarLayout(xml);
		}

		public string GetXmlString()
		{
			return m_xml;
		}
	}
}
