/*
 * Counts references to typed, schema-qualified names, keeping one Item per distinct object in a
 * sorted collection. Every add, remove or count call builds a probe Item and looks it up with the
 * nested Comparer. Building the probe fills in the default schema and lowercases names when the
 * source is case-insensitive. The name-only and ObjectName overloads just forward to the
 * three-argument forms. The DataObjectsStore given at construction supplies the default schema and
 * case rule for every probe.
 */
#region Using Directives

using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Search;
using System.Collections.Generic;

#endregion Using Directives

namespace SelsaRen.Common.ScriptMetadata.Internal
{
    internal class ObjectUsageStore
    {
        private readonly DataObjectsStore dataObjectsStore;
        private readonly SortedCollection<Item> data = new SortedCollection<Item>();
        private readonly Comparer comparer = new Comparer();

        public ObjectUsageStore(DataObjectsStore dataObjectsStore)
        {
            this.dataObjectsStore = dataObjectsStore;
        }

        public void AddUsage(SqlTypes type, string schema, string name)
        {
            Item item = new Item(type, schema, name, dataObjectsStore);
            Item result = data.FindItem(item, comparer);
            if (result == null)
            {
                // A new entry starts at zero and only later calls for the same object raise it:
                // one AddUsage leaves GetUsageCount at 0, a second makes it 1.
                item.usageCount = 0;
                data.Add(item);
            }
            else
            {
                result.usageCount++;
            }
        }

        public void AddUsage(SqlTypes type, string name)
        {
            // The empty schema is replaced by the default schema inside Item when the type carries
            // SchemedObject flags.
            AddUsage(type, string.Empty, name);
        }

        public void AddUsage(SqlTypes type, ObjectName objectName)
        {
            AddUsage(type, objectName.SchemaName, objectName.Name);
        }

        public void RemoveUsage(SqlTypes type, string schema, string name)
        {
            Item item = new Item(type, schema, name, dataObjectsStore);
            Item result = data.FindItem(item, comparer);
            if (result != null)
            {
                // Unknown objects are ignored, the count has no floor and can go below zero, and
                // entries stay in the collection.
                result.usageCount--;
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

        public int GetUsageCount(SqlTypes type, string schema, string name)
        {
            Item item = new Item(type, schema, name, dataObjectsStore);
            Item result = data.FindItem(item, comparer);
            if (result != null)
            {
                return result.usageCount;
            }

            return 0;
        }

        public int GetUsageCount(SqlTypes type, string name)
        {
            return GetUsageCount(type, string.Empty, name);
        }

        public int GetUsageCount(SqlTypes type, ObjectName objectName)
        {
            return GetUsageCount(type, objectName.SchemaName, objectName.Name);
        }

        private class Item
        {
            private readonly SqlTypes type;
            private readonly string schema = string.Empty;
            private readonly string name = string.Empty;
            private readonly int hashCode;
            public int usageCount;

            public Item(SqlTypes type, string schema, string name, DataObjectsStore objectsStore)
            {
                this.type = type;
                this.schema = schema;
                // Only schemed types get the default schema, so a schema-less lookup of a schemed
                // object finds one added with the explicit default schema name.
                if (string.IsNullOrEmpty(schema) && (type & SqlTypes.SchemedObject) > 0)
                {
                    this.schema = objectsStore.DefaultSchemaName;
                }
                this.name = name;
                // Lowercasing here is what lets the plain == comparisons in Comparer ignore case
                // for such sources.
                if (objectsStore.MetadataSource.Description.IsCaseInsensitive)
                {
                    this.schema = this.schema.ToLower();
                    this.name = this.name.ToLower();
                }
                this.usageCount = 0;
                // The hash uses the normalised name, so for a case-insensitive source "Orders" and
                // "orders" match in Equals and get the same hash.
                hashCode = this.name.GetHashCode();
            }

            public SqlTypes Type { get { return type; } }
            public string Schema { get { return schema; } }
            public string Name { get { return name; } }

            public override int GetHashCode()
            {
                return hashCode;
            }
        }

        private class Comparer : IEqualityComparer<Item>
        {
            public bool Equals(Item x, Item y)
            {
                // Types match when they share any flag, so a probe with several type flags can
                // find an entry stored under just one of them. The hash uses only the name, so
                // entries differing only in schema or type share a hash bucket.
                if (x.Name == y.Name &&
                    x.Schema == y.Schema &&
                    (x.Type & y.Type) > 0)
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
    }
}
