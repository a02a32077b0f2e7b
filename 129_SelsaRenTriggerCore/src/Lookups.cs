/*
 * Holds the lookups of one base table, loading them from the Lookup children of an XML node and
 * writing them back under one Lookups element.
 */
using System.Xml;

namespace SelsaRen.Trigger.Core
{
	public class Lookups : SQLObjects<Lookup>
	{
		private Table table;
		private XmlNode node;
		TablesCollection tables;

		public Lookups(TablesCollection tables, Table table)
		{
			this.table = table;
			this.tables = tables;
		}
		
		public override bool AddObject(object SchemaObject)
		{
			XmlNode node = SchemaObject as XmlNode;
			Lookup lookup = new Lookup(table);
			// A lookup whose related table is not found in tables is not added.
			if(!lookup.FromXml(node, tables))
				return false;
			Add(lookup);
			return false;			
		}

		public  void FromXml(XmlNode node)
		{
			Clear();
			// SchemaObjects reads this node, so it is stored before PopulateObjects runs.
			this.node = node;
			PopulateObjects();
		}
		
		public override System.Collections.IEnumerable SchemaObjects()
		{
			return node.SelectNodes("Lookup");
		}

		public bool ToXml(XmlTextWriter xml)
		{
			xml.WriteStartElement("Lookups");

			foreach(Lookup lookup in this)
			{
				lookup.ToXml(xml);
			}
			xml.WriteEndElement();
			return true;
		}

	}
}
