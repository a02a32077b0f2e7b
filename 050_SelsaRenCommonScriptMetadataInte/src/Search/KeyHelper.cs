/*
 * Builds the search keys used to index and look up data objects, and wraps each key with its
 * object in a SearchItem. Each Get...Item method pulls the identifying fields from an object
 * through the interface it implements, falling back to null or -1 when the object does not
 * implement it. It then calls the matching Get...Key method, which applies the source's
 * case-insensitivity setting. Lookups must build their probe keys through the same Get...Key
 * method used for indexing, because the casing rules differ: plain object keys are upper-cased
 * with the invariant culture, while the other keys are lower-cased with ToLower.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;

namespace SelsaRen.Common.ScriptMetadata.Internal.Search
{
    internal static class KeyHelper
    {

        public static ObjectKey GetObjectKey(SqlTypes objectClass, string schema, string name, MetadataSource source)
        {
            // A null name yields no key, and the caller gets null back.
            if (name == null)
                return null;

            // When the source ignores case, name and schema are folded to upper case, so that, for
            // example, dbo.Orders and DBO.ORDERS produce equal keys.
            if (source.Description.IsCaseInsensitive)
            {
                name = name.ToUpperInvariant();
                if (schema != null)
                    schema = schema.ToUpperInvariant();
            }
            return new ObjectKey(objectClass, schema, name);
        }

        public static SearchItem GetObjectItem(DataObject obj)
        {
            string schema = null;
            // Objects that do not carry a schema get a null schema in their key.
            ISchemaObject schemaObject = obj as ISchemaObject;
            if (schemaObject != null)
                schema = schemaObject.SchemaName;

            return new SearchItem(KeyHelper.GetObjectKey(obj.ObjectClass, schema, obj.Name, obj.DataObjectsStore.MetadataSource), obj);
        }

        public static SearchItem GetExObjectItem(DataObject obj)
        {
            string name = null;
            string level0ObjectName = null;
            string level0ObjectType = null;
            string level1ObjectName = null;
            string level1ObjectType = null;
            string level2ObjectName = null;
            string level2ObjectType = null;

            // Objects that are not ExProperty get a key whose parts are all null.
            ExProperty prop = obj as ExProperty;
            if (prop != null)
            {
                level0ObjectName = prop.Level0ObjectName;
                level0ObjectType = prop.Level0ObjectType;
                level1ObjectName = prop.Level1ObjectName;
                level1ObjectType = prop.Level1ObjectType;
                level2ObjectName = prop.Level2ObjectName;
                level2ObjectType = prop.Level2ObjectType;
                name = prop.PropertyName;
            }

            ExObjectKey key = GetExObjectKey(name, level0ObjectName, level0ObjectType, level1ObjectName, level1ObjectType, level2ObjectName, level2ObjectType, obj.DataObjectsStore.MetadataSource.Description.IsCaseInsensitive);
            return new SearchItem(key, obj);
        }

        public static ExObjectKey GetExObjectKey(string name, string level0ObjectName, string level0ObjectType, 
            string level1ObjectName, string level1ObjectType, string level2ObjectName, string level2ObjectType, 
            bool isCaseInsensitive)
        {
            // Each part is lower-cased separately and nulls are skipped, so a missing level stays
            // null rather than becoming empty, and under ExtendedPropertyComparer it matches only
            // other nulls.
            if (isCaseInsensitive)
            {
                if (name != null)
                    name = name.ToLower();
                if (level0ObjectName != null)
                    level0ObjectName = level0ObjectName.ToLower();
                if (level0ObjectType != null)
                    level0ObjectType = level0ObjectType.ToLower();
                if (level1ObjectName != null)
                    level1ObjectName = level1ObjectName.ToLower();
                if (level1ObjectType != null)
                    level1ObjectType = level1ObjectType.ToLower();
                if (level2ObjectName != null)
                    level2ObjectName = level2ObjectName.ToLower();
                if (level2ObjectType != null)
                    level2ObjectType = level2ObjectType.ToLower();
            }
            return new ExObjectKey(name, level0ObjectName, level0ObjectType, level1ObjectName, level1ObjectType, level2ObjectName, level2ObjectType);
        }

        public static SearchItem GetObjectNamedItem(DataObject obj)
        {
            ObjectName objectName = null;
            // Only TempBindObject supplies an ObjectName; for any other object the name passed on
            // is null.
            TempBindObject tempObjectBind = obj as TempBindObject;
            if (tempObjectBind != null)
                objectName = tempObjectBind.ObjectName;

            ObjectNamedKey key = KeyHelper.GetObjectNamedKey(objectName, obj.DataObjectsStore.MetadataSource.Description.IsCaseInsensitive);

            return new SearchItem(key, obj);
        }


        public static ObjectNamedKey GetObjectNamedKey(ObjectName name, bool isCaseInsensitive)
        {
            // Case folding assigns the lower-cased parts back through the ObjectName's setters
            // before the key is built, so the key's hash is taken after the folding.
            if(isCaseInsensitive)
            {
                if(name.DatabaseName!=null)
                    name.DatabaseName = name.DatabaseName.ToLower();
                if(name.Name!=null)
                    name.Name = name.Name.ToLower();
                if (name.SchemaName != null)
                    name.SchemaName = name.SchemaName.ToLower();
                if (name.ServerName != null)
                    name.ServerName = name.ServerName.ToLower();
            }
            return new ObjectNamedKey(name);
        }

        public static SubObjectKey GetSubObjectKey(SqlTypes objectClass, int parentId, string name, MetadataSource source)
        {
            // name must be non-null here: it is lowered when the source ignores case, and
            // SubObjectKey hashes it in every case.
            if (source.Description.IsCaseInsensitive)
                name = name.ToLower();

            return new SubObjectKey(objectClass, parentId, name);
        }

        public static SearchItem GetSubObjectItem(DataObject obj)
        {
            int parentId = -1;
            // Objects without a parent id get -1, which SubObjectKey mixes into the hash like any
            // other id.
            ISubObject parentedObject = obj as ISubObject;
            if (parentedObject != null)
                parentId = parentedObject.ParentId;

            return new SearchItem(KeyHelper.GetSubObjectKey(obj.ObjectClass, parentId, obj.Name, obj.DataObjectsStore.MetadataSource), obj);
        }

        /// <summary>
        /// The single-id form leaves the second parent id at -1, which matches what
        /// GetParentedObjectItem stores for objects with one parent.
        /// </summary>
        public static ParentedObjectKey GetParentedObjectKey(SqlTypes objectClass, int parentId)
        {
            return new ParentedObjectKey(objectClass, parentId);
        }
        public static ParentedObjectKey GetParentedObjectKey(SqlTypes objectClass, int parentId, int parentId2)
        {
            return new ParentedObjectKey(objectClass, parentId, parentId2);
        }

        public static SearchItem GetParentedObjectItem(DataObject obj)
        {
            int parentId = -1;
            int parentId2 = -1;
            // An ISub2Object's two ids take precedence: if an object implements both interfaces,
            // ParentId1 overwrites the ISubObject id. Objects with neither interface keep -1 for
            // both ids.
            if (obj is ISubObject)
                parentId = ((ISubObject)obj).ParentId;
            if (obj is ISub2Object)
            {
                parentId = ((ISub2Object)obj).ParentId1;
                parentId2 = ((ISub2Object)obj).ParentId2;
            }

            return new SearchItem(KeyHelper.GetParentedObjectKey(obj.ObjectClass, parentId, parentId2), obj);
        }

        public static ParentedObjectNameKey GetParentedNameKey(SqlTypes objectClass, ObjectName parentName, string name, MetadataSource source)
        {
            // The flag passed on is the source's case-insensitivity. The key itself lower-cases
            // the parent name and schema, while the child name is lowered here.
            bool caseSensitive = !source.Description.IsCaseInsensitive;
            
            if (!caseSensitive)
                name = name.ToLower();

            return new ParentedObjectNameKey(objectClass, parentName, name, !caseSensitive);
        }

        /// <summary>
        /// The key gets an empty child name. With a ParentedNameComparer built with compareName
        /// false, it matches every child of the given parent.
        /// </summary>
        public static ParentedObjectNameKey GetParentedNameKey(SqlTypes objectClass, ObjectName parentName, MetadataSource source)
        {
            return new ParentedObjectNameKey(objectClass, parentName, source.Description.IsCaseInsensitive);
        }
        
        public static SearchItem GetParentedNameItem(DataObject obj, MetadataSource source)
        {
            IParentedNameObject parentedObject = obj as IParentedNameObject;
            // The source is taken as an argument here, rather than from the object's store as the
            // other item builders do.
            ObjectName parentName = parentedObject != null ? parentedObject.ParentName : new ObjectName();


            return new SearchItem(KeyHelper.GetParentedNameKey(obj.ObjectClass, parentName, obj.Name, source), obj);
        }
    }
}
