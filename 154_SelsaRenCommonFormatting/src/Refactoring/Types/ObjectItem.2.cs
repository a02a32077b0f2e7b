/*
 * Describes a database object for name resolution. It is built either from a loaded SqlObject or
 * from a parsed ObjectName plus a SqlTypes value. Schema, name and object type are fixed at
 * construction, and a case-insensitive hash of "schema.name" is computed from them. Columns and
 * parameter counts are loaded only on first access. Before reading them, the code asks the
 * Scripting instance to reload column or parameter sub-objects when it is not in full loading
 * mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Refactoring.Types
{
    public class ObjectItem : IComparable<ObjectItem>
    {
        /// <summary>
        /// Bit mask of SqlTypes values. The name-based constructor gives an unqualified name the
        /// "dbo" schema only when its type is covered by this mask.
        /// </summary>
        private const long DefaultSchemaTypes = 9007199254757391L;
        /// <summary>
        /// GetObjectType treats a function whose ObjectClassCodeEx equals this value as an
        /// aggregate.
        /// </summary>
        private const ulong AggregateFunctionCode = 1;

        private readonly string m_schema;
        private readonly string m_name;
        private readonly SqlTypes m_objectType;
        private readonly bool m_isCaseInsensitiveObject;
        private readonly SqlObject m_obj;
        private readonly SelsaRen.Common.Scripting.Scripting m_scripting;

        /// <summary>
        /// Stays null until the first Columns read, which fills it under m_columnsLock.
        /// </summary>
        private List<ColumnItem> m_columns;
        private readonly object m_columnsLock = new object();
        /// <summary>
        /// A value of -1 means not loaded yet. LoadParametersCount also returns -1 for objects that
        /// are neither functions nor procedures, so for those it is recomputed on every read.
        /// </summary>
        private int m_parametersCount = -1;
        /// <summary>
        /// Set once by EvaluateHash; schema and name are readonly, so the hash cannot go stale.
        /// </summary>
        private int m_hashCode;

        private string m_baseObjectName;

        /// <summary>
        /// The schema comes from SchemaName for schema-scoped objects, is empty for other
        /// ISql2005Object objects, and is otherwise the owner. If the owner is null, the schema
        /// stays null.
        /// </summary>
        public ObjectItem(SqlObject obj, SelsaRen.Common.Scripting.Scripting scripting)
        {
            this.m_obj = obj;
            this.m_scripting = scripting;

            if (obj is ISql2005SchemaScopedObject)
            {
                m_schema = ((ISql2005SchemaScopedObject)obj).SchemaName;
            }
            else if (obj is ISql2005Object)
            {
                m_schema = string.Empty;
            }
            else if (obj.Owner != null)
            {
                m_schema = obj.Owner;
            }
            m_name = obj.Name;
            m_objectType = GetObjectType(obj);
            // Only system objects with an id below 100 are treated as case-insensitive.
            m_isCaseInsensitiveObject = obj.IsSystemObject && obj.Id < 100;
            // for synonym
            if (obj is Sql2005Synonym)
            {
                m_baseObjectName = ((Sql2005Synonym)obj).BaseObjectName;
            }
            // Must run last, because the hash reads m_schema and m_name.
            EvaluateHash();
        }

        /// <summary>
        /// With no SqlObject or Scripting attached, an item built this way gets an empty Columns
        /// list and a ParametersCount of -1.
        /// </summary>
        public ObjectItem(ObjectName objName, SqlTypes types)
        {
            m_obj = null;
            if (string.IsNullOrEmpty(objName.SchemaName))
            {
                // The test passes only when every bit of types lies inside the mask. A types value
                // of 0 also passes, since 0 & mask == 0, and so gets "dbo".
                if ((DefaultSchemaTypes & (long)types) == (long)types)
                {
                    m_schema = "dbo";
                }
                else
                {
                    // A null schema makes EvaluateHash hash the name alone.
                    m_schema = null;
                }
            }
            else
            {
                m_schema = objName.SchemaName;
            }
            m_name = objName.Name;
            m_objectType = types;
            EvaluateHash();
        }

        public string Schema => m_schema;
        public string Name => m_name;

        public SqlObject Obj => m_obj;
        public SelsaRen.Common.Scripting.Scripting Scripting => m_scripting;

        public SqlTypes ObjectType => m_objectType;

        /// <summary>
        /// The lock makes concurrent first reads load the list only once. Every caller then gets
        /// the same list instance, so any change a caller makes is seen by all of them.
        /// </summary>
        public List<ColumnItem> Columns
        {
            get
            {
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
        public virtual bool IsCaseInsensitiveObject
        {
            get { return m_isCaseInsensitiveObject; }
        }

        public string BaseObjectName
        {
            get { return m_baseObjectName; }
            set { m_baseObjectName = value; }
        }

        public override int GetHashCode()
        {
            return m_hashCode;
        }

        /// <summary>
        /// Parameters are reloaded first so that the Parameters collection is populated before it
        /// is counted.
        /// </summary>
        protected virtual int LoadParametersCount()
        {
            if (m_obj is SqlFunction)
            {
                RetrieveScriptingParameters();
                return ((SqlFunction)m_obj).Parameters.Count;
            }
            if (m_obj is SqlProcedure)
            {
                RetrieveScriptingParameters();
                return ((SqlProcedure)m_obj).Parameters.Count;
            }
            return -1;
        }


        /// <summary>
        /// Assigns m_columns itself and also returns it. A table or view is used directly. A
        /// table-type Sql2008Type is resolved through TableTypeObject, falling back to a Scripting
        /// lookup by TypeTableObjectId. Any other object yields an empty list.
        /// </summary>
        protected virtual List<ColumnItem> GetColumns()
        {
            m_columns = new List<ColumnItem>();
            
            ITabledObject tabledObject = m_obj as ITabledObject;
            if (tabledObject == null)
            {
                Sql2008Type typedObject = m_obj as Sql2008Type;
                if (typedObject != null && typedObject.IsTableType)
                {
                    tabledObject = typedObject.TableTypeObject;
                    if (tabledObject == null && m_scripting != null)
                    {
                        tabledObject = m_scripting.GetTopObjectById(typedObject.TypeTableObjectId) as ITabledObject;
                    }
                }
            }
            if (tabledObject != null) // view, table or table type objects
            {
                // Reloading before the loop ensures tabledObject.Columns is filled when Scripting
                // is in partial loading mode.
                RetrieveScriptingColumns();
                foreach (SqlColumn column in tabledObject.Columns)
                {
                    m_columns.Add(new ColumnItem(column, Scripting));
                }
            }
            return m_columns;
        }


        /// <summary>
        /// Functions are split into Aggregate or FunctionObject by ObjectClassCodeEx. Any
        /// ObjectClass not listed throws, which makes the SqlObject constructor fail for such
        /// objects.
        /// </summary>
        private static SqlTypes GetObjectType(SqlObject obj)
        {
            switch (obj.ObjectClass)
            {
                case SqlObjClass.Function:
                    if (obj.ObjectClassCodeEx == AggregateFunctionCode)
                    {
                        return SqlTypes.Aggregate;
                    }
                    return SqlTypes.FunctionObject;
                case SqlObjClass.Table:
                    return SqlTypes.Table;
                case SqlObjClass.View:
                    return SqlTypes.View;
                case SqlObjClass.Procedure:
                    return SqlTypes.Procedure;
                case SqlObjClass.Role:
                    return SqlTypes.Role;
                case SqlObjClass.Rule:
                    return SqlTypes.Rule;
                case SqlObjClass.Default:
                    return SqlTypes.Default;
                case SqlObjClass.Trigger:
                    return SqlTypes.Trigger;
                case SqlObjClass.AppRole:
                    return SqlTypes.AppRole;
                case SqlObjClass.DataType:
                    return SqlTypes.DataType;
                case SqlObjClass.User:
                    return SqlTypes.User;
                case SqlObjClass.DatabaseScopedCredential:
                    return SqlTypes.DatabaseScopedCredential;
                case SqlObjClass.Schema:
                    return SqlTypes.Schema;
                case SqlObjClass.XmlSchemaCollection:
                    return SqlTypes.XmlSchemaCollection;
                case SqlObjClass.FulltextCatalog:
                    return SqlTypes.FulltextCatalog;
                case SqlObjClass.Synonym:
                    return SqlTypes.Synonym;
                case SqlObjClass.Credential:
                    return SqlTypes.Credential;
                case SqlObjClass.DDLTrigger:
                    return SqlTypes.DdlTrigger;
                case SqlObjClass.PartitionFunction:
                    return SqlTypes.PartitionFunction;
                case SqlObjClass.PartitionScheme:
                    return SqlTypes.PartitionScheme;
                case SqlObjClass.Service:
                    return SqlTypes.Service;
                case SqlObjClass.Route:
                    return SqlTypes.Route;
                case SqlObjClass.Queue:
                    return SqlTypes.Queue;
                case SqlObjClass.MessageType:
                    return SqlTypes.MessageType;
                case SqlObjClass.Contract:
                    return SqlTypes.Contract;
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
                case SqlObjClass.FulltextStopList:
                    return SqlTypes.FulltextStoplist;
                case SqlObjClass.Sequence:
                    return SqlTypes.Sequence;
                case SqlObjClass.SearchPropertyList:
                    return SqlTypes.SearchPropertyList;
                case SqlObjClass.ExternalResourcePool:
                    return SqlTypes.ExternalResourcePool;
                case SqlObjClass.ExternalFileFormat:
                    return SqlTypes.ExternalFileFormat;
                case SqlObjClass.ExternalDataSource:
                    return SqlTypes.ExternalDataSource;
                case SqlObjClass.SecurityPolicy:
                    return SqlTypes.SecurityPolicy;
                default:
                    throw new ArgumentOutOfRangeException("obj", "Invalid sql object type" + obj.ObjectClass);
            }
        }

        /// <summary>
        /// retrieve additional data (columns) from the scripting object and
        /// </summary>
        private void RetrieveScriptingColumns()
        {
            // With a null Scripting the null-conditional yields null, which is not equal to false,
            // so nothing is reloaded. Nothing is reloaded in full loading mode either.
            if (Scripting?.FullLoadingMode == false)
            {
                Scripting.ReloadSubObjectsList(SqlSubObjectClass.Column);
            }
        }

        private void RetrieveScriptingParameters()
        {
            if (Scripting?.FullLoadingMode == false)
            {
                Scripting.ReloadSubObjectsList(SqlSubObjectClass.Parameter);
            }
        }

        /// <summary>
        /// Upper-casing with the invariant culture makes "dbo.Orders" and "DBO.ORDERS" hash the
        /// same. However, "Orders" with no schema and "dbo.Orders" hash differently.
        /// </summary>
        private void EvaluateHash()
        {
            if (string.IsNullOrEmpty(m_schema))
            {
                m_hashCode = m_name.ToUpperInvariant().GetHashCode();
            }
            else
            {
                m_hashCode = string.Format("{0}.{1}", m_schema, m_name).ToUpperInvariant().GetHashCode();
            }
        }

        /// <summary>
        /// Orders by Name only, ignoring schema, using culture-sensitive string comparison. A null
        /// other throws NullReferenceException.
        /// </summary>
        public int CompareTo(ObjectItem other)
        {
            return Name.CompareTo(other.Name);
        }
    }
}
