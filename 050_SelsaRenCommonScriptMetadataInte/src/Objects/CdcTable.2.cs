/*
 * Models a table enabled for change data capture. The source table is named through Source_schema
 * and Source_name, which are mirrored into the ObjectName returned by ParentName; the capture
 * instance and options are set through properties, and captured column names can be loaded from a
 * comma-separated list. ResolveLinks looks the source table up in the shared DataObjectsStore and
 * marks it as tracked. When generating, it also adds one CdcColumn per captured column to that
 * store, and SaveData then writes this object as one row of the cdcTables set. Set the source
 * names before Capture_instance, because an empty capture instance is built from them at the
 * moment it is assigned.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;
using SelsaRen.Common.ScriptMetadata.Properties;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Scripting.Metadata;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
    /// <summary>
    /// Represents CDC table
    /// </summary>
    internal class CdcTable : DataObject, IParentedNameObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CdcTable"/> class.
        /// </summary>
        /// <param name="dataObjectsStore">The data objects store.</param>
        public CdcTable(DataObjectsStore dataObjectsStore)
            : base(dataObjectsStore, SqlTypes.CdcTable)
        {
            // Starts empty, so ResolveLinks captures every column of the source table unless
            // ProcessCapturedColumns adds names.
            captured_column_list = new List<string>();
            // Defaults used when these options are not assigned later through the properties.
            supports_net_changes = true; //default value
            filegroup_name = null; //default value
            partition_switch = 1; //default value
        }

        #region . Public properties .
        /// <summary>
        /// Gets or sets the source_object_id.
        /// </summary>
        /// <value>The source_object_id.</value>
        internal int Source_object_id
        {
            get { return source_object_id; }
            set { source_object_id = value; }
        }

        /// <summary>
        /// Gets or sets the capture_instance.
        /// </summary>
        /// <value>The capture_instance.</value>
        internal string Capture_instance
        {
            get { return capture_instance; }
            set 
            {
                capture_instance = value;
                
                // A null or empty value is replaced by schema and table joined with an underscore,
                // e.g. schema dbo and table Orders give dbo_Orders. The source names are read at
                // this moment, so if both are still null the result is just "_".
                if (string.IsNullOrEmpty(capture_instance))
                {
                    capture_instance = string.Format(CultureInfo.InvariantCulture, "{0}_{1}", source_schema, source_name);
                }
                
                // Name follows the capture instance, so the object is reported under that name
                // rather than under the source table's name.
                Name = capture_instance; //set name as capture_instance for auditing
            }
        }

        /// <summary>
        /// Gets or sets the supports_net_changes.
        /// </summary>
        /// <value>The supports_net_changes.</value>
        internal bool Supports_net_changes
        {
            get { return supports_net_changes; }
            set { supports_net_changes = value; }
        }

        /// <summary>
        /// Gets or sets the name of the role.
        /// </summary>
        /// <value>The name of the role.</value>
        internal string Role_name
        {
            get { return role_name; }
            set { role_name = value; }
        }

        /// <summary>
        /// Gets or sets the index_name.
        /// </summary>
        /// <value>The index_name.</value>
        internal string Index_name
        {
            get { return index_name; }
            set { index_name = value; }
        }

        /// <summary>
        /// Gets or sets the name of the filegroup.
        /// </summary>
        /// <value>The name of the filegroup.</value>
        internal string Filegroup_name
        {
            get { return filegroup_name; }
            set { filegroup_name = value; }
        }

        /// <summary>
        /// Gets or sets the partition_switch.
        /// </summary>
        /// <value>The partition_switch.</value>
        internal int Partition_switch
        {
            get { return partition_switch; }
            set { partition_switch = value; }
        }

        /// <summary>
        /// Gets or sets the source_schema.
        /// </summary>
        /// <value>The source_schema.</value>
        internal string Source_schema
        {
            get { return source_schema; }
            set 
            { 
                source_schema = value;
                // Kept in step with sourceName so ParentName always reflects the current schema;
                // Source_name does the same for the table name.
                sourceName.SchemaName = source_schema;
            }
        }

        /// <summary>
        /// Gets or sets the name of the source.
        /// </summary>
        /// <value>The name of the source.</value>
        internal string Source_name
        {
            get { return source_name; }
            set 
            { 
                source_name = value;
                sourceName.Name = source_name;
            }
        }

        internal List<string> Captured_column_list
        {
            get { return captured_column_list; }
        }
        #endregion

        #region . Private fields .
        int source_object_id;
        string capture_instance;
        bool supports_net_changes;
        string role_name;
        string index_name;
        string filegroup_name;
        int partition_switch;
        string source_schema;
        string source_name;
        readonly List<string> captured_column_list;
        #endregion

        /// <summary>
        /// Splits on commas and trims each entry, appending to any names already present; for
        /// example " Id , Name" adds Id and Name. An empty string still adds one empty entry, which
        /// makes the list non-empty, so ResolveLinks takes the named-column path.
        /// </summary>
        internal void ProcessCapturedColumns(string columnList)
        {
            string[] columns = columnList.Split(',');
            foreach (string columnName in columns)
            {
                captured_column_list.Add(columnName.Trim());
            }
        }

        #region . IObjectParent support .
        /// <summary>
        /// Created once and changed in place by the Source_schema and Source_name setters rather
        /// than replaced.
        /// </summary>
        private readonly ObjectName sourceName = new ObjectName();

        public ObjectName ParentName
        {
            get { return sourceName; }
            set
            {
                // A null assignment is ignored; otherwise the values go through the property
                // setters so the plain fields and sourceName stay in sync.
                if (value != null)
                {
                    Source_schema = value.SchemaName;
                    Source_name = value.Name;
                }
            }
        }
        #endregion

        /// <summary>
        /// Returns false without resolving base links when the source is in the cdc schema or the
        /// source table is not in the store. A missing table is recorded as a dependent object, and
        /// errors are logged only in generate mode.
        /// </summary>
        internal override bool ResolveLinks(bool generate, List<DependentObject> dependentObjects)
        {
            // The schema comparison uses the metadata source's own string comparison, so its case
            // rules apply.
            if (DataObjectsStore.MetadataSource.EqualsString(source_schema, "cdc"))
            {
                if (generate)
                {
                    DataObjectsStore.SaveError(Resources.IgnoreCdcEnableTable, source_schema, source_name, "Tables contained in the cdc schema cannot be enabled for Change Data Capture.");
                }

                return false;
            }

            DataObject objectTable = DataObjectsStore.FindObject(SqlTypes.Table, source_schema, source_name);
            
            Table table = objectTable as Table;
            if (null == table)
            {
                if (generate)
                {
                    DataObjectsStore.SaveError(Resources.IgnoreCdcEnableTable, source_schema, source_name, "Not found source table.");
                }

                this.AddDependentObject(dependentObjects, SqlObjClass.TableClass, source_schema, source_name);
                return false;
            }

            // Marking the table and creating columns happen only in generate mode; otherwise the
            // method just checks the references.
            if (generate)
            {
                table.IsTrackedByCdc = true;

                // Must be set before any CreateCdcColumn call, since each new column copies
                // source_object_id.
                source_object_id = objectTable.Id;

                //get all columns of source object
                List<DataObject> columns = DataObjectsStore.FindAllSubObjects(SqlTypes.TableColumn, table.Id);
                if (captured_column_list.Count == 0)
                {
                    // Ordinals start at 1 and follow the order in which the store returns the
                    // table's columns.
                    int ordinal = 1;
                    foreach (DataObject column in columns)
                    {
                        CdcColumn cdcColumn = CreateCdcColumn(column, ordinal);
                        DataObjectsStore.AddDataObject(cdcColumn);
                        ++ordinal;
                    }
                }
                else
                { //Save only columns given in 'captured_column_list'
                    // The ordinal is the position in the captured list, so a name with no matching
                    // column leaves a gap: for a, x, b with x not found, a gets 1 and b gets 3.
                    for (int i = 0; i < captured_column_list.Count; ++i)
                    {
                        SaveCdcColumnFromCapturedList(columns, captured_column_list[i], i + 1);
                    }
                }
            }

            // IsCDCEnabled on the metadata source is raised only when the base links also resolve.
            if (base.ResolveLinks(generate, dependentObjects))
            {
                DataObjectsStore.MetadataSource.Description.IsCDCEnabled = true;

                return true;
            }

            return false;
        }

        private void SaveCdcColumnFromCapturedList(IEnumerable<DataObject> columns, string columnName, int ordinal)
        {
            // Stops at the first name match; if no column matches, nothing is added.
            foreach (DataObject column in columns)
            {
                if (DataObjectsStore.MetadataSource.EqualsString(column.Name, columnName))
                {
                    CdcColumn cdcColumn = CreateCdcColumn(column, ordinal);
                    DataObjectsStore.AddDataObject(cdcColumn);
                    return; //column is saved, return
                }
            }
        }

        private CdcColumn CreateCdcColumn(DataObject column, int ordinal)
        {
            // Object_id is this table's Id, which CdcColumn exposes as ParentId, tying each column
            // back to this capture instance.
            return new CdcColumn(DataObjectsStore)
            {
                Object_id = Id,
                Source_object_id = source_object_id,
                Column_id = column.Id,
                Column_name = column.Name,
                Column_ordinal = ordinal
            };
        }

        internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
        {
            // Only the cdcTables set is filled, in seven slots from index 0 to 6; any other set
            // returns false.
            if (saveDataEnum == SaveDataEnum.cdcTables)
            {
                values[0] = Id;
                values[1] = source_object_id;
                values[2] = capture_instance;
                values[3] = supports_net_changes;
                
                values[4] = role_name;
                values[5] = index_name;
                values[6] = filegroup_name;

                return true;            
            }
            else
            {
                return false;
            }
        }

    }
}
