/*
 * Describes one database object picked for scripting or comparison: its name, owner, SQL class,
 * checked and insert-script flags, a migration script id and an optional path part. Each public
 * property maps to an XML attribute except ParthOfThePath, which only a constructor can set and
 * XML leaves out. GetHashCode mixes owner, name, class and path, and GenericObjectsCollection uses
 * that value as the item key; CompareTo compares against a T by reflection.
 */
using System;
using System.Xml.Serialization;
using SelsaRen.Common.Scripting;
using System.Reflection;

namespace SelsaRen.DataDiff.Engine.ScriptFolder
{
    [Serializable]
    public class ObjectItem<T> : IComparable<T>
    {
        private bool m_hasInsertScript;
        private bool m_isChecked;
        private Guid m_migrationScriptUniqueId;
        private string m_objectName;
        private string m_objectOwner;
        private SqlObjClass m_objectType;

        public ObjectItem() { }

        /// <summary>
        /// Leaves Name null, so the text hashed by GetHashCode becomes, e.g., "dbo..Table".
        /// </summary>
        public ObjectItem(string owner, SqlObjClass type, bool isChecked = false)
        {
            m_objectOwner = owner;
            m_isChecked = isChecked;
            m_objectType = type;
        }

        public ObjectItem(string name, SqlObjClass type, string owner, bool isChecked = false, bool hasInsertScript = false)
        {
            m_objectName = name;
            m_objectType = type;
            m_objectOwner = owner;
            m_isChecked = isChecked;
            m_hasInsertScript = hasInsertScript;
        }

        public ObjectItem(string name, SqlObjClass type, string owner, string parthOfThePath, bool isChecked = false, bool hasInsertScript = false)
            : this(name, type, owner, isChecked, hasInsertScript)
        {
            this.ParthOfThePath = parthOfThePath;
        }

        [XmlAttribute]
        public bool HasInsertScript
        {
            get { return m_hasInsertScript; }
            set { m_hasInsertScript = value; }
        }

        [XmlAttribute]
        public bool IsChecked
        {
            get { return m_isChecked; }
            set { m_isChecked = value; }
        }

        [XmlAttribute]
        public Guid MigrationScriptUniqueId
        {
            get { return m_migrationScriptUniqueId; }
            set { m_migrationScriptUniqueId = value; }
        }

        [XmlAttribute(AttributeName ="ObjectName")]
        public string Name
        {
            get { return m_objectName; }
            set { m_objectName = value; }
        }

        [XmlAttribute(AttributeName = "ObjectOwner")]
        public string Owner
        {
            get { return m_objectOwner; }
            set { m_objectOwner = value; }
        }

        [XmlIgnore]
        public string ParthOfThePath { get; }

        [XmlAttribute(AttributeName="ObjectType")]
        public SqlObjClass Type
        {
            get { return m_objectType; }
            set { m_objectType = value; }
        }

        /// <summary>
        /// Walks T's public properties, skips one named ExtensionData, and returns at the first
        /// other one, comparing both sides' string forms by current culture, ignoring case; a
        /// missing or null value counts as empty. With T as GenericClass, whose only property is
        /// Name, "orders" against "Orders" gives 0.
        /// </summary>
        public int CompareTo(T item)
        {
            Type objectType = typeof(T);
            foreach(PropertyInfo p in objectType.GetProperties())
            {
                if ((p.Name == "ExtensionData")) continue;

                string propertyX = String.Empty;
                string propertyY = String.Empty;
                
                object valueX = GetType().GetProperty(p.Name)?.GetValue(this, null);
                if (valueX != null)
                   propertyX = valueX.ToString();
                
                if (objectType.GetProperty(p.Name).GetValue(item, null) != null)
                    propertyY = objectType.GetProperty(p.Name).GetValue(item, null).ToString();

                return String.Compare(propertyX, propertyY, StringComparison.CurrentCultureIgnoreCase);
            }
            return 0;
        }

        /// <summary>
        /// Starts at 27, multiplies by 13 and adds the hash of "Owner.Name.Type", with
        /// ".ParthOfThePath" appended when set; unchecked lets the sum wrap. string.GetHashCode is
        /// not promised to stay the same across runs or runtimes, and Equals is not overridden.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hash = 27;
                if (String.IsNullOrEmpty(ParthOfThePath))
                    hash = (13 * hash) + (String.Format("{0}.{1}.{2}", Owner, Name, Type).GetHashCode());
                else
                    hash = (13 * hash) + (String.Format("{0}.{1}.{2}.{3}", Owner, Name, Type, ParthOfThePath).GetHashCode());

                return hash;
            }
        }
    }
}
