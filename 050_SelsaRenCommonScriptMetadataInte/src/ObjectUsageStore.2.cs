/*
 * Keeps a count per referenced database object, keyed by type, schema and name. AddUsage,
 * RemoveUsage and GetUsageCount each build a probe Item from their arguments. The Item normalises
 * schema and case through the DataObjectsStore. The probe is then looked up in the sorted
 * collection with the nested Comparer. The overloads that take a bare name or an ObjectName only
 * forward to the schema-and-name form, and every count change is made in place on the stored Item.
 */
namespace SelsaRen.Common.ScriptMetadata.Internal
{
    using System;
    using System.Collections.Generic;
    using SelsaRen.Common.ScriptMetadata.Internal.Enums;
    using SelsaRen.Common.ScriptMetadata.Internal.Search;

    /// <summary>
    /// Class for storing data usage
    /// </summary>
    internal class ObjectUsageStore
    {
        /// <summary>
        /// Supplies the default schema and the case-sensitivity setting read by every Item
        /// constructor.
        /// </summary>
        private readonly DataObjectsStore dataObjectsStore;

        /// <summary>
        /// Normalised lookup key plus its mutable counter; a fresh one is built for each call, so
        /// the same arguments always give the same key.
        /// </summary>
        private class Item
        {
            private readonly SqlTypes type;
            private readonly string schema = string.Empty;
            private readonly string name = string.Empty;
            private readonly int hashCode;

            public int usageCount;

            /// <summary>
            /// Normalises the key so differently written references meet. A schemed type with no
            /// schema takes the store's default, e.g. (Table, "", "Orders") becomes the default
            /// schema plus "Orders". Under a case-insensitive source both parts are lowered before
            /// the hash is taken.
            /// </summary>
            public Item(SqlTypes type, string schema, string name, DataObjectsStore objectsStore)
            {
                this.type = type;

                this.schema = schema;
                if (string.IsNullOrEmpty(schema) && (type & SqlTypes.SchemedObject) > 0)
                {
                    this.schema = objectsStore.DefaultSchemaName;
                }

                this.name = name;
                if (objectsStore.MetadataSource.Description.IsCaseInsensitive)
                {
                    this.schema = this.schema.ToLower();
                    this.name = this.name.ToLower();
                }

                usageCount = 0;
                // The hash covers only the name, so keys with the same name but a different schema
                // or type share a hash and are told apart by Comparer.Equals.
                hashCode = this.name.GetHashCode();
            }

            public SqlTypes Type
            {
                get { return type; }
            }

            public string Schema
            {
                get { return schema; }
            }

            public string Name
            {
                get { return name; }
            }

            public override int GetHashCode()
            {
                return hashCode;
            }
        }

        /// <summary>
        /// Types match when they share any flag bit, not only when they are equal, so a usage can
        /// be found under a wider type mask.
        /// </summary>
        private class Comparer : IEqualityComparer<Item>
        {
            public bool Equals(Item x, Item y)
            {
                if (x.Name == y.Name && x.Schema == y.Schema && (x.Type & y.Type) > 0)
                {
                    return true;
                }

                return false;
            }

            public int GetHashCode(Item obj)
            {
                return obj.GetHashCode();
            }
        }

        /// <summary>
        /// Holds one Item per distinct key; found items are updated in place rather than replaced.
        /// </summary>
        private readonly SortedCollection<Item> data = new SortedCollection<Item>();
        private readonly Comparer comparer = new Comparer();

        /// <summary>
        /// Initializes a new instance of the ObjectUsageStore class.
        /// </summary>
        /// <param name="dataObjectsStore">Link to object contained all objects</param>
        public ObjectUsageStore(DataObjectsStore dataObjectsStore)
        {
            this.dataObjectsStore = dataObjectsStore;
        }

        /// <summary>
        /// Add using for schemed object
        /// </summary>
        /// <param name="type"></param>
        /// <param name="schema"></param>
        /// <param name="name"></param>
        public void AddUsage(SqlTypes type, string schema, string name)
        {
            var item = new Item(type, schema, name, dataObjectsStore);
            // Looks for an existing entry that is equal under the type-overlap rule.
            var foundItem = data.FindItem(item, comparer);
            if (foundItem == null)
            {
                item.usageCount = 0;
                data.Add(item);
            }
            else
            {
                // Increments the stored item; the probe built above is dropped.
                foundItem.usageCount++;
            }
        }

        public void AddUsage(SqlTypes type, string name)
        {
            AddUsage(type, string.Empty, name);
        }

        /// <summary>
        /// Uses only the schema and name parts of the ObjectName; database and server are ignored.
        /// </summary>
        public void AddUsage(SqlTypes type, ObjectName objectName)
        {
            AddUsage(type, objectName.SchemaName, objectName.Name);
        }

        /// <summary>
        /// Remove using for schemed object
        /// </summary>
        /// <param name="type"></param>
        /// <param name="schema"></param>
        /// <param name="name"></param>
        public void RemoveUsage(SqlTypes type, string schema, string name)
        {
            var item = new Item(type, schema, name, dataObjectsStore);
            var foundItem = data.FindItem(item, comparer);
            if (foundItem != null)
            {
                // A key that was never added is ignored; a found entry stays in the collection
                // whatever its count becomes.
                foundItem.usageCount--;
            }
        }

        public void RemoveUsage(SqlTypes type, string name)
        {
            RemoveUsage(type, string.Empty, name);
        }

        public void RemoveUsage(SqlTypes type, ObjectName objectName)
        {
            RemoveUsage(type, objectName.SchemaName, objectName.Name);
        }

        /// <summary>
        /// Method return count how many times appear given object
        /// </summary>
        /// <param name="type"></param>
        /// <param name="schema"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public int GetUsageCount(SqlTypes type, string schema, string name)
        {
            var item = new Item(type, schema, name, dataObjectsStore);
            var foundItem = data.FindItem(item, comparer);
            // An unknown key reports 0.
            return foundItem != null ? foundItem.usageCount : 0;
        }

        public int GetUsageCount(SqlTypes type, string name)
        {
            return GetUsageCount(type, string.Empty, name);
        }

        public int GetUsageCount(SqlTypes type, ObjectName objectName)
        {
            return GetUsageCount(type, objectName.SchemaName, objectName.Name);
        }
    }
}
