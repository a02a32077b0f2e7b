using System;
using System.Collections.Generic;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Properties;
using SelsaRen.Common.Scripting.Metadata;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
    /// <summary>
    /// Represents a base for objects which can be converted into script and save to object file
    /// </summary>
    internal class BaseScriptObject : DataObject
    {
        #region . Private members .

        /// <summary>
        /// Holds the scripting object being modelled. Its runtime type decides what ResolveLinks
        /// resolves; any other type resolves to success with no changes.
        /// </summary>
        private object data;
        /// <summary>
        /// Writes the stored row for Data. SaveData hands its values array straight to this object.
        /// </summary>
        private IMetadataObject meta;

        #endregion

        #region . Constructors .

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseScriptObject"/> class.
        /// </summary>
        /// <param name="dataObjectsStore">The data objects store.</param>
        /// <param name="_data">The data.</param>
        /// <param name="_meta">The meta.</param>
        public BaseScriptObject(DataObjectsStore dataObjectsStore, object _data, IMetadataObject _meta)
            : base(dataObjectsStore, SqlTypes.Null)
        {
            data = _data;
            meta = _meta;
        }

        #endregion

        #region . Internal methods .
        /// <summary>
        /// Gets or sets the meta.
        /// </summary>
        /// <value>The meta.</value>
        internal IMetadataObject Meta
        {
            get { return meta; }
            set { meta = value; }
        }

        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        /// <value>The data.</value>
        internal object Data
        {
            get { return data; }
            set { data = value; }
        }

        /// <summary>
        /// Saves the data.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <param name="saveDataEnum">The save data enum.</param>
        /// <returns></returns>
        internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
        {
            // Meta decides the row for every save pass, since saveDataEnum is not consulted here.
            // Meta must be set before any save, or this call throws.
            return Meta.SaveData(values, Data);
        }

        /// <summary>
        /// Resolve the references
        /// </summary>
        /// <param name="generate">if set to <c>true</c> [generate].</param>
        /// <param name="dependentObjects">The dependent objects.</param>
        /// <returns></returns>
        internal override bool ResolveLinks(bool generate, List<DependentObject> dependentObjects)
        {
            //security policy
            if (data is Scripting.Sql2016SecurityPolicy)
            {
                Scripting.Sql2016SecurityPolicy securityPolicy = data as Scripting.Sql2016SecurityPolicy;
                // A returned zero means the schema was not found. The error and the dependent
                // object have already been recorded by ResolveSchema.
                securityPolicy.SchemaId = ResolveSchema(generate, dependentObjects, securityPolicy.SchemaName);
                if (securityPolicy.SchemaId == 0)
                {
                    return false;
                }
            }

            //security policy predicate
            if (data is Scripting.Sql2016SecurityPolicyPredicate)
            {
                Scripting.Sql2016SecurityPolicyPredicate securityPolicyPredication = data as Scripting.Sql2016SecurityPolicyPredicate;
                //resolve table
                securityPolicyPredication.TargetObjectId = ResolveTable(generate, dependentObjects, securityPolicyPredication.TargetObjectName);
                // Zero is the not-found marker from ResolveTable, so the predicate stays
                // unresolved until the table exists.
                if (securityPolicyPredication.TargetObjectId == 0)
                {
                    return false;
                }
            }

            //Sql2017 xml index
            if (data is Scripting.Sql2017XmlIndex)
            {
                Scripting.Sql2017XmlIndex xmlIndex = data as Scripting.Sql2017XmlIndex;
                //resolve table
                xmlIndex.ParentId = ResolveTable(generate, dependentObjects, xmlIndex.ParentName);
                if (xmlIndex.ParentId == 0)
                {
                    return false;
                }

                // Namespaces and paths take both the table id and the index id. They are filled
                // only after ParentId has resolved to a nonzero table.
                foreach (Scripting.Sql2017XmlIndexNamespace ns in xmlIndex.Namespaces)
                {
                    ns.ParentOwnerId = xmlIndex.ParentId;
                    ns.ParentId = xmlIndex.Id;
                }

                foreach (Scripting.Sql2017XmlIndexPath xmlIndexPath in xmlIndex.Paths)
                {
                    xmlIndexPath.ParentOwnerId = xmlIndex.ParentId;
                    xmlIndexPath.ParentId = xmlIndex.Id;
                }

                //get column
                DataObject column = DataObjectsStore.FindSubObject(SqlTypes.TableColumn, xmlIndex.ParentId, xmlIndex.ColumnName);
                // The column is looked up under the resolved table id, so this lookup must follow
                // the table resolution. A missing column fails the index but, unlike a missing
                // table, records no dependent object.
                if (column is TableColumn)
                {
                    xmlIndex.ColumnId = (column as TableColumn).Id;
                }
                else
                {
                    if (generate)
                    {
                        DataObjectsStore.SaveError(Resources.IgnoreIndexColumnTableColumnNotFound, this, xmlIndex.ColumnName, xmlIndex.ParentName);
                    }

                    return false;
                }
            }
            // Data of any other type has nothing to resolve and always succeeds.
            return true;
        }

        /// <summary>
        /// Resolve table.
        /// </summary>
        /// <param name="generate">if set to <c>true</c> [generate].</param>
        /// <param name="dependentObjects">The dependent objects.</param>
        /// <param name="tableName">Name of the table.</param>
        /// <returns></returns>
        int ResolveTable(bool generate, List<DependentObject> dependentObjects, string tableName)
        {
            // Only the first and last dot-separated parts are used. "sales.Orders" gives schema
            // "sales" and table "Orders", "db.sales.Orders" gives schema "db" and table "Orders",
            // and a bare "Orders" falls back to the store's default schema. A null name throws
            // here.
            string[] parts = tableName.Split('.');

            //default schema
            string schemaName = DataObjectsStore.DefaultSchemaName;
            string tableNamePart = parts[parts.Length - 1];

            if (parts.Length > 1)
            {
                schemaName = parts[0];
            }

            // Quotes are removed only after splitting, so a dot inside a quoted name still splits
            // it.
            ObjectName.UnQuoteString(ref schemaName);
            ObjectName.UnQuoteString(ref tableNamePart);

            DataObject table = DataObjectsStore.FindObject(SqlTypes.Table, schemaName, tableNamePart);

            if (table is DataObject)
            {
                return (table as DataObject).Id;
            }
            else
            {
                if (generate)
                {
                    DataObjectsStore.SaveError(Resources.IgnoreObjectSchemaNotFound, ObjectClass, this, tableName);
                }
                // The dependent object is recorded whether or not generate is set, so the table is
                // known as missing in both passes. Callers test the returned zero.
                AddDependentObject(dependentObjects, Scripting.SqlObjClass.TableClass, tableName);
                return 0;
            }
        }

        /// <summary>
        /// Resolve schema.
        /// </summary>
        /// <param name="generate">if set to <c>true</c> [generate].</param>
        /// <param name="dependentObjects">The dependent objects.</param>
        /// <param name="schemaName">Name of the schema.</param>
        /// <returns></returns>
        int ResolveSchema(bool generate, List<DependentObject> dependentObjects, string schemaName)
        {
            DataObject schema = DataObjectsStore.FindObject(SqlTypes.Schema, schemaName);

            if (schema is DataObject)
            {
                return (schema as DataObject).Id;
            }
            else
            {
                if (generate)
                {
                    DataObjectsStore.SaveError(Resources.IgnoreObjectSchemaNotFound, ObjectClass, this, schemaName);
                }
                // Zero is returned for a missing schema, matching the not-found marker of
                // ResolveTable.
                AddDependentObject(dependentObjects, Scripting.SqlObjClass.SchemaClass, schemaName);
                return 0;
            }
        }

        #endregion
    }
}
