namespace SelsaRen.Common.SC
{
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using System.Xml.Serialization;
    using SelsaRen.Common.Scripting;

    /// <summary>
    /// Maps database object types to script folders and file names.
    /// </summary>
    [Serializable]
    public partial class DbTypeToFileNameMap
    {
        private readonly SqlObjClass[] m_supportedTypes;
        private readonly List<DbTypeToFileNameMapItem> m_objectTypes = new List<DbTypeToFileNameMapItem>();
        private GenericObjectsCollection m_filterBySchema = new GenericObjectsCollection();
        private GenericObjectsCollection m_filterByObjects = new GenericObjectsCollection();
        private GenericObjectsCollection m_filterBySCObjects = new GenericObjectsCollection();

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DbTypeToFileNameMap"/> class, using all object types as a 
        /// supported ones.
        /// </summary>
        public DbTypeToFileNameMap()
        {
            m_supportedTypes = SupportedTypesByDefault;
            Reset();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DbTypeToFileNameMap"/> class, 
        /// using items from <paramref name="supportedTypes"/> collection as a supported.
        /// </summary>
        /// <param name="supportedTypes">Specifies the set of supported object types.</param>
        public DbTypeToFileNameMap(IEnumerable<SqlObjClass> supportedTypes)
        {
            m_supportedTypes = CreateArray(supportedTypes);
            Reset();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DbTypeToFileNameMap"/> class,
        /// copying the data (if exists) from another object.
        /// </summary>
        /// <param name="anotherMap">The <see cref="DbTypeToFileNameMap"/>that contains settings.</param>
        public DbTypeToFileNameMap(DbTypeToFileNameMap anotherMap)
        {
            m_supportedTypes = anotherMap.m_supportedTypes;
            m_filterBySchema = anotherMap.m_filterBySchema;
            m_filterByObjects = anotherMap.m_filterByObjects;
            m_filterBySCObjects = anotherMap.m_filterBySCObjects;
            Reset();
            InitFrom(anotherMap);
        }

        #endregion

        /// <summary>
        /// Gets a set items containing mapping setting for every database object type.
        /// </summary>
        [XmlElement("Item")]
        public DbTypeToFileNameMapItem[] Map
        {
            get { return m_objectTypes.ToArray(); }
            set
            {
                Reset();
                if (value != null)
                {
                    InitFrom(value);
                }
            }
        }

        /// <summary>
        /// Gets the collection containing the current mapping setting for every database object type.
        /// </summary>
        public IEnumerable<DbTypeToFileNameMapItem> Items
        {
            get { return m_objectTypes; }
        }

        /// <summary>
        /// Gets a collection of database object types that are supported.
        /// </summary>
        public IEnumerable<SqlObjClass> SupportedTypes
        {
            get { return m_supportedTypes; }
        }

        /// <summary>
        /// Exposes a <see cref="DbTypeToFileNameMapItem"/> with specified <paramref name="objectType"/>.
        /// </summary>
        /// <param name="objectType">Database object type.</param>
        /// <returns><see cref="DbTypeToFileNameMapItem"/> object that corresponds to specified type.</returns>
        public DbTypeToFileNameMapItem this[SqlObjClass objectType]
        {
            get
            {
                foreach (DbTypeToFileNameMapItem item in m_objectTypes)
                {
                    if (objectType == item.Type)
                    {
                        return item;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Exposes a <see cref="DbTypeToFileNameMapItem"/> with specified <paramref name="objectType"/>.
        /// </summary>
        /// <param name="objectType">Database object type.</param>
        /// <returns><see cref="DbTypeToFileNameMapItem"/> object that corresponds to specified type.</returns>
        public DbTypeToFileNameMapItem this[string objectType]
        {
            get
            {
                SqlObjClass objClass;
                try
                {
                    objClass = (SqlObjClass)Enum.Parse(typeof(SqlObjClass), objectType, true);
                }
                catch (ArgumentException)
                {
                    return null;
                }

                foreach (DbTypeToFileNameMapItem item in m_objectTypes)
                {
                    if (objClass == item.Type)
                    {
                        return item;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Gets a <see cref="GenericObjectsCollection" /> for schema filter
        /// </summary>
        public GenericObjectsCollection FilteredSchemaCollection
        {
            get { return m_filterBySchema; }
        }

        /// <summary>
        /// Gets a <see cref="GenericObjectsCollection" /> for objects filter
        /// </summary>
        public GenericObjectsCollection FilteredObjectsCollection
        {
            get { return m_filterByObjects; }
        }

        /// <summary>
        /// Gets a <see cref="GenericObjectsCollection" /> for SC objects filter
        /// </summary>
        public GenericObjectsCollection FilteredSCObjectsCollection
        {
            get { return m_filterBySCObjects; }
        }

        /// <summary>
        /// Validates if is object schema scoped
        /// </summary>
        /// <param name="objectClass"><see cref="SqlObjClass"/> of object that need to be validated for schema
        /// scoping</param>
        /// <returns>True it is</returns>
        public static bool IsSchemaScoped(SqlObjClass objectClass)
        {
            switch (objectClass)
            {
                case SqlObjClass.Procedure:
                case SqlObjClass.View:
                case SqlObjClass.Function:
                case SqlObjClass.Trigger:
                case SqlObjClass.Rule:
                case SqlObjClass.Default:
                case SqlObjClass.Table:
                case SqlObjClass.PartitionFunction:
                case SqlObjClass.Sequence:
                    return true;
                default:
                    return false;
            }
        }

        #region Public methods

        /// <summary>
        /// This method restores default settings.
        /// </summary>
        public void Reset()
        {
            m_objectTypes.Clear();
            foreach (SqlObjClass type in SupportedTypes)
            {
                m_objectTypes.Add(new DbTypeToFileNameMapItem(type));
            }
        }

        /// <summary>
        /// Returns an array of valid extensions for specified types of objects.
        /// </summary>
        /// <param name="objectType">The object type.</param>
        /// <returns>Extensions array.</returns>
        public string[] GetExtensions(SqlObjClass objectType)
        {
            List<string> list = new List<string>
                                    {
                                        ".sql"
                                    };

            if (objectType != SqlObjClass.All)
            {
                DbTypeToFileNameMapItem item = this[objectType];

                if ((item != null) && (string.CompareOrdinal(item.Extension, ".sql") != 0))
                {
                    list.Add(item.GetValidExtension());
                }
            }
            else
            {
                foreach (DbTypeToFileNameMapItem item in m_objectTypes)
                {
                    if ((item != null) && (string.CompareOrdinal(item.Extension, ".sql") != 0))
                    {
                        list.Add(item.GetValidExtension());
                    }
                }
            }

            return list.ToArray();
        }

        /// <summary>
        /// Initializes itself from another object.
        /// </summary>
        /// <param name="anotherMap">Donor object.</param>
        public void InitFrom(DbTypeToFileNameMap anotherMap)
        {
            InitFrom(anotherMap.m_objectTypes);

            FilteredSchemas(anotherMap.FilteredSchemaCollection);
            FilteredObjects(anotherMap.FilteredObjectsCollection);
            FilteredSCObjects(anotherMap.FilteredSCObjectsCollection);
        }

        /// <summary>
        /// Imports settings from the specified file.
        /// </summary>
        /// <param name="fileName">The name of file.</param>
        public void ImportFromFile(string fileName)
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreWhitespace = true;
            using (XmlReader reader = XmlReader.Create(fileName, settings))
            {
                XmlSerializer serializer = new XmlSerializer(GetType());
                DbTypeToFileNameMap anotherMap = (DbTypeToFileNameMap)serializer.Deserialize(reader);
                InitFrom(anotherMap);
            }
        }

        /// <summary>
        /// Exports settings to the specified file.
        /// </summary>
        /// <param name="fileName">The name of file.</param>
        public void ExportToFile(string fileName)
        {
            using (var writer = new System.IO.FileStream(fileName, System.IO.FileMode.Create))
            {
                XmlSerializer serializer = new XmlSerializer(GetType());
                XmlTextWriter xw = new XmlTextWriter(writer, System.Text.Encoding.Unicode);
                xw.Formatting = Formatting.Indented;
                serializer.Serialize(xw, this);
                xw.Flush();
                xw.Close();
            }
        }

        /// <summary>
        /// Filtered schemas by collection input
        /// </summary>
        /// <param name="schemasFiltered"><see cref="GenericObjectsCollection" /> of schemas objects</param>
        public void FilteredSchemas(GenericObjectsCollection schemasFiltered)
        {
            this.m_filterBySchema = schemasFiltered;
        }

        /// <summary>
        /// Filtered objects by collection input
        /// </summary>
        /// <param name="objectsFiltered"><see cref="GenericObjectsCollection" /> of objects input</param>
        public void FilteredObjects(GenericObjectsCollection objectsFiltered)
        {
            this.m_filterByObjects = objectsFiltered;
        }

        /// <summary>
        /// Filtered SC objects by collection input
        /// </summary>
        /// <param name="objectsFiltered"><see cref="GenericObjectsCollection" /> of SC objects input</param>
        public void FilteredSCObjects(GenericObjectsCollection objectsFiltered)
        {
            this.m_filterBySCObjects = objectsFiltered;
        }
        #endregion

        #region Private mehotds

        private static SqlObjClass[] CreateArray(IEnumerable<SqlObjClass> types)
        {
            if (types == null)
            {
                return SupportedTypesByDefault;
            }
            List<SqlObjClass> list = new List<SqlObjClass>();

            foreach (SqlObjClass objectClass in types)
            {
                if (!list.Contains(objectClass))
                {
                    list.Add(objectClass);
                }
            }

            return list.ToArray();
        }

        private void InitFrom(IEnumerable<DbTypeToFileNameMapItem> coll)
        {
            foreach (DbTypeToFileNameMapItem item in coll)
            {
                DbTypeToFileNameMapItem source = this[item.Type];
                if (source != null)
                {
                    item.CopyTo(source);
                }
            }
        }

        #endregion
    }
}
