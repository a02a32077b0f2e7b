/*
 * Holds the watch mappings of one table and reads and writes them as XML. FromXml clears the list
 * and keeps the node so SchemaObjects can return its Watch children. It then runs the base
 * PopulateObjects and empties the node. RebuildWatches copies the result onto the table's columns
 * as IsWatch flags.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using SelsaRen.Trigger.Utility;

namespace SelsaRen.Trigger.Core
{
    /// <summary>
    /// Collection of watches with table watch column and audited column
    /// </summary>
    public class Watches : SQLObjects<Watch>
    {
        #region Constructors

        public Watches(Table table)
        {
            this.table = table;
        }

        #endregion Constructors

        #region Public Methods

        public override bool AddObject(object SchemaObject)
        {
            // A watch is added only when both its watch field and audited field names match
            // columns of the table.
            var node = SchemaObject as XmlNode;
            var obj = new Watch(table);

            if (!obj.FromXml(node))
                return false;

            Add(obj);

            return false;
        }

        public void FromXml(XmlNode node)
        {
            // Remove old objects
            Clear();
            this.node = node;
            PopulateObjects();
            // RemoveAll strips the node's children and attributes, so the source XML is emptied
            // after loading.
            this.node.RemoveAll();
        }

        /// <summary>
        /// Rebuilds Watches
        /// </summary>
        public void RebuildWatches()
        {
            // Sets IsWatch on every column to whether some watch names it as its watch field.
            // Duplicate names collapse into one key of the sorted list.
            var watches = new SortedList<string, string>();
            foreach (Watch watch in this)
                watches[watch.WatchFieldName] = null;

            // Set the field watch attribute if there is a watch for it
            foreach (Field field in table.Columns)
                field.IsWatch = watches.ContainsKey(field.Name);
        }

        public override IEnumerable SchemaObjects()
        {
            return node.SelectNodes("Watch");
        }

        public bool ToXml(XmlTextWriter xml)
        {
            xml.WriteStartElement("Watches");

            foreach (Watch watch in this)
                watch.ToXml(xml);

            xml.WriteEndElement();

            return true;
        }

        #endregion Public Methods

        #region Fields

        private XmlNode node;
        private Table table;

        #endregion Fields
    }
}
