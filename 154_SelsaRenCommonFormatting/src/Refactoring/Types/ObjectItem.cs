/*
 * Wraps either a scripted SqlObject or a bare system object name as an item with schema, name and
 * SqlTypes, for lookup and sorting. Both constructors set Schema and Name and then compute a
 * cached, case-insensitive hash of the schema-qualified name. CompareTo orders items by Name
 * alone. Columns and ParametersCount are loaded on first read from the wrapped object. When
 * Scripting is set and not in full loading mode, the matching sub-object list is reloaded before
 * it is read.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Refactoring.Types
{
    /// <summary>
    /// Database Object item
    /// </summary>
    public class ObjectItem : IComparable<ObjectItem>
    {
        /// <summary>
        /// Types whose system objects belong to the dbo schema
        /// </summary>
        private const long DboSchemaTypes = 0x2000000000400F;

        /// <summary>
        /// Extended class code of aggregate functions
        /// </summary>
        private const ulong AggregateClassCodeEx = 1;

        #region Constructors

        /// <summary>
        /// General ObjectItem constructor
        /// </summary>
        /// <param name="obj">Type object</param>
        /// <param name="scripting">Scripting object</param>
        public ObjectItem(SqlObject obj, SelsaRen.Common.Scripting.Scripting scripting)
        {
            // Obj and Scripting come straight from the arguments. Columns and ParametersCount read
            // them later.
            Obj = obj;
            Scripting = scripting;

            // The schema is chosen in this order. A schema-scoped object gives its SchemaName, and
            // any other ISql2005Object gives an empty string. Otherwise a non-null Owner is used,
            // else Schema stays null. EvaluateHash treats null and empty alike.
            var iSql2005SchemaScopedObject = obj as ISql2005SchemaScopedObject;
            if (iSql2005SchemaScopedObject != null)
            {
                Schema = iSql2005SchemaScopedObject.SchemaName;
            }
            else if (obj is ISql2005Object)
            {
                Schema = "";
            }
            else
            {
                if (obj.Owner != null)
                {
                    Schema = obj.Owner;
                }
            }
            Name = obj.Name;
            // GetObjectType throws ArgumentOutOfRangeException for an unmapped object class, so
            // the constructor fails for such objects.
            ObjectType = GetObjectType(obj);
            // The object counts as case insensitive only when it is a system object and its Id is
            // below 100.
            IsCaseInsensitiveObject = obj.IsSystemObject && obj.Id < 100;
            // BaseObjectName is filled only for synonyms and stays null for every other object.
            var synonym = obj as Sql2005Synonym;
            if (synonym != null)
            {
                BaseObjectName = synonym.BaseObjectName;
            }
            // This must run last, after Schema and Name are set, because the hash is computed once
            // here and never recomputed. The get-only Name and Schema keep it valid.
            EvaluateHash();
        }

        /// <summary>
        /// ObjectItem constructor for the system objects
        /// </summary>
        /// <param name="objName">Object fully qualified name</param>
        /// <param name="types">Types of the system object</param>
        public ObjectItem(ObjectName objName, SqlTypes types)
        {
            // With no Obj and no Scripting, Columns yields an empty list and ParametersCount
            // yields -1 for items built here. IsCaseInsensitiveObject stays false.
            Obj = null;
            if (string.IsNullOrEmpty(objName.SchemaName))
            {
                // This is a subset test: it passes only when every bit in types is also in the
                // mask. A types value with any bit outside the mask leaves Schema null.
                if ((DboSchemaTypes & (long)types) == (long)types)
                {
                    //Sql2005 and Sql2008 system functions are in dbo schema, so hard coding this for now
                    Schema = "dbo";
                }
            }
            else
            {
                Schema = objName.SchemaName;
            }
            Name = objName.Name;
            ObjectType = types;
            EvaluateHash();
        }
        #endregion
        #region Comparer

        /// <summary>
        /// Comparator method
        /// </summary>
        /// <param name="other">Object to be compared with</param>
        public int CompareTo(ObjectItem other)
        {
            // Schema is ignored, so items with equal names in different schemas compare as equal.
            // A null other throws on reading other.Name.
            return Name.CompareTo(other.Name);
        }

        /// <summary>
        /// Set only by EvaluateHash from the constructors.
        /// </summary>
        private int m_hashCode;

        /// <summary>
        /// Gets hashcode.
        /// </summary>
        public override int GetHashCode()
        {
            return m_hashCode;
        }

        #endregion //Comparer

        #region Properties

        /// <summary>
        /// ITabledObject columns
        /// </summary>
        private readonly object m_columnsLock = new object();
        private List<ColumnItem> m_columns;
        public List<ColumnItem> Columns
        {
            get
            {
                // The lock lets only one caller build the list. The list is cached even when it is
                // empty, so an object without columns is not probed again.
                lock (m_columnsLock)
                {
                    if (m_columns == null)
                    {
                        m_columns = GetColumns();
                    }
                }

                return m_columns;
            }
        }

        /// <summary>
        /// Case insensitive system object
        /// </summary>
        public virtual bool IsCaseInsensitiveObject
        { get; }

        /// <summary>
        /// Object name
        /// </summary>
        public string Name
        { get; }

        /// <summary>
        /// SqlObject
        /// </summary>
        public SqlObject Obj
        { get; }

        #region ObjectType

        /// <summary>
        /// Object type
        /// </summary>
        public SqlTypes ObjectType
        { get; }
        #endregion //ObjectType

        /// <summary>
        /// -1 marks the count as not loaded yet. LoadParametersCount also returns -1 for objects
        /// that are neither functions nor procedures, so those are probed again on every read.
        /// </summary>
        private int m_parametersCount = -1;

        /// <summary>
        /// Parameter count for object
        /// </summary>
        public int ParametersCount
        {
            get
            {
                if (m_parametersCount < 0)
                {
                    m_parametersCount = LoadParametersCount();
                }

                return m_parametersCount;
            }
        }

        /// <summary>
        /// Owner schema
        /// </summary>
        public string Schema
        { get; }

        /// <summary>
        /// Scripting reference
        /// </summary>
        public SelsaRen.Common.Scripting.Scripting Scripting
        { get; }

        /// <summary>
        /// MsSql synonym base object,
        /// only set if object type is SqlType.Synonym
        /// </summary>
        public string BaseObjectName
        { get; set; }
        #endregion //Properties

        #region Methods

        /// <summary>
        /// Get columns of ITabledObject
        /// </summary>
        protected virtual List<ColumnItem> GetColumns()
        {
            // The field is assigned here as well as by the Columns getter. Both refer to the same
            // list.
            m_columns = new List<ColumnItem>();

            // The columns are looked up in this order: Obj itself as ITabledObject; then, for a
            // table-type Sql2008Type, its TableTypeObject; then, if Scripting is available, a
            // lookup by TypeTableObjectId.
            var tabledObject = Obj as ITabledObject;
            if (tabledObject == null)
            {
                var type = Obj as Sql2008Type;
                if (type != null)
                {
                    if (type.IsTableType)
                    {
                        tabledObject = type.TableTypeObject;
                        if (tabledObject == null && Scripting != null)
                        {
                            tabledObject = Scripting.GetTopObjectById(type.TypeTableObjectId) as ITabledObject;
                        }
                    }
                }
            }

            if (tabledObject != null)
            {
                // The column sub-objects are reloaded before tabledObject.Columns is enumerated.
                RetrieveScriptingColumns();
                foreach (SqlColumn column in tabledObject.Columns)
                {
                    // Each column is wrapped with this item's Scripting, which ColumnItem keeps as
                    // its own reference.
                    m_columns.Add(new ColumnItem(column, Scripting));
                }
            }

            return m_columns;
        }

        /// <summary>
        /// Get number of parameters of object
        /// </summary>
        protected virtual int LoadParametersCount()
        {
            // A function is checked before a procedure. In both cases the parameter sub-objects
            // are reloaded before Parameters.Count is read.
            var sqlFunction = Obj as SqlFunction;
            if (sqlFunction != null)
            {
                RetrieveScriptingParameters();
                return sqlFunction.Parameters.Count;
            }

            var sqlProcedure = Obj as SqlProcedure;
            if (sqlProcedure != null)
            {
                RetrieveScriptingParameters();
                return sqlProcedure.Parameters.Count;
            }

            return -1;
        }

        /// <summary>
        /// Evaluate the hash
        /// </summary>
        private void EvaluateHash()
        {
            // The key is upper-cased with the invariant culture. For example, Schema "dbo" with
            // Name "Orders" hashes "DBO.ORDERS", and Schema null or "" with Name "Orders" hashes
            // "ORDERS". As a result, "dbo.Orders" and "DBO.orders" get the same hash.
            if (string.IsNullOrEmpty(Schema))
            {
                m_hashCode = Name.ToUpperInvariant().GetHashCode();
            }
            else
            {
                m_hashCode = string.Format("{0}.{1}", Schema, Name).ToUpperInvariant().GetHashCode();
            }
        }

        #region GetObjectType

        /// <summary>
        /// Identifies the object type from sql object
        /// </summary>
        /// <param name="obj">Sql object</param>
        /// <returns>Sql type</returns>
        private static SqlTypes GetObjectType(SqlObject obj)
        {
            // Maps each SqlObjClass to one SqlTypes value. Function is the only class that splits
            // in two.
            switch (obj.ObjectClass)
            {
                case SqlObjClass.Function:
                    // An extended class code equal to AggregateClassCodeEx marks an aggregate. Any
                    // other code maps to FunctionObject.
                    return obj.ObjectClassCodeEx == AggregateClassCodeEx
                        ? SqlTypes.Aggregate
                        : SqlTypes.FunctionObject;
                case SqlObjClass.View:
                    return SqlTypes.View;
                case SqlObjClass.UserTable:
                    return SqlTypes.Table;
                case SqlObjClass.Procedure:
                    return SqlTypes.Procedure;
                case SqlObjClass.Role:
                    return SqlTypes.Role;
                case SqlObjClass.DefaultObject:
                    return SqlTypes.Default;
                case SqlObjClass.Rule:
                    return SqlTypes.Rule;
                case SqlObjClass.Trigger:
                    return SqlTypes.Trigger;
                case SqlObjClass.ApplicationRole:
                    return SqlTypes.AppRole;
                case SqlObjClass.UserDefinedDataType:
                    return SqlTypes.DataType;
                case SqlObjClass.User:
                    return SqlTypes.User;
                case SqlObjClass.SchemaOwnedByUser:
                    return SqlTypes.Schema;
                case SqlObjClass.XmlSchemaCollection:
                    return SqlTypes.XmlSchemaCollection;
                case SqlObjClass.FulltextCatalog:
                    return SqlTypes.FulltextCatalog;
                case SqlObjClass.Synonym:
                    return SqlTypes.Synonym;
                case SqlObjClass.Credential:
                    return SqlTypes.Credential;
                case SqlObjClass.DdlTrigger:
                    return SqlTypes.DdlTrigger;
                case SqlObjClass.PartitionFunction:
                    return SqlTypes.PartitionFunction;
                case SqlObjClass.PartitionScheme:
                    return SqlTypes.PartitionScheme;
                case SqlObjClass.Service:
                    return SqlTypes.Service;
                case SqlObjClass.Route:
                    return SqlTypes.Route;
                case SqlObjClass.ServiceQueue:
                    return SqlTypes.Queue;
                case SqlObjClass.ServiceContract:
                    return SqlTypes.Contract;
                case SqlObjClass.ServiceMessageType:
                    return SqlTypes.MessageType;
                case SqlObjClass.Assembly:
                    return SqlTypes.Assembly;
                case SqlObjClass.FileGroup:
                    return SqlTypes.Filegroup;
                case SqlObjClass.Certificate:
                    return SqlTypes.Certificate;
                case SqlObjClass.EventNotification:
                    return SqlTypes.EventNotification;
                case SqlObjClass.RemoteServiceBinding:
                    return SqlTypes.RemoteServiceBinding;
                case SqlObjClass.SymmetricKey:
                    return SqlTypes.SymmetricKey;
                case SqlObjClass.AsymmetricKey:
                    return SqlTypes.AsymmetricKey;
                case SqlObjClass.FulltextStoplist:
                    return SqlTypes.FulltextStoplist;
                case SqlObjClass.Sequence:
                    return SqlTypes.Sequence;
                case SqlObjClass.SearchPropertyList:
                    return SqlTypes.SearchPropertyList;
                case SqlObjClass.Pseudo:
                    return SqlTypes.ExternalResourcePool;
                case SqlObjClass.ExternalFileFormat:
                    return SqlTypes.ExternalFileFormat;
                case SqlObjClass.Pseudo2:
                    return SqlTypes.ExternalDataSource;
                case SqlObjClass.SecurityPolicy:
                    return SqlTypes.SecurityPolicy;
                case SqlObjClass.DatabaseScopedCredential:
                    return SqlTypes.DatabaseScopedCredential;
                default:
                    // The object class is appended to the message with no separator.
                    throw new ArgumentOutOfRangeException("obj", "Invalid sql object type" + obj.ObjectClass);
            }
        }
        #endregion //GetObjectType


        /// <summary>
        /// Retrieves the Columns hierarchy
        /// </summary>
        private void RetrieveScriptingColumns()
        {
            // The column list is reloaded only when a Scripting instance exists and it is not in
            // full loading mode. Otherwise nothing is reloaded.
            if (Scripting != null && !Scripting.FullLoadingMode)
            {
                Scripting.ReloadSubObjectsList(SqlSubObjectClass.Column);
            }
        }

        /// <summary>
        /// Retrieves the parameters hierarchy to get need parameters count
        /// </summary>
        private void RetrieveScriptingParameters()
        {
            // The same condition as for columns applies here, but only the parameter sub-object
            // list is reloaded.
            if (Scripting != null && !Scripting.FullLoadingMode)
            {
                Scripting.ReloadSubObjectsList(SqlSubObjectClass.Parameter);
            }
        }
        #endregion //Methods
    }
}
