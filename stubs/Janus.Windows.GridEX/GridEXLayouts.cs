// Stand-in for the Janus GridEX grid's layouts (not served on NuGet): the columns' caption, width and visibility, by key, written to XML and read back (not their order: Mono's DataGridView does not move columns by DisplayIndex reliably).
using System.Windows.Forms;
using System.Xml;

namespace Janus.Windows.GridEX
{
	public partial class GridEX
	{
		public GridEXLayout GetLayout()
		{
			var doc = new XmlDocument();
			XmlElement root = doc.CreateElement("GridEXLayout");
			doc.AppendChild(root);
			foreach (DataGridViewColumn column in Columns)
			{
				XmlElement element = doc.CreateElement("Column");
				element.SetAttribute("Key", column.Name);
				element.SetAttribute("Caption", column.HeaderText ?? string.Empty);
				element.SetAttribute("Width", column.Width.ToString());
				element.SetAttribute("Visible", column.Visible.ToString());
				root.AppendChild(element);
			}
			return GridEXLayout.FromXMLString(root.OuterXml);
		}

		// applies the stored columns to the grid's columns of the same keys
		public void LoadLayout(GridEXLayout layout)
		{
			var doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(layout.GetXmlString());
			foreach (XmlElement element in doc.DocumentElement.SelectNodes("Column"))
			{
				string key = element.GetAttribute("Key");
				if (!Columns.Contains(key))
					continue;
				DataGridViewColumn column = Columns[key];
				column.HeaderText = element.GetAttribute("Caption");
				column.Width = int.Parse(element.GetAttribute("Width"));
				column.Visible = bool.Parse(element.GetAttribute("Visible"));
			}
		}
	}
}
