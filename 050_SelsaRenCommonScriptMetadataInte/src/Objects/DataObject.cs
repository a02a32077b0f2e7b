/*
 * Provides the base for every store object: a back-reference to the store, a fixed type, an id, a
 * name and an abstract SaveData that writes one row array per save kind. Setters in subclasses
 * call the usage helpers so that the store's usage counts follow every change to a referenced
 * name. ResolveLinks checks an object by the interfaces it implements: schema, owner, data type,
 * parent table or view, and data space. It has two modes. In generate mode it logs errors, writes
 * ids, registers file groups and builds partitions. In discovery mode, used by
 * GetDependentObjects, it collects whatever could not be found into a DependentObject list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;
using SelsaRen.Common.Scripting;

#nullable disable

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
    /// <summary>
    /// Common base class for all objects which are retrieved and saved  to DDS 
    /// </summary>
    internal abstract class DataObject
    {
        /// <summary>
        /// ObjectClass is fixed here and cannot change later. ResolveLinks branches on it and uses
        /// it in every error message.
        /// </summary>
        protected DataObject(DataObjectsStore dataObjectsStore, SqlTypes objectType)
        {
            ObjectClass = objectType;
            DataObjectsStore = dataObjectsStore;
        }

        public DataObjectsStore DataObjectsStore { get; }

        public SqlTypes ObjectClass { get; } = SqlTypes.Null;

        public int Id { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Save values to into collection in order to save it in DDS tables later. 
        /// Address from array depends on type of saved object.
        /// </summary>
        /// <param name="values">Collection for saving</param>
        /// <param name="saveDataEnum">Type of saving</param>
        /// <returns>True if saving was successfull</returns>
        internal abstract bool SaveData(object[] values, SaveDataEnum saveDataEnum);
        
        /// <summary>
        /// Builds the label used in ResolveLinks error messages. The name is bracket-quoted, and
        /// for ISchemaObject it is prefixed with the quoted schema, for example schema dbo and name
        /// Orders give [dbo].[Orders].
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture,
                this is ISchemaObject
                    ? $"{((ISchemaObject)this).SchemaName.QuoteString(StringHelper.QuoteType.SquareBracket)}."
                      + $"{Name.QuoteString(StringHelper.QuoteType.SquareBracket)}"
                    : $"{Name.QuoteString(StringHelper.QuoteType.SquareBracket)}");
        }

        #region Usage methods

        /// <summary>
        /// Returns the value the caller should store. If the names are equal under the metadata
        /// source's string comparison, the old instance is kept and the usage counts do not change.
        /// Otherwise the old usage is removed and the new one is added. The passed instance itself
        /// is modified and kept, so callers should not reuse it for another field.
        /// </summary>
        protected ObjectName ProcessObjectNameField(SqlTypes fieldType, ObjectName oldValue, ObjectName newValue)
        {
            if (newValue != null && oldValue != null &&
                DataObjectsStore.MetadataSource.EqualsString(oldValue.Name, newValue.Name) &&
                DataObjectsStore.MetadataSource.EqualsString(oldValue.SchemaName, newValue.SchemaName))
            {
                return oldValue;
            }

            if (oldValue != null)
            {
                DataObjectsStore.ObjectUsageStore.RemoveUsage(fieldType, oldValue);
            }

            if (newValue == null)
                return null;

            // A missing schema is filled in: "sys" for names the store treats as system types,
            // otherwise the store's default schema.
            if (string.IsNullOrEmpty(newValue.SchemaName))
            {
                newValue.SchemaName = DataObjectsStore.IsSystemType(newValue.Name)
                    ? "sys"
                    : DataObjectsStore.DefaultSchemaName;
            }

            // The name is frozen before it is counted, so its name and schema match what was
            // recorded in the usage store.
            newValue.IsReadOnly = true;
            DataObjectsStore.ObjectUsageStore.AddUsage(fieldType, newValue);
            return newValue;
        }

        /// <summary>
        /// Works like ProcessObjectNameField for plain string references, without any schema
        /// defaulting. A null old value removes nothing and a null new value adds nothing.
        /// </summary>
        protected string ProcessStringField(SqlTypes fieldType, string oldValue, string newValue)
        {
            if (newValue != null && oldValue != null &&
                DataObjectsStore.MetadataSource.EqualsString(oldValue, newValue))
            {
                return oldValue;
            }

            if (oldValue != null)
            {
                DataObjectsStore.ObjectUsageStore.RemoveUsage(fieldType, oldValue);
            }

            if (newValue != null)
            {
                DataObjectsStore.ObjectUsageStore.AddUsage(fieldType, newValue);
            }

            return newValue;
        }

        #endregion Usage methods

        #region Dependent objects methods

        /// <summary>
        /// Every AddDependentObject overload does nothing on a null list. Generate mode passes
        /// null, so these calls only take effect during discovery. The two static overloads record
        /// an empty schema.
        /// </summary>
        internal static void AddDependentObject(List<DependentObject> dependentObjects,
            SelsaRen.Common.Scripting.SqlObjClass objClass, string name)
        {
            dependentObjects?.Add(new DependentObject(objClass, string.Empty, name));
        }

        internal static void AddDependentObject(List<DependentObject> dependentObjects,
            SqlTypes types, string name)
        {
            dependentObjects?.Add(new DependentObject(types, string.Empty, name));
        }

        /// <summary>
        /// A missing schema is replaced with the store's default schema, so dependencies are
        /// recorded with a schema-qualified name.
        /// </summary>
        internal void AddDependentObject(List<DependentObject> dependentObjects,
            SqlTypes types, string schemaName, string name)
        {
            if (dependentObjects == null)
                return;

            if (string.IsNullOrEmpty(schemaName))
                schemaName = DataObjectsStore.DefaultSchemaName;

            dependentObjects.Add(new DependentObject(types, schemaName, name));
        }

        /// <summary>
        /// objectName is dereferenced and must not be null.
        /// </summary>
        internal void AddDependentObject(List<DependentObject> dependentObjects,
            SqlTypes types, ObjectName objectName)
        {
            AddDependentObject(dependentObjects, types, objectName.SchemaName, objectName.Name);
        }

        internal void AddDependentObject(List<DependentObject> dependentObjects,
            SelsaRen.Common.Scripting.SqlObjClass types, ObjectName objectName)
        {
            AddDependentObject(dependentObjects, types, objectName.SchemaName, objectName.Name);
        }

        /// <summary>
        /// isSchemedObject chooses between the schema-defaulting overload and the overload that
        /// records an empty schema.
        /// </summary>
        internal void AddDependentObject(List<DependentObject> dependentObjects,
            SqlTypes types, string schemaName, string name, bool isSchemedObject)
        {
            if (isSchemedObject)
                AddDependentObject(dependentObjects, types, schemaName, name);
            else
                AddDependentObject(dependentObjects, types, name);
        }

        internal void AddDependentObject(List<DependentObject> dependentObjects,
            SelsaRen.Common.Scripting.SqlObjClass objClass, string schemaName, string name)
        {
            if (dependentObjects == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(schemaName))
            {
                schemaName = DataObjectsStore.DefaultSchemaName;
            }
            dependentObjects.Add(new DependentObject(objClass, schemaName, name));
        }

        /// <summary>
        /// Runs ResolveLinks in discovery mode and returns what it could not resolve. This call is
        /// not side-effect free: ids that are found are still written onto the object.
        /// </summary>
        internal IEnumerable<DependentObject> GetDependentObjects()
        {
            List<DependentObject> result = new List<DependentObject>();
            ResolveLinks(false, result);

            return result;
        }

        #endregion

        /// <summary>
        /// Runs in generate mode with no dependency list, so failures are logged and nothing is
        /// collected.
        /// </summary>
        internal bool ResolveLinks()
        {
            return ResolveLinks(true, null);
        }

        /// <summary>
        /// Returns false when the schema, principal, data type or parent table or view cannot be
        /// found. The data-space handling that follows never changes the result.
        /// </summary>
        internal virtual bool ResolveLinks(bool generate, List<DependentObject> dependentObjects)
        {
            bool ret = true;

            // The schema is looked up by name only, and on success its id is copied into SchemaId.
            if (this is ISchemaObject)
            {
                string schemaName = ((ISchemaObject)this).SchemaName;
                DataObject schemaObj = DataObjectsStore.FindObject(SqlTypes.Schema, schemaName);
                if (schemaObj != null)
                {
                    ((ISchemaObject)this).SchemaId = schemaObj.Id;
                }
                else
                {
                    if (generate)
                    {
                        DataObjectsStore.SaveError(
                            string.Format("{0} {1} ignored. Schema {2} not found.",
                            ObjectClass, this, schemaName));
                    }

                    AddDependentObject(dependentObjects, SelsaRen.Common.Scripting.SqlObjClass.Schema, schemaName);

                    ret = false;
                }
            }

            if (this is IOwnerObject)
            {
                string principalName = ((IOwnerObject)this).PrincipalName;
                // An empty owner name is treated as having no owner and is not checked.
                if (string.IsNullOrEmpty(principalName) == false)
                {
                    DataObject principalObj = DataObjectsStore.FindObject(SqlTypes.Principal, principalName);
                    if (principalObj != null)
                    {
                        ((IOwnerObject)this).PrincipalId = principalObj.Id;
                    }
                    else
                    {
                        if (generate)
                        {
                            DataObjectsStore.SaveError(
                                string.Format("{0} {1} ignored. Principal {2} not found.",
                                ObjectClass, this, principalName));
                        }

                        AddDependentObject(dependentObjects, SqlTypes.Principal, principalName);

                        ret = false;
                    }
                }
            }

            if (this is ITypeObject)
            {
                // A missing type specification is logged in generate mode but does not set the
                // result to false.
                if (((ITypeObject)this).SqlDataType == null)
                {
                    if (generate)
                    {
                        DataObjectsStore.SaveError(string.Format("{0} {1} ignored. Type not specified.",
                                ObjectClass, this));
                    }
                }
                else
                {
                    string schemaName = ((ITypeObject)this).SqlDataType.SchemaName;
                    string name = ((ITypeObject)this).SqlDataType.Name;

                    // The type is looked up first in its own schema, with the store supplying the
                    // default schema if it has none.
                    SqlType type =
                        DataObjectsStore.FindObjectWithDefaultSchema(SqlTypes.DataType,
                            schemaName, name) as SqlType;

                    // If that fails and this is a parameter, the lookup is tried again in the
                    // schema of the parameter's parent object.
                    if (type == null
                        && this is Parameter)
                    {
                        Parameter parameter = this as Parameter;
                        if (parameter != null)
                        {
                            ISchemaObject parent = DataObjectsStore.FindObjectById(parameter.ParentId) as ISchemaObject;
                            if (parent != null)
                            {
                                type = DataObjectsStore.FindObjectWithDefaultSchema(
                                    SqlTypes.DataType,
                                    parent.SchemaName, name) as SqlType;
                            }
                        }
                    }

                    // The XML schema collection is resolved independently of the type. A missing
                    // collection is logged and recorded as a dependency, but it does not affect
                    // the result.
                    if (((ITypeObject)this).SqlDataType != null &&
                        ((ITypeObject)this).SqlDataType.XmlCollectionSchemaName != null)
                    {
                        DataObject obj = DataObjectsStore.FindObject(SqlTypes.XmlSchemaCollection,
                                ((ITypeObject)this).SqlDataType.XmlCollectionSchemaName.SchemaName,
                                ((ITypeObject)this).SqlDataType.XmlCollectionSchemaName.Name);

                        if (obj == null)
                        {
                            if (generate)
                            {
                                DataObjectsStore.SaveError(
                                    string.Format(
                                        "{0} {1} is ignored. The XmlSchemaCollection ‘{2}’ not found.",
                                        ObjectClass,
                                        this,
                                        ((ITypeObject)this).SqlDataType));
                            }

                            AddDependentObject(dependentObjects,
                                SelsaRen.Common.Scripting.SqlObjClass.XmlSchemaCollection,
                                ((ITypeObject)this).SqlDataType.XmlCollectionSchemaName.SchemaName,
                                ((ITypeObject)this).SqlDataType.XmlCollectionSchemaName.Name);
                        }
                        else
                        {
                            ((ITypeObject)this).SqlDataType.XmlCollectionSchemaId = obj.Id;
                        }
                    }

                    // SetSqlType receives both the resolved store type and the original
                    // specification, which may carry details that the store type does not.
                    if (type != null)
                    {
                        ((ITypeObject)this).SetSqlType(type, ((ITypeObject)this).SqlDataType);
                    }
                    else
                    {
                        if (generate)
                        {
                            DataObjectsStore.SaveError(string.Format(
                                "{0} ‘{1}’ is ignored. Type [{2}].[{3}] not found.",
                                ObjectClass,
                                this,
                                schemaName,
                                name));
                        }

                        AddDependentObject(dependentObjects, SelsaRen.Common.Scripting.SqlObjClass.DataType,
                            schemaName, name);

                        ret = false;
                    }
                }
            }

            // The table or view found here is reused by the data-space step below to avoid a
            // second lookup.
            DataObject linkedTableView = null;

            if (this is ITableViewChild)
            {
                // Children marked HasOnlyTable may only bind to a table; all others accept either
                // a table or a view.
                SqlTypes types = ((ITableViewChild)this).HasOnlyTable
                    ? SqlTypes.Table
                    : SqlTypes.Table | SqlTypes.View;
                DataObject tableViewObj = DataObjectsStore.FindObjectWithDefaultSchema(types,
                    ((ITableViewChild)this).Table.SchemaName,
                    ((ITableViewChild)this).Table.Name);
                if (tableViewObj != null)
                {
                    linkedTableView = tableViewObj;

                    // The search entry is removed before TableId changes and added again
                    // afterwards, so the store indexes this object under its new table id.
                    if (((ITableViewChild)this).TableId != tableViewObj.Id)
                    {
                        DataObjectsStore.RemoveFromSearch(this);
                        ((ITableViewChild)this).TableId = tableViewObj.Id;
                        DataObjectsStore.AddToSearch(this);
                    }
                }
                else
                {
                    if (generate)
                    {
                        DataObjectsStore.SaveError(
                            string.Format("{0} {1} ignored. Table {2} not found.",
                            ObjectClass, this, ((ITableViewChild)this).Table));
                    }

                    AddDependentObject(dependentObjects, types,
                        ((ITableViewChild)this).Table.SchemaName,
                        ((ITableViewChild)this).Table.Name);

                    ret = false;
                }
            }

            // In discovery mode, a data space that is named but not found is recorded with
            // combined file group and partition scheme flags, because either kind could satisfy
            // the name.
            if (this is IDataSpaceObject
                && generate == false
                && string.IsNullOrEmpty(((IDataSpaceObject)this).DataSpaceName) == false
                && (((IDataSpaceObject)this).PartitionColumn) != null)
            {
                DataObject partition = DataObjectsStore.FindObject(
                    SqlTypes.DataSpace, ((IDataSpaceObject)this).DataSpaceName);
                if (partition == null)
                {
                    AddDependentObject(dependentObjects,
                                       SelsaRen.Common.Scripting.SqlObjClass.FileGroup | SelsaRen.Common.Scripting.SqlObjClass.PartitionScheme,
                                       ((IDataSpaceObject)this).DataSpaceName);
                }
            }

            // Generate mode only: binds the data space, numbers partitions and registers partition
            // objects in the store.
            if (this is IDataSpaceObject
                && generate)
            {
                int tableOrViewId = 0;
                int indexId = 0;
                int partitionColumnCount = 0;

                IndexConstraint idxConst = this as IndexConstraint;

                // DefineId runs first so that ParentTableId and IndexId are assigned before they
                // are read below.
                if (idxConst != null)
                    idxConst.DefineId();

                // An object with no data space of its own inherits the one from its table or view.
                // If the earlier table lookup did not set linkedTableView, the parent is found by
                // ParentId.
                if (string.IsNullOrEmpty(((IDataSpaceObject)this).DataSpaceName))
                {
                    if (linkedTableView == null
                        && this is ISubObject)
                    {
                        linkedTableView =
                            DataObjectsStore.FindTableOrViewById(((ISubObject)this).ParentId);
                    }

                    IDataSpaceObject linkedDataSpaceObj = linkedTableView as IDataSpaceObject;
                    if (linkedTableView != null
                        && linkedDataSpaceObj != null)
                    {
                        ((IDataSpaceObject)this).DataSpaceName =
                            linkedDataSpaceObj.DataSpaceName;
                    }
                }

                if (((IDataSpaceObject)this).DataSpaceName != string.Empty)
                {
                    DataObject dataSpaceObject = DataObjectsStore.FindObject(
                        SqlTypes.DataSpace, ((IDataSpaceObject)this).DataSpaceName);

                    if (dataSpaceObject == null)
                    {
                        // An unknown data-space name is registered as a new file group, so a name
                        // that is set normally ends up bound to some data space.
                        dataSpaceObject = DataObjectsStore.AddFileGroup(
                            ((IDataSpaceObject)this).DataSpaceName, false);
                    }

                    if (dataSpaceObject != null)
                    {
                        IDataSpaceObject dsObj = (IDataSpaceObject)this;
                        dsObj.SetDataSpaceObject(dataSpaceObject);
                    }
                    else if (generate)
                    {
                        DataObjectsStore.SaveError(
                            string.Format("{0} {1} ignored. Data space [{2}] not found.",
                                            ObjectClass,
                                            this,
                                            ((IDataSpaceObject)this).DataSpaceName));
                    }

                    // tableOrViewId is the object's own id for tables and views, and the parent
                    // table id for index constraints. For anything else it stays 0 and no
                    // partitions are built.
                    if (ObjectClass == SqlTypes.Table
                        || ObjectClass == SqlTypes.View)
                    {
                        tableOrViewId = Id;
                    }

                    if (idxConst != null)
                    {
                        tableOrViewId = idxConst.ParentTableId;
                        indexId = idxConst.IndexId;
                    }

                    PartitionScheme ps = dataSpaceObject as PartitionScheme;

                    if (ps != null)
                    {
                        // A partition scheme gives one partition per filegroup name, so a scheme
                        // over 4 filegroups yields partitions 1 to 4.
                        if (ps.FilegroupNames.Length > 0)
                        {
                            partitionColumnCount = ps.FilegroupNames.Length;

                            // The partition column is attached only for tables and clustered index
                            // constraints. It is added to the store unless a partition column with
                            // the same parent and name already exists.
                            if ((ObjectClass == SqlTypes.Table
                                || (idxConst != null
                                   && idxConst.IsClustered))
                                && ((IDataSpaceObject)this).PartitionColumn != null)
                            {
                                ((IDataSpaceObject)this).PartitionColumn.ParentId = tableOrViewId;
                                ((IDataSpaceObject)this).PartitionColumn.IndexId = indexId;

                                if (DataObjectsStore.FindSubObject(SqlTypes.PartitionColumn,
                                                                   (((IDataSpaceObject)this).PartitionColumn.ParentId),
                                                                   (((IDataSpaceObject)this).PartitionColumn.Name)) == null)
                                {
                                    DataObjectsStore.AddDataObject(
                                        ((IDataSpaceObject)this).PartitionColumn);
                                }
                            }
                        }
                    }
                    else if (dataSpaceObject is FileGroup)
                    {
                        // A plain file group always has a single partition.
                        partitionColumnCount = 1;
                    }

                    if (tableOrViewId != 0
                        && partitionColumnCount > 0)
                    {
                        // curIndexes marks which partition numbers, from 1 up to the count, are
                        // already covered by an existing partition. Slot pn-1 belongs to number
                        // pn.
                        int[] curIndexes = new int[partitionColumnCount];
                        for (int k = 0; k < curIndexes.Length; k++)
                        {
                            curIndexes[k] = 0;
                        }

                        // The default compression is NONE. For columnstore indexes, a
                        // DataCompression value of 4 selects COLUMNSTORE_ARCHIVE and any other
                        // value selects COLUMNSTORE.
                        string compression = "NONE";
                        Index idx = this as Index;
                        if (idx != null && idx.IsColumnstoreIndex)
                        {
                            if (idx.DataCompression == 4)
                            {
                                compression = "COLUMNSTORE_ARCHIVE";
                            }
                            else
                            {
                                compression = "COLUMNSTORE";
                            }
                        }

                        bool applyInheritedCompression = false;
                        foreach (Partition partition in ((IDataSpaceObject)this).Partitions)
                        {
                            // Partition number 0 carries a setting for the whole object. Its
                            // compression is taken, the list is cleared and every partition is
                            // regenerated below; the break runs immediately, so the cleared list
                            // is not enumerated further.
                            if (partition.PartitionNumber == 0)
                            {
                                compression = partition.DataCompression;
                                ((IDataSpaceObject)this).Partitions.Clear();
                                applyInheritedCompression = true;
                                break;
                            }

                            int pn = partition.PartitionNumber;

                            // Only the first partition with each in-range number receives an id
                            // and owner ids. For example, with a count of 3 and partitions
                            // numbered 2, 2 and 5, only the first 2 is numbered, curIndexes
                            // becomes [0,1,0], and the loop below adds partitions 1 and 3.
                            if (pn > 0 && pn <= curIndexes.Length && curIndexes[pn - 1] == 0)
                            {
                                partition.Id =
                                    GeneratingHelper.GetNextId(SqlTypes.Partition);
                                partition.ParentId = tableOrViewId;
                                partition.IndexId = indexId;

                                curIndexes[pn - 1] = 1;
                            }
                        }

                        // Creates a partition for each number that is still unmarked, or for every
                        // number when a whole-object compression was found. New partitions carry
                        // the compression chosen above.
                        for (int k = 0; k < curIndexes.Length; k++)
                        {
                            if (curIndexes[k] == 0
                                || applyInheritedCompression)
                            {
                                Partition p = new Partition(DataObjectsStore);
                                p.Id = GeneratingHelper.GetNextId(SqlTypes.Partition);
                                p.ParentId = tableOrViewId;
                                p.IndexId = indexId;
                                p.PartitionNumber = k + 1;

                                p.DataCompression = compression;

                                ((IDataSpaceObject)this).Partitions.Add(p);
                            }
                        }
                    }
                }

                // For a clustered index constraint, the data space is kept in step with the table.
                // An index that names its own data space pushes it to the table; otherwise the
                // index takes the table's data space.
                if (idxConst != null &&
                    idxConst.IsClustered)
                {
                    if (linkedTableView == null)
                    {
                        linkedTableView =
                            DataObjectsStore.FindTableOrViewById(idxConst.ParentId);
                    }

                    IDataSpaceObject linkedDataSpaceObj = linkedTableView as IDataSpaceObject;
                    if (linkedDataSpaceObj != null)
                    {
                        if (string.IsNullOrEmpty(((IndexConstraint)this).DataSpaceName) == false)
                        {
                            linkedDataSpaceObj.CopyDataSpaceFrom(idxConst);
                        }
                        else
                        {
                            idxConst.CopyDataSpaceFrom(linkedDataSpaceObj);
                        }

                        // An index without a partition column borrows the table's and stamps it
                        // with the index id.
                        if (idxConst.PartitionColumn == null)
                        {
                            idxConst.PartitionColumn =
                                linkedDataSpaceObj.PartitionColumn;
                            if (idxConst.PartitionColumn != null)
                            {
                                idxConst.PartitionColumn.IndexId =
                                    idxConst.IndexId;
                            }
                        }

                        if (idxConst.Partitions.Count > 0)
                        {
                            // If the table already has partitions, partitions with matching
                            // numbers take the index's IndexId and compression. Otherwise the
                            // index's partitions are added to the store as they are.
                            if (linkedDataSpaceObj.Partitions.Count > 0)
                            {
                                foreach (Partition p in idxConst.Partitions)
                                {
                                    Partition pp = SearchHelper.FindPartitionByNumber(
                                        linkedDataSpaceObj.Partitions, p.PartitionNumber);

                                    if (pp != null)
                                    {
                                        pp.IndexId = p.IndexId;
                                        pp.DataCompression = p.DataCompression;
                                    }
                                }
                            }
                            else
                            {
                                foreach (Partition p in idxConst.Partitions)
                                {
                                    DataObjectsStore.AddDataObject(p);
                                }
                            }
                        }
                    }
                }
                else if (tableOrViewId != 0
                         && partitionColumnCount > 0)
                {
                    foreach (Partition p in ((IDataSpaceObject)this).Partitions)
                    {
                        DataObjectsStore.AddDataObject(p);
                    }
                }
                else if (idxConst != null
                         && idxConst.Partitions.Count > 0
                         && linkedTableView != null)
                {
                    foreach (Partition p in idxConst.Partitions)
                    {
                        DataObjectsStore.AddDataObject(p);
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// This does nothing by default; only subclasses that override it write anything to the
        /// metadata source.
        /// </summary>
        internal virtual void SaveData(MetadataSource source)
        {
        }
    }
}
