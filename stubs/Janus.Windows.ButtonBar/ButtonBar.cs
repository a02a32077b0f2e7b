// Stand-in for the Janus button bar (not served on NuGet): a vertical WinForms ToolStrip showing each group's caption and its items as buttons; its layout (groups' and items' text and visibility by key) is written to XML and read back.
using System.Collections.ObjectModel;
using System.Windows.Forms;
using System.Xml;

namespace Janus.Windows.ButtonBar
{
	public class ButtonBar : ToolStrip
	{
		public ButtonBar()
		{
			LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
			Dock = DockStyle.Left;
			Groups = new ButtonBarGroupCollection(this);
		}

		public ButtonBarGroupCollection Groups { get; private set; }

		public ButtonBarLayout GetLayout()
		{
			var doc = new XmlDocument();
			XmlElement root = doc.CreateElement("ButtonBarLayout");
			doc.AppendChild(root);
			foreach (ButtonBarGroup group in Groups)
			{
				XmlElement groupElement = doc.CreateElement("Group");
				groupElement.SetAttribute("Key", group.Key ?? string.Empty);
				groupElement.SetAttribute("Text", group.Text ?? string.Empty);
				groupElement.SetAttribute("Visible", group.Visible.ToString());
				foreach (ButtonBarItem item in group.Items)
				{
					XmlElement itemElement = doc.CreateElement("Item");
					itemElement.SetAttribute("Key", item.Key ?? string.Empty);
					itemElement.SetAttribute("Text", item.Text ?? string.Empty);
					itemElement.SetAttribute("Visible", item.Visible.ToString());
					groupElement.AppendChild(itemElement);
				}
				root.AppendChild(groupElement);
			}
			return new ButtonBarLayout(root.OuterXml);
		}

		// applies the stored text and visibility to the groups and items of the same keys
		public void LoadLayout(ButtonBarLayout layout)
		{
			var doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(layout.GetXmlString());
			foreach (XmlElement groupElement in doc.DocumentElement.SelectNodes("Group"))
			{
				ButtonBarGroup group = Groups[groupElement.GetAttribute("Key")];
				if (group == null)
					continue;
				group.Text = groupElement.GetAttribute("Text");
				group.Visible = bool.Parse(groupElement.GetAttribute("Visible"));
				foreach (XmlElement itemElement in groupElement.SelectNodes("Item"))
				{
					ButtonBarItem item = group.Items[itemElement.GetAttribute("Key")];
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
			Items.Clear();
			foreach (ButtonBarGroup group in Groups)
			{
				if (!group.Visible)
					continue;
				Items.Add(new ToolStripLabel(group.Text));
				foreach (ButtonBarItem item in group.Items)
				{
					if (item.Visible)
						Items.Add(new ToolStripButton(item.Text) { ToolTipText = item.ToolTipText });
				}
			}
		}
	}

	public class ButtonBarGroup
	{
		public ButtonBarGroup()
		{
			Items = new ButtonBarItemCollection(this);
		}

		internal ButtonBar Bar { get; set; }

		public ButtonBarItemCollection Items { get; private set; }

		public string Key { get; set; }

		public string Text { get; set; }

		public string TagString { get; set; }

		public bool Visible { get; set; } = true;
	}

	public class ButtonBarItem
	{
		public string Key { get; set; }

		public string Text { get; set; }

		public string TagString { get; set; }

		public string ToolTipText { get; set; }

		public bool Visible { get; set; } = true;
	}

	public class ButtonBarGroupCollection : Collection<ButtonBarGroup>
	{
		private readonly ButtonBar m_bar;

		internal ButtonBarGroupCollection(ButtonBar bar)
		{
			m_bar = bar;
		}

		public ButtonBarGroup this[string key]
		{
			get
			{
				foreach (ButtonBarGroup group in this)
				{
					if (group.Key == key)
						return group;
				}
				return null;
			}
		}

		protected override void InsertItem(int index, ButtonBarGroup item)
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

	public class ButtonBarItemCollection : Collection<ButtonBarItem>
	{
		private readonly ButtonBarGroup m_group;

		internal ButtonBarItemCollection(ButtonBarGroup group)
		{
			m_group = group;
		}

		public ButtonBarItem this[string key]
		{
			get
			{
				foreach (ButtonBarItem item in this)
				{
					if (item.Key == key)
						return item;
				}
				return null;
			}
		}

		protected override void InsertItem(int index, ButtonBarItem item)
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

	public class ButtonBarLayout
	{
		private readonly string m_xml;

		internal ButtonBarLayout(string xml)
		{
			m_xml = xml;
		}

		public System.Collections.Generic.List<Janus.Windows.Common.Layouts.JanusLayoutReference> LayoutReferences { get; } = new System.Collections.Generic.List<Janus.Windows.Common.Layouts.JanusLayoutReference>();

		public static ButtonBarLayout FromXMLString(string xml)
		{
			return new ButtonBarLayout(xml);
		}

		public string GetXmlString()
		{
			return m_xml;
		}
	}
}
