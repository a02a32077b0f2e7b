/*
 * Keeps one file-naming rule per supported SQL object class and gives script-folder code the rule
 * for a class or the set of script extensions in use. Construction fixes the supported classes,
 * and Reset builds a default DbTypeToFileNameMapItem for each of them. InitFrom, the Map setter
 * and ImportFromFile then copy settings onto those items by matching Type, so items for classes
 * outside the supported set are dropped. Three GenericObjectsCollection properties carry object
 * and schema filters alongside the rules; they are replaced by reference, not copied. ExportToFile
 * and ImportFromFile move the map to and from XML with XmlSerializer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using SelsaRen.Common.Scripting;

namespace SelsaRen.DataDiff.Engine.ScriptFolder
{
    [Serializable]
    public partial class DbTypeToFileNameMap
    {
        #region - Private Members -
        /// <summary>
        /// Object classes this map holds items for; set once in a constructor, and Reset rebuilds
        /// m_objectTypes from it in this order.
        /// </summary>
        private readonly SqlObjClass[] m_supportedTypes;
        /// <summary>
        /// One item per supported class, found by linear search in the indexers; the list object
        /// itself is never replaced, only cleared and refilled.
        /// </summary>
        private readonly List<DbTypeToFileNameMapItem> m_objectTypes = new List<DbTypeToFileNameMapItem>();

        #endregion

        public DbTypeToFileNameMap()
        {
            m_supportedTypes = SupportedTypesByDefault;
            Reset();
        }

        /// <summary>
        /// A null sequence falls back to the default set, and CreateArray drops repeated classes.
        /// </summary>
        public DbTypeToFileNameMap(IEnumerable<SqlObjClass> supportedTypes)
        {
            m_supportedTypes = CreateArray(supportedTypes);
            Reset();
        }

        /// <summary>
        /// The filter collections and the supported-type array are shared with anotherMap, while
        /// the items are new objects that receive anotherMap's settings through InitFrom.
        /// </summary>
        public DbTypeToFileNameMap(DbTypeToFileNameMap anotherMap)
        {
            FilteredSchemaCollection = anotherMap.FilteredSchemaCollection;
            FilteredObjectsCollection = anotherMap.FilteredObjectsCollection;
            FilteredSCObjectsCollection = anotherMap.FilteredSCObjectsCollection;
            m_supportedTypes = anotherMap.m_supportedTypes;
            Reset();
            InitFrom(anotherMap);
        }

        #region Public Members

        public GenericObjectsCollection FilteredObjectsCollection { get; private set; } = new GenericObjectsCollection();

        public GenericObjectsCollection FilteredSchemaCollection { get; private set; } = new GenericObjectsCollection();

        public GenericObjectsCollection FilteredSCObjectsCollection { get; private set; } = new GenericObjectsCollection();

        /// <summary>
        /// Returns the item whose Type equals objectType, or null when this map doesn't support
        /// that class.
        /// </summary>
        public DbTypeToFileNameMapItem this[SqlObjClass objectType]
        {
            get
            {
                foreach (DbTypeToFileNameMapItem item in m_objectTypes)
                {
                    if (objectType == item.Type)
                        return item;
                }
                
                return null;
            }
        }

        /// <summary>
        /// Parses case-insensitively, so "table" finds the Table item; a name that isn't an enum
        /// member, or null (ArgumentNullException derives from ArgumentException), returns null
        /// instead of throwing.
        /// </summary>
        public DbTypeToFileNameMapItem this[string objectType]
        {
            get
            {
                SqlObjClass type;
                try
                {
                    type = (SqlObjClass)Enum.Parse(typeof(SqlObjClass), objectType, true);
                }
                catch (ArgumentException)
                {
                    return null;
                }

                foreach (DbTypeToFileNameMapItem item in m_objectTypes)
                {
                    if (type == item.Type)
                        return item;
                }

                return null;
            }
        }

        public IEnumerable<DbTypeToFileNameMapItem> Items
        {
            get { return m_objectTypes; }
        }

        /// <summary>
        /// XML form of the items, one Item element each; the getter returns a copy, so changing
        /// that array leaves the map unchanged.
        /// </summary>
        [XmlElement("Item")]
        public DbTypeToFileNameMapItem[] Map
        {
            get { return m_objectTypes.ToArray(); }
            set
            {
                // Assigning restores the defaults and then copies settings only from incoming
                // items whose Type is supported; null keeps the defaults.
                Reset();

                if (value != null)
                    InitFrom(value);
            }
        }

        public IEnumerable<SqlObjClass> SupportedTypes
        {
            get { return m_supportedTypes; }
        }
        #endregion

        public void ExportToFile(string fileName)
        {
            // FileMode.Create overwrites an existing file; the XML is written indented and UTF-16
            // encoded.
            using (var file = new FileStream(fileName, FileMode.Create))
            {
                var serializer = new XmlSerializer(GetType());
                var writer = new XmlTextWriter(file, Encoding.Unicode) {Formatting = Formatting.Indented};
                serializer.Serialize(writer, this);
                writer.Flush();
                writer.Close();
            }
        }

        public void FilteredObjects(GenericObjectsCollection objectsFiltered)
        {
            FilteredObjectsCollection = objectsFiltered;
        }
        
        public void FilteredSchemas(GenericObjectsCollection schemasFiltered)
        {
            FilteredSchemaCollection = schemasFiltered;
        }

        public void FilteredSCObjects(GenericObjectsCollection objectsFiltered)
        {
            FilteredSCObjectsCollection = objectsFiltered;
        }

        /// <summary>
        /// The result always starts with ".sql", then adds an item's normalized extension when its
        /// Extension isn't exactly ".sql" under ordinal comparison. A Table item with ".tab" gives
        /// [".sql", ".tab"]; All gathers each item's extension this way and repeats one that
        /// several items share; an unsupported class gives only [".sql"].
        /// </summary>
        public string[] GetExtensions(SqlObjClass objectType)
        {
            var extensions = new List<string> { ".sql" }; 

            if (SqlObjClass.All != objectType)
            {
               var item = this[objectType];
                if (item != null)
                {
                    if (0 != string.CompareOrdinal(item.Extension, ".sql"))
                    {
                        extensions.Add(item.GetValidExtension());
                    }
                }
            }
            else
            {
                foreach(DbTypeToFileNameMapItem item in m_objectTypes)
                {
                    if (item != null)
                    {
                        if (0 != string.CompareOrdinal(item.Extension, ".sql"))
                        {
                            extensions.Add(item.GetValidExtension());
                        }
                    }
                }
            }

            return extensions.ToArray();
        }

        public void ImportFromFile(string fileName)
        {
            var settings = new XmlReaderSettings { IgnoreWhitespace = true };
            using (var reader = XmlReader.Create(fileName, settings))
            {
                // The serializer builds the loaded map through the parameterless constructor, so
                // only the default classes come back; InitFrom then copies them onto this map's
                // matching items and takes the loaded filters.
                var serializer = new XmlSerializer(GetType());
                var loadedMap = (DbTypeToFileNameMap)serializer.Deserialize(reader);
                InitFrom(loadedMap);
            }
        }

        /// <summary>
        /// Copies item settings for the classes both maps hold, then adopts anotherMap's three
        /// filter collections by reference.
        /// </summary>
        public void InitFrom(DbTypeToFileNameMap anotherMap)
        {
            InitFrom(anotherMap.m_objectTypes);
            FilteredSchemas(anotherMap.FilteredSchemaCollection);
            FilteredObjects(anotherMap.FilteredObjectsCollection);
            FilteredSCObjects(anotherMap.FilteredSCObjectsCollection);
        }

        /// <summary>
        /// True only for the classes listed here; DbTypeToFileNameMapItem uses it to choose
        /// "{schema}.{object name}" or "{object name}" as an item's default pattern.
        /// </summary>
        public static bool IsSchemaScoped(SqlObjClass objectClass)
        {
            return (objectClass == SqlObjClass.Function ||
                    objectClass == SqlObjClass.Assembly ||
                    objectClass == SqlObjClass.Function ||
                    objectClass == SqlObjClass.Procedure ||
                    objectClass == SqlObjClass.Rule ||
                    objectClass == SqlObjClass.Synonym ||
                    objectClass == SqlObjClass.Table ||
                    objectClass == SqlObjClass.DataType ||
                    objectClass == SqlObjClass.View ||
                    objectClass == SqlObjClass.Function ||
                    objectClass == SqlObjClass.PartitionFunction ||
                    objectClass == SqlObjClass.Unknown);
        }

        /// <summary>
        /// Discards every customized setting and recreates one default item per supported class, in
        /// m_supportedTypes order.
        /// </summary>
        public void Reset()
        {
            m_objectTypes.Clear();

            foreach (var type in SupportedTypes)
                m_objectTypes.Add(new DbTypeToFileNameMapItem(type));
        }

        /// <summary>
        /// Keeps the first occurrence of each class in input order, so Table, View, Table gives
        /// Table, View.
        /// </summary>
        private static SqlObjClass[] CreateArray(IEnumerable<SqlObjClass> types)
        {
            if (types == null)
            {
                return SupportedTypesByDefault;
            }

            var tempList = new List<SqlObjClass>();
            foreach (var type in types)
            {
                if (!tempList.Contains(type))
                {
                    tempList.Add(type);
                }
            }
            return tempList.ToArray();
        }

        private void InitFrom(IEnumerable<DbTypeToFileNameMapItem> coll)
        {
            foreach (var item in coll)
            {
                // Looking up by Type first skips classes this map lacks and keeps CopyTo from
                // throwing on a type mismatch.
                DbTypeToFileNameMapItem my = this[item.Type];
                if (my != null)
                    item.CopyTo(my);
            }
        }
    }
}
