using System.Xml;
using SelsaRen.Trigger.Utility;

namespace SelsaRen.Trigger.Core
{
    /// <summary>
    /// Mapped watch columns on audited columns
    /// </summary>
    public class Watch : SQLObject, IObjectKey
    {
        #region Constructors

        /// <summary>
        /// The base is given the table too, but a private reference is kept for column lookups.
        /// </summary>
        public Watch(Table baseTable) : base(baseTable)
        {
            table = baseTable;
        }

        #endregion Constructors

        #region Public Properties

        /// <summary>
        /// Get audited column field
        /// </summary>
        [Intellisence]
        public Field AuditField
        {
            get { return audit; }
        }

        /// <summary>
        /// Get or set audited column field name
        /// </summary>
        [Intellisence]
        public string AuditFieldName
        {
            get { return GetFieldName(audit); }
            set { SetFieldName(ref audit, value); }
        }

        /// <summary>
        /// Set IsDirty boolean value
        /// </summary>
        public bool IsDirty
        {
            get { return isDirty; }
            set { isDirty = value; }
        }

        /// <summary>
        /// Get unique key
        /// </summary>
        public string Key
        {
            // The key is the two names joined with no separator, so different pairs could produce
            // the same key.
            get { return WatchFieldName + AuditFieldName; }
        }

        /// <summary>
        /// Get watch table field
        /// </summary>
        [Intellisence]
        public Field WatchField
        {
            get { return watch; }
        }

        /// <summary>
        /// Get or set watch table field name
        /// </summary>
        [Intellisence]
        public string WatchFieldName
        {
            get { return GetFieldName(watch); }
            set { SetFieldName(ref watch, value); }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Loads watch from xml node
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public bool FromXml(XmlNode node)
        {
            // Names are resolved against the table's columns; FromXml returns false when either
            // column is not found.
            WatchFieldName = CommonFunction.GetXmlAttributeValue(node, "WatchField", true);
            AuditFieldName = CommonFunction.GetXmlAttributeValue(node, "AuditField", true);
            // Set after both setters, which mark the object dirty while loading.
            IsDirty = false;

            return (WatchField != null && AuditField != null);
        }

        /// <summary>
        /// Get watch script, not used
        /// </summary>
        /// <returns></returns>
        public override string GetScript()
        {
            return string.Empty;
        }

        /// <summary>
        /// Updates xml with watch
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public bool ToXml(XmlTextWriter xml)
        {
            xml.WriteStartElement("Watch");
            xml.WriteAttributeString("WatchField", WatchFieldName);
            xml.WriteAttributeString("AuditField", AuditFieldName);
            xml.WriteEndElement();

            return true;
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Get field name
        /// </summary>
        /// <param name="field"></param>
        /// <returns></returns>
        private string GetFieldName(Field field)
        {
            if (field == null)
                return string.Empty;
            else
                return field.Name;
        }

        /// <summary>
        /// Searches field with name
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private Field SearchField(string name)
        {
            return table.Columns[name];
        }

        /// <summary>
        /// Set field name
        /// </summary>
        /// <param name="field"></param>
        /// <param name="name"></param>
        private void SetFieldName(ref Field field, string name)
        {
            var search = true;

            // The column is looked up again only when the name changes, and each lookup marks the
            // watch dirty.
            if (field != null)
                search = field.Name != name;

            if ((search))
            {
                field = SearchField(name);
                IsDirty = true;
            }
        }

        #endregion Private Methods

        #region Fields

        private Field audit;
        private bool isDirty;
        private Table table;
        private Field watch;

        #endregion Fields
    }
}
