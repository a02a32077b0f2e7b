/*
 * Base class for metadata objects kept in a DataObjectsStore. ResolveLinks swaps names for the ids
 * of store objects: schema, owner principal, data type, parent table or view, and data space. It
 * runs in two modes. In generate mode it logs missing referents as store errors and builds
 * partition rows. In collect mode it gathers the missing referents as DependentObject entries,
 * which GetDependentObjects returns. ProcessStringField and ProcessObjectNameField keep the
 * store's usage counts in step with field changes, and subclasses fill row arrays through
 * SaveData.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;
using SelsaRen.Common.ScriptMetadata.Properties;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
    internal abstract class DataObject
    {
        /// <summary>
        /// The store this object searches for its referents, reports errors to and registers name
        /// usage with; set only by the constructor.
        /// </summary>
        private readonly DataObjectsStore m_dataObjectsStore;
        /// <summary>
        /// The initializer is always replaced by the constructor with the type the subclass passes;
        /// it is what every SaveError call reports as the object's class.
        /// </summary>
        private readonly SqlTypes m_objectClass = SqlTypes.Null;

        private int m_id;
        private string m_name;


        /// <summary>
        /// No-op by default; subclasses may override it to write themselves to a MetadataSource.
        /// </summary>
        internal virtual void SaveData(MetadataSource source)
        {
        }

        /// <summary>
        /// Generate mode with no dependents list: errors go to the store and partitions are built,
        /// and the result has the same meaning as in the overload.
        /// </summary>
        internal bool ResolveLinks()
        {
            return ResolveLinks(true, null);
        }
        
        /// <summary>
        /// Collect mode logs no errors and skips the partition work, so the list ends with one
        /// entry per missing referent. For example, an object whose schema and data type are both
        /// unknown yields two entries.
        /// </summary>
        internal IEnumerable<DependentObject> GetDependentObjects()
        {
            List<DependentObject> dependentObjects = new List<DependentObject>();
            
            ResolveLinks(false, dependentObjects);
            
            return dependentObjects;
        }

        /// <summary>
        /// Checks each capability interface this object implements in a fixed order: schema, owner,
        /// type, table or view, then data space. Found referents hand their ids to this object.
        /// Missing ones add a dependent when the list is not null and, in generate mode, a store
        /// error. The result turns false if a schema, principal, type or table was missing. Missing
        /// XML schema collections and data spaces leave it true. Overrides such as ForeignKey run
        /// this first and stop on false.
        /// </summary>
        internal virtual bool ResolveLinks(bool generate, List<DependentObject> dependentObjects)
        {
            bool showWarrningIfSchemaNull = true;

            ISchemaObject sortedObj = this as ISchemaObject;
            if (sortedObj != null)
            {
                // Unlike the owner branch below, there is no emptiness check here, so every schema
                // object's schema name is looked up.
                string schemaName = sortedObj.SchemaName;
                DataObject ob = m_dataObjectsStore.FindObject(SqlTypes.Schema,
                                                              schemaName);
                if (ob != null)
                {
                    sortedObj.SchemaId = ob.Id;
                }
                else
                {
                    if (generate)
                    {
                        m_dataObjectsStore.SaveError(Resources.IgnoreObjectSchemaNotFound, ObjectClass, this,
                            schemaName);
                    }

                    // Recorded by name only; the two-argument overload stores an empty schema
                    // part.
                    AddDependentObject(dependentObjects, SqlObjClass.Schema, schemaName);
                    showWarrningIfSchemaNull = false;
                }
            }

            IOwnerObject ownObj = this as IOwnerObject;
            if (ownObj != null)
            {
                string principalname = ownObj.PrincipalName;
                // A null or empty owner name is skipped entirely: no lookup, no error, no
                // dependent.
                if (!String.IsNullOrEmpty(principalname))
                {
                    DataObject ob = m_dataObjectsStore.FindObject(SqlTypes.Principal,
                                                                  principalname);
                    if (ob != null)
                    {
                        ownObj.PrincipalId = ob.Id;
                    }
                    else
                    {
                        if (generate)
                        {
                            m_dataObjectsStore.SaveError(Resources.IgnoreObjectPrincipalNotFound, ObjectClass, this,
                                principalname);
                        }

                        AddDependentObject(dependentObjects, SqlTypes.Principal, principalname);
                        showWarrningIfSchemaNull = false;
                    }
                }
            }

            ITypeObject typeObj = this as ITypeObject;
            if (typeObj != null)
            {
                // A type object with no data type set logs an error in generate mode, but adds no
                // dependent and leaves the result true.
                if (typeObj.SqlDataType == null)
                {
                    if (generate)
                    {
                        m_dataObjectsStore.SaveError(Resources.IgnoreObjectTypeNotSet, ObjectClass, this);
                    }
                }
                else
                {
                    string schemaName = typeObj.SqlDataType.SchemaName;
                    string name = typeObj.SqlDataType.Name;
                    
                    SqlType type = m_dataObjectsStore.FindObjectWithDefaultSchema(SqlTypes.DataType, schemaName, name) as SqlType;

                    // Function parameters are in SqlParameter not in Parameter object.
                    if (type == null && typeObj is Parameter)
                    {
                        // Retries the type name under the schema of the object found by the
                        // parameter's ParentId. This lets a type in that object's schema be found
                        // when the first lookup missed.
                        Parameter param = typeObj as Parameter;

                        if (param != null)
                        {
                            ISchemaObject schemaObject =
                                m_dataObjectsStore.FindObjectById(param.ParentId) as ISchemaObject;
                            if (schemaObject != null)
                            {
                                type = m_dataObjectsStore.FindObjectWithDefaultSchema(SqlTypes.DataType,
                                    schemaObject.SchemaName, name) as SqlType;
                            }
                        }
                    }

                    // Check if XML type with typed XML
                    if (typeObj.SqlDataType != null && typeObj.SqlDataType.XmlCollectionSchemaName != null)
                    {
                        // The collection id goes onto the data type whether or not the base type
                        // itself was found. A missing collection adds a dependent but does not
                        // change the result.
                        DataObject xmlCollectionType =
                            m_dataObjectsStore.FindObject(SqlTypes.XmlSchemaCollection,
                                typeObj.SqlDataType.XmlCollectionSchemaName.SchemaName,
                                typeObj.SqlDataType.XmlCollectionSchemaName.Name);

                        if (xmlCollectionType == null)
                        {
                            if (generate)
                            {
                                m_dataObjectsStore.SaveError(Resources.IgnoreObjectXmlSchemaCollectionNotFound, ObjectClass, this, typeObj.SqlDataType.ToString());
                            }

                            AddDependentObject(dependentObjects, SqlObjClass.XmlSchemaCollection, typeObj.SqlDataType.XmlCollectionSchemaName.SchemaName, typeObj.SqlDataType.XmlCollectionSchemaName.Name);
                        }
                        else
                        {
                            typeObj.SqlDataType.XmlCollectionSchemaId = xmlCollectionType.Id;
                        }
                    }

                    // SetSqlType receives both the store's type object and the declared data type.
                    if (type != null)
                    {
                        typeObj.SetSqlType(type, typeObj.SqlDataType);
                    }
                    else
                    {
                        if (generate)
                        {
                            m_dataObjectsStore.SaveError(Resources.IgnoreObjectTypeNotFound, ObjectClass, this, schemaName,
                                name);
                        }

                        // Example: a declared type s.T that is not found adds a Type dependent (s,
                        // T). If the schema part is empty, AddDependentObject records it under the
                        // store's default schema instead.
                        AddDependentObject(dependentObjects, SqlObjClass.Type, schemaName, name);
                        showWarrningIfSchemaNull = false;
                    }
                }
            }

            DataObject tableObject = null;
            ITableViewChild tablechild = this as ITableViewChild;
            if (tablechild != null)
            {
                // Children that may belong to views search tables and views together by OR-ing the
                // two flags.
                SqlTypes ob = tablechild.HasOnlyTable ? SqlTypes.Table : SqlTypes.Table | SqlTypes.View;
                DataObject dependent = this.DataObjectsStore.FindObjectWithDefaultSchema(ob, tablechild.Table.SchemaName, tablechild.Table.Name);
                if (dependent != null)
                {
                    // Kept so the data space step below can inherit from the same table or view
                    // without a second lookup.
                    tableObject = dependent;
                    // The object is taken out of the store's search before TableId changes and
                    // added back after, so its search entries follow the new id.
                    if (tablechild.TableId != dependent.Id)
                    {
                        this.DataObjectsStore.RemoveFromSearch(this);
                        tablechild.TableId = dependent.Id;
                        this.DataObjectsStore.AddToSearch(this);
                    }
                }
                else
                {
                    if (generate)
                    {
                        this.DataObjectsStore.SaveError(Resources.IgnoreObjectTableNotFound, ObjectClass, this, tablechild.Table);
                    }

                    this.AddDependentObject(dependentObjects, ob, tablechild.Table.SchemaName, tablechild.Table.Name);
                    showWarrningIfSchemaNull = false;
                }
            }

            IDataSpaceObject idsObj = this as IDataSpaceObject;
            // In collect mode a data space is reported only when the object names one, has a
            // partition column, and no such data space exists.
            if (idsObj != null && !generate && !string.IsNullOrEmpty(idsObj.DataSpaceName) && idsObj.PartitionColumn != null && this.DataObjectsStore.FindObject(SqlTypes.DataSpace, idsObj.DataSpaceName) == null)
            {
                AddDependentObject(dependentObjects, SqlObjClass.DataSpace, idsObj.DataSpaceName);
            }

            // Generate mode only: settle the data space, then create one Partition per partition
            // of that space for the owning table, view or index.
            if (idsObj != null & generate)
            {
                int ownerObjId = 0;
                int ownerObjSubId = 0;
                int newPartCount = 0;

                // define index id that wil be used on copied partitions table
                IndexConstraint idxc = this as IndexConstraint;
                if (idxc != null)
                {
                    // Runs before IndexId is read below into ownerObjSubId and the partition
                    // column.
                    idxc.DefineId();
                }

                // An object with no data space of its own inherits its table's or view's. That
                // object is found through ParentId when the table link above found nothing.
                if (String.IsNullOrEmpty(idsObj.DataSpaceName))
                {
                    ISubObject subObj = this as ISubObject;
                    if (tableObject == null && subObj != null)
                    {
                        tableObject = this.DataObjectsStore.FindTableOrViewById(subObj.ParentId);
                    }
                    
                    IDataSpaceObject dataspace = tableObject as IDataSpaceObject;

                    if (tableObject != null && dataspace != null)
                    {
                        idsObj.DataSpaceName = dataspace.DataSpaceName;
                    }
                }

                if (idsObj.DataSpaceName != String.Empty)
                {
                    DataObject dso = m_dataObjectsStore.FindObject(SqlTypes.DataSpace, idsObj.DataSpaceName);

                    // create default filegroup
                    if (dso == null)
                    {
                        // A name that matches no data space becomes a new filegroup in the store.
                        // The error branch below is reached only if AddFileGroup returns null.
                        dso = m_dataObjectsStore.AddFileGroup(idsObj.DataSpaceName, false);
                    }

                    if (dso != null)
                    {
                        idsObj.SetDataSpaceObject(dso);
                    }
                    else
                    {
                        if (generate)
                        {
                            m_dataObjectsStore.SaveError(Resources.IgnoreObjectDataspaceNotFound, ObjectClass, this, idsObj.DataSpaceName);
                        }
                    }

                    // Partitions are owned by the table or view itself, or, for an index, by its
                    // parent table with the index id as sub id. Any other object keeps ownerObjId
                    // 0 and gets no partitions.
                    if (ObjectClass == SqlTypes.Table || ObjectClass == SqlTypes.View)
                    {
                        ownerObjId = this.Id;
                    }
                    if (idxc != null)
                    {
                        ownerObjId = idxc.ParentTableId;
                        ownerObjSubId = idxc.IndexId;
                    }

                    PartitionScheme ps = dso as PartitionScheme;
                    if (ps != null)
                    {
                        // A partition scheme yields one partition per filegroup name; a scheme
                        // with no names yields none.
                        if (ps.FilegroupNames.Length > 0)
                        {
                            newPartCount = ps.FilegroupNames.Length;

                            //add missing partition column
                            if ((ObjectClass == SqlTypes.Table || (idxc != null && idxc.IsClustered)) &&
                                idsObj.PartitionColumn != null)
                            {
                                idsObj.PartitionColumn.ParentId = ownerObjId;
                                idsObj.PartitionColumn.IndexId = ownerObjSubId;

                                // check if partition column exists - there can only be one
                                if (this.DataObjectsStore.FindSubObject(SqlTypes.PartitionColumn, idsObj.PartitionColumn.ParentId, idsObj.PartitionColumn.Name) == null)
                                {
                                    this.DataObjectsStore.AddDataObject(idsObj.PartitionColumn);
                                }
                            }
                        }
                    }
                    else if (dso is FileGroup)
                    {
                        // A plain filegroup holds exactly one partition.
                        newPartCount = 1;
                    }

                    if (ownerObjId != 0 && newPartCount > 0)
                    {
                        // partitions[k] marks whether partition number k+1 is already covered by
                        // an existing Partition; 0 means one must still be created.
                        int[] partitions = new int[newPartCount];
                        for (int i = 0; i < partitions.Length; i++)
                        {
                            partitions[i] = 0;
                        }

                        // Compression for new partitions: NONE, or COLUMNSTORE for a columnstore
                        // index, or COLUMNSTORE_ARCHIVE when that index's DataCompression is 4.
                        string defaultPartCompr = "NONE";
                        Index idx = idsObj as Index;
                        if (idx != null && idx.IsColumnstoreIndex)
                        {
                            if (idx.DataCompression == 4)
                            {
                                defaultPartCompr = "COLUMNSTORE_ARCHIVE";
                            }
                            else
                            {
                                defaultPartCompr = "COLUMNSTORE";
                            }
                        }

                        bool makeNew = false;
                        foreach (Partition part in idsObj.Partitions)
                        {
                            // A partition numbered 0 serves as a template for all of them. Its
                            // compression becomes the default, the current list is dropped, and
                            // makeNew forces every number to be created again. The loop stops
                            // right after Clear, so the changed collection is not enumerated
                            // further.
                            if (part.PartitionNumber == 0)
                            {
                                defaultPartCompr = part.DataCompression;
                                idsObj.Partitions.Clear();
                                makeNew = true;
                                break;
                            }

                            int pnum = part.PartitionNumber;
                            // Numbers outside 1..count and repeats of a number get no new id or
                            // owner. Example: with 3 filegroups and existing parts numbered 2 and
                            // 2, the first 2 is claimed and marks slot 1, the second is skipped,
                            // and slots 0 and 2 become new partitions 1 and 3.
                            if (pnum > 0 && pnum <= partitions.Length && partitions[pnum - 1] == 0)
                            {
                                part.Id = GeneratingHelper.GetNextId(SqlTypes.Partition);
                                part.ParentId = ownerObjId;
                                part.IndexId = ownerObjSubId;
                                partitions[pnum - 1] = 1;
                            }
                        }

                        for (int i = 0; i < partitions.Length; i++)
                        {
                            if (partitions[i] == 0 || makeNew)
                            {
                                Partition np = new Partition(this.DataObjectsStore);
                                np.Id = GeneratingHelper.GetNextId(SqlTypes.Partition);
                                np.ParentId = ownerObjId;
                                np.IndexId = ownerObjSubId;
                                np.PartitionNumber = i + 1;
                                np.DataCompression = defaultPartCompr;

                                idsObj.Partitions.Add(np);
                            }
                        }
                    }
                }

                // A clustered index and its table share one data space. Whichever side names a
                // data space copies it to the other, and the index borrows the table's partition
                // column if it has none. When both have partitions, each index partition sets the
                // index id and compression of the table partition with the same number. Index
                // partitions are added to the store directly only when the table has none.
                if (idxc != null && idxc.IsClustered)
                {
                    if (tableObject == null)
                    {
                        tableObject = this.DataObjectsStore.FindTableOrViewById(idxc.ParentId);
                    }

                    IDataSpaceObject newIdsObj = tableObject as IDataSpaceObject;
                    if (newIdsObj != null)
                    {
                        // Find index partition scheme and partitions
                        if (!String.IsNullOrEmpty(idxc.DataSpaceName))
                        {
                            newIdsObj.CopyDataSpaceFrom(idxc);
                        }
                        else
                        {
                            idxc.CopyDataSpaceFrom(newIdsObj);
                        }

                        if (idxc.PartitionColumn == null)
                        {
                            idxc.PartitionColumn = newIdsObj.PartitionColumn;
                            if (idxc.PartitionColumn != null)
                            {
                                idxc.PartitionColumn.IndexId = idxc.IndexId;
                            }
                        }

                        if (idxc.Partitions.Count > 0)
                        {
                            if (newIdsObj.Partitions.Count > 0)
                            {
                                //set indices to have correct corresponding partitions
                                foreach (Partition ip in idxc.Partitions)
                                {
                                    Partition tp =
                                        SearchHelper.FindPartitionByNumber(newIdsObj.Partitions, ip.PartitionNumber);
                                    if (tp != null)
                                    {
                                        tp.IndexId = ip.IndexId;
                                        tp.DataCompression = ip.DataCompression;
                                    }
                                }
                            }
                            else
                            {
                                foreach (Partition np in idxc.Partitions)
                                {
                                    this.DataObjectsStore.AddDataObject(np);
                                }
                            }
                        }
                    }
                }
                else if (ownerObjId != 0 && newPartCount > 0)
                {
                    foreach (Partition par in idsObj.Partitions)
                    {
                        this.DataObjectsStore.AddDataObject(par);
                    }
                }
                else if (idxc != null && idxc.Partitions.Count > 0 && tableObject != null)
                {
                    foreach (Partition p in idxc.Partitions)
                    {
                        this.DataObjectsStore.AddDataObject(p);
                    }
                }
            }

            return showWarrningIfSchemaNull;
        }
        
        /// <summary>
        /// Static overloads record a name with an empty schema part, and do nothing when no list is
        /// being collected.
        /// </summary>
        internal static void AddDependentObject(List<DependentObject> dependentObjects, SqlObjClass objClass, string name)
        {
            if (dependentObjects != null)
            {
                dependentObjects.Add(new DependentObject(objClass, string.Empty, name));
            }
        }
        internal static void AddDependentObject(List<DependentObject> dependentObjects, SqlTypes types, string name)
        {
            if (dependentObjects != null)
            {
                dependentObjects.Add(new DependentObject(types, string.Empty, name));
            }
        }
        /// <summary>
        /// A null or empty schema is replaced by the store's default schema. This makes a type
        /// named T with no schema and the same T under the default schema produce the same entry.
        /// </summary>
        internal void AddDependentObject(List<DependentObject> dependentObjects, SqlTypes types, string schemaName, string name)
        {
            if (dependentObjects != null)
            {
                if (String.IsNullOrEmpty(schemaName))
                {
                    schemaName = m_dataObjectsStore.DefaultSchemaName;
                }
                dependentObjects.Add(new DependentObject(types, schemaName, name));
            }
        }
        internal void AddDependentObject(List<DependentObject> dependentObjects, SqlTypes types, ObjectName objectName)
        {
            AddDependentObject(dependentObjects, types, objectName.SchemaName, objectName.Name);
        }
        internal void AddDependentObject(List<DependentObject> dependentObjects, SqlObjClass types, ObjectName objectName)
        {
            AddDependentObject(dependentObjects, types, objectName.SchemaName, objectName.Name);
        }
        /// <summary>
        /// Picks the schema-qualified or name-only form according to isSchemedObject.
        /// </summary>
        internal void AddDependentObject(List<DependentObject> dependentObjects, SqlTypes types, string schemaName, string name, bool isSchemedObject)
        {
            if (isSchemedObject)
            {
                AddDependentObject(dependentObjects, types, schemaName, name);
            }
            else
            {
                AddDependentObject(dependentObjects, types, name);
            }
        }
        /// <summary>
        /// Same defaulting as the SqlTypes overload, but the entry is tagged with a SqlObjClass.
        /// </summary>
        internal void AddDependentObject(List<DependentObject> dependentObjects, SqlObjClass objClass, string schemaName, string name)
        {
            if (dependentObjects != null)
            {
                if (String.IsNullOrEmpty(schemaName))
                {
                    schemaName = m_dataObjectsStore.DefaultSchemaName;
                }
                    dependentObjects.Add(new DependentObject(objClass, schemaName, name));
                
            }
        }

        /// <summary>
        /// Keeps the usage store matching the field. If the two values are equal by the metadata
        /// source's string comparison, it returns the old value and changes nothing. Otherwise it
        /// removes the old value's usage, adds the new one's, and returns the new value; null on
        /// either side adds or removes nothing. Callers assign the result back to their field.
        /// </summary>
        protected string ProcessStringField(SqlTypes fieldType, string oldValue, string newValue)
        {
            if (newValue != null && oldValue != null && this.DataObjectsStore.MetadataSource.EqualsString(oldValue, newValue))
            {
                return oldValue;
            }

            if (oldValue != null)
            {
                this.DataObjectsStore.ObjectUsageStore.RemoveUsage(fieldType, oldValue);
            }
            if (newValue != null)
            {
                this.DataObjectsStore.ObjectUsageStore.AddUsage(fieldType, newValue);
            }
            return newValue;
        }
        /// <summary>
        /// Works like ProcessStringField for schema-qualified names, comparing both the name and
        /// the schema. A new name without a schema gets sys if the store calls it a system type, or
        /// otherwise the default schema. It is then marked read-only before its usage is added, so
        /// the registered name cannot drift from the field.
        /// </summary>
        protected ObjectName ProcessObjectNameField(SqlTypes fieldType, ObjectName oldValue, ObjectName newValue)
        {
            if (newValue != null && oldValue != null &&
                this.DataObjectsStore.MetadataSource.EqualsString(oldValue.Name, newValue.Name) &&
                this.DataObjectsStore.MetadataSource.EqualsString(oldValue.SchemaName, newValue.SchemaName))
            {
                return oldValue;
            }

            if (oldValue != null)
            {
                this.DataObjectsStore.ObjectUsageStore.RemoveUsage(fieldType, oldValue);
            }
            if (newValue != null)
            {
                if (String.IsNullOrEmpty(newValue.SchemaName))
                {
                    if (DataObjectsStore.IsSystemType(newValue.Name))
                    {
                        newValue.SchemaName = "sys";
                    }
                    else
                    {
                        newValue.SchemaName = this.DataObjectsStore.DefaultSchemaName;
                    }
                }

                newValue.IsReadOnly = true;
                this.DataObjectsStore.ObjectUsageStore.AddUsage(fieldType, newValue);
            }
            return newValue;
        }

        /// <summary>
        /// Display form quoted by StringHelper in square-bracket style: schema and name joined by a
        /// dot for schema objects, otherwise the name alone.
        /// </summary>
        public override string ToString()
        {
            if (this is ISchemaObject)
            {
                return string.Format(CultureInfo.InvariantCulture, "{0}.{1}",
                    StringHelper.QuoteString(((ISchemaObject)this).SchemaName, StringHelper.QuoteType.SquareBracket),
                    StringHelper.QuoteString(Name, StringHelper.QuoteType.SquareBracket));
            }

            return string.Format(CultureInfo.InvariantCulture, "{0}",
                StringHelper.QuoteString(Name, StringHelper.QuoteType.SquareBracket));
        }


        protected DataObject(DataObjectsStore dataObjectsStore, SqlTypes objectType)
        {
            m_objectClass = objectType;
            m_dataObjectsStore = dataObjectsStore;
        }

        /// <summary>
        /// Fills values with this object's columns for the row set named by saveDataEnum. Returns
        /// whether this object contributes a row to that set.
        /// </summary>
        internal abstract bool SaveData(Object[] values, SaveDataEnum saveDataEnum);


        /// <summary>
        /// The key other objects link to; ResolveLinks copies referents' Id into SchemaId,
        /// PrincipalId, TableId and similar fields.
        /// </summary>
        public int Id
        {
            get { return m_id; }
            set { m_id = value; }
        }

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public SqlTypes ObjectClass
        {
            get { return m_objectClass; }
        }

        public DataObjectsStore DataObjectsStore
        {
            get { return m_dataObjectsStore; }
        }

    }
}
