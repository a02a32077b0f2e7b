namespace SelsaRen.Common.SC
{
    using System;
    using System.Reflection;
    using System.Xml.Serialization;
    using SelsaRen.Common.Scripting;

    /// <summary>
    /// A wrapper class for database scriptable object
    /// </summary>
    [Serializable]
    public class ObjectItem<T>:IComparable<T>
    {
        #region public methods
        /// <summary>
        /// Initializes a new empty object
        /// </summary>
        public ObjectItem()
        {
        }
        /// <summary>
        /// Initializes a new object with the given property values
        /// </summary>
        /// <param name="owner">The name of the owner</param>
        /// <param name="type">Object type</param>
        /// <param name="isChecked">Flag that indicates if object is checked or not</param>
        public ObjectItem(string owner, SqlObjClass type, bool isChecked = false)
        {
            this.m_objectOwner = owner;
            this.m_isChecked = isChecked;
            this.m_objectType = type;
        }

        /// <summary>
        /// Initializes a new object with the given property values
        /// </summary>
        /// <param name="name">The name of the object</param>
        /// <param name="type">Object type</param>
        /// <param name="owner">The name of the owner</param>
        /// <param name="isChecked">Flag that indicates if object is checked or not</param>
        /// <param name="hasInsertScript">True if object has insert script</param>
        public ObjectItem(string name, SqlObjClass type, string owner, bool isChecked = false, bool hasInsertScript = false)
        {
            this.m_objectName = name;
            this.m_objectType = type;
            this.m_objectOwner = owner;
            this.m_isChecked = isChecked;
            this.m_hasInsertScript = hasInsertScript;
        }

        /// <summary>
        /// Initializes a new object with the given property values
        /// </summary>
        /// <param name="name">The name of the object</param>
        /// <param name="type">Object type</param>
        /// <param name="owner">The name of the owner</param>
        /// <param name="parthOfThePath">The path of the item</param>
        /// <param name="isChecked">Flag that indicates if object is checked or not</param>
        /// <param name="hasInsertScript">True if object has insert script</param>
        public ObjectItem(string name, SqlObjClass type, string owner, string parthOfThePath, bool isChecked = false, bool hasInsertScript = false)
            : this(name, type, owner, isChecked, hasInsertScript)
        {
            this.m_parthOfThePath = parthOfThePath;
        }

        /// <summary>
        /// Gets or sets the name of the object
        /// </summary>
        [XmlAttribute("ObjectName")]
        public string Name
        {
            get { return m_objectName; }
            set { this.m_objectName = value; }
        }

        /// <summary>
        /// Gets or sets object type
        /// </summary>
        [XmlAttribute("ObjectType")]
        public SqlObjClass Type
        {
            get { return m_objectType; }
            set { this.m_objectType = value; }
        }

        /// <summary>
        /// Gets or sets the name of the owner
        /// </summary>
        [XmlAttribute("ObjectOwner")]
        public string Owner
        {
            get { return m_objectOwner; }
            set { this.m_objectOwner = value; }
        }

        /// <summary>
        /// Gets or sets a flag that determinates if object is checked or not
        /// </summary>
        [XmlAttribute]
        public bool IsChecked
        {
            get { return m_isChecked; }
            set { this.m_isChecked = value; }
        }

        private string m_objectName;
        private SqlObjClass m_objectType;
        private string m_objectOwner;
        private bool m_isChecked;
        private bool m_hasInsertScript;
        private Guid m_migrationScriptUniqueId;

        /// <summary>
        /// Indicates that table has insert script
        /// </summary>
        [XmlAttribute]
        public bool HasInsertScript
        {
            get { return m_hasInsertScript; }
            set { this.m_hasInsertScript = value; }
        }

        /// <summary>
        /// Gets or sets object migration guid
        /// </summary>
        [XmlAttribute]
        public Guid MigrationScriptUniqueId
        {
            get { return m_migrationScriptUniqueId; }
            set { this.m_migrationScriptUniqueId = value; }
        }

        /// <summary>
        /// Gets full name of object
        /// </summary>
        [XmlIgnore]
        public string ParthOfThePath
        {
            get
            {
                return m_parthOfThePath;
            }
        }

        private readonly string m_parthOfThePath;
        #endregion
        /// <summary>
        /// Compares two objects by property name
        /// </summary>
        /// <param name="item">The object to compare to</param>
        /// <returns>0 for same object on property level</returns>
        public int CompareTo(T item)
        {
            Type type = typeof(T);
            PropertyInfo[] properties = type.GetProperties();
            foreach (PropertyInfo property in properties)
            {
                if (property.Name != "ExtensionData")
                {
                    string first = string.Empty, second = string.Empty;
                    object value = GetType().GetProperty(property.Name)?.GetValue(this, null);
                    if (value != null)
                    {
                        first = value.ToString();
                    }
                    if (type.GetProperty(property.Name).GetValue(item, null) != null)
                    {
                        second = type.GetProperty(property.Name).GetValue(item, null).ToString();
                    }
                    return string.Compare(first, second, StringComparison.CurrentCultureIgnoreCase);
                }
            }
            return 0;
        }

        /// <summary>
        /// Overriden hash code generator for ObjectItem
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            int hash = 27;
            if (string.IsNullOrEmpty(m_parthOfThePath))
                hash = (13 * hash) + string.Format("{0}.{1}.{2}", Owner, Name, Type).GetHashCode();
            else
                hash = (13 * hash) + string.Format("{0}.{1}.{2}.{3}", Owner, Name, Type, m_parthOfThePath).GetHashCode();

            return hash;
        }
    }
}
