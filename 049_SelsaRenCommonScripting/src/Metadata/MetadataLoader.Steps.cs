using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using System.Globalization;
using System.Text.RegularExpressions;

namespace SelsaRen.Common.Scripting.Metadata
{
    /// <summary>
    /// Hands the object being reloaded to the object list reader instead of a new object, so its
    /// list row updates it in place.
    /// </summary>
    internal class ReloadObjectScriptHelper
    {
        private readonly SqlObject m_sqlObject;

        internal ReloadObjectScriptHelper(SqlObject sqlObject)
        {
            m_sqlObject = sqlObject;
        }

        /// <summary>
        /// How many list rows were given the reloaded object.
        /// </summary>
        internal int Count { get; private set; }

        internal SqlObject GetObject(SqlObjClass objectClass)
        {
            if (m_sqlObject == null || m_sqlObject.ObjectClass != objectClass)
                return null;
            Count++;
            return m_sqlObject;
        }
    }

    /// <summary>
    /// The load sequence: which reload steps run for the server version, and the small helpers
    /// that the steps share.
    /// </summary>
    public partial class MetadataLoader
    {
        /// <summary>
        /// The services that SQL Server creates in every database; sorted for a binary search that
        /// ignores case.
        /// </summary>
        internal static readonly string[] s_systemServices =
        {
            "http://schemas.microsoft.com/SQL/Notifications/EventNotificationService",
            "http://schemas.microsoft.com/SQL/Notifications/QueryNotificationService",
            "http://schemas.microsoft.com/SQL/ServiceBroker/ServiceBroker",
        };

        internal bool Reload()
        {
            return Reload(SqlObjClass.All);
        }

        internal bool Reload(SqlObjClass objectClass)
        {
            if (!m_metadataSource.TryConnect())
                return false;
            m_metadataSource.ObjectClassFilter = objectClass;
            bool result = ReloadObjectsList(objectClass);
            if (result && !FormatProvider.Options.LightLoadingWithoutScript)
                result = ReloadObjectsMetadata(objectClass);
            m_metadataSource.PostProcess(m_scripting);
            return result;
        }

        internal bool ReloadObjectsList(SqlObjClass objectClass)
        {
            m_metadataSource.ObjectClassFilter = objectClass;
            m_metadataSource.FillObjectsList();
            m_reloadObjectListOptions = ReloadObjectListOptions.All;
            ReloadObjectListMetadata();
            return true;
        }

        /// <summary>
        /// Reads the principals, types and objects lists of the server version.
        /// </summary>
        private void ReloadObjectListMetadata()
        {
            bool withTypes = (m_reloadObjectListOptions & ReloadObjectListOptions.DataTypes) != 0;
            if (IsSql70 || IsSql2K)
            {
                if (withTypes)
                    ReloadTypes2000();
                ReloadObjects2000();
                ReloadObjectsListMetadata2000();
            }
            else if (IsSql2005)
            {
                ReloadUsers2005_2008();
                if (withTypes)
                    ReloadTypes2005();
                ReloadObjects2005();
                ReloadObjectsListMetadata2005();
            }
            else if (IsSql2008)
            {
                ReloadUsers2005_2008();
                if (withTypes)
                    ReloadTypes2008_2014();
                ReloadObjects2008();
                ReloadObjectsListMetadata2005();
            }
            else
            {
                ReloadUsers2012_2016();
                if (withTypes)
                    ReloadTypes2008_2014();
                ReloadObjects2012();
                ReloadObjectsListMetadata2005();
            }
            m_scripting.BindTypeTableObjects();
        }

        internal bool ReloadObjectsMetadata(SqlObjClass objectClass)
        {
            m_metadataSource.ObjectClassFilter = objectClass;
            m_metadataSource.FillMetadata();
            if (IsAzureV12)
                ReloadObjectsMetadataAzureV12();
            else if (IsAzure)
                ReloadObjectsMetadataAzure();
            else if (IsSql2016 || IsSql2017 || IsSql2019)
                ReloadObjectsMetadata2016();
            else if (IsSql2014)
                ReloadObjectsMetadata2014();
            else if (IsSql2012)
                ReloadObjectsMetadata2012();
            else if (IsSql2008 || IsSql2005)
                ReloadObjectMetadata2008();
            else
                ReloadObjectsListMetadata2000();
            FillExcludedList();
            m_metadataSource.PostProcessMetadata(m_scripting);
            return true;
        }

        /// <summary>
        /// Reads the catalog rows of one object again (the source was restricted to it by
        /// FillObjectsList).
        /// </summary>
        private void ReloadObjectScript(SqlMetadataSource source, ISqlObject sqlObject, SqlObjectDescription description)
        {
            ReloadObjectsMetadata(sqlObject.ObjectClass);
        }

        /// <summary>
        /// The current id of an object, found by name; empty when it no longer exists.
        /// </summary>
        private static string GetObjectId(SqlMetadataSource source, SqlObjClass objectClass, string schema, string name, string parentQualifiedName)
        {
            string query;
            switch (objectClass)
            {
                case SqlObjClass.Schema:
                    query = "SELECT SCHEMA_ID(@name)";
                    break;
                case SqlObjClass.User:
                case SqlObjClass.Role:
                case SqlObjClass.AppRole:
                    query = "SELECT DATABASE_PRINCIPAL_ID(@name)";
                    break;
                case SqlObjClass.DDLTrigger:
                    query = "SELECT [object_id] FROM sys.triggers WHERE parent_class = 0 AND [name] = @name";
                    break;
                case SqlObjClass.DataType:
                    query = "SELECT TYPE_ID(QUOTENAME(@schema) + '.' + QUOTENAME(@name))";
                    break;
                case SqlObjClass.Assembly:
                    query = "SELECT assembly_id FROM sys.assemblies WHERE [name] = @name";
                    break;
                case SqlObjClass.EventNotification:
                    query = "SELECT [object_id] FROM sys.event_notifications WHERE [name] = @name AND (@parent = '' OR parent_id = OBJECT_ID(@parent))";
                    break;
                default:
                    query = string.IsNullOrEmpty(schema)
                        ? "SELECT OBJECT_ID(QUOTENAME(@name))"
                        : "SELECT OBJECT_ID(QUOTENAME(@schema) + '.' + QUOTENAME(@name))";
                    break;
            }
            using (SqlCommand command = source.Connection.CreateCommand())
            {
                command.CommandText = query;
                command.Parameters.AddWithValue("@schema", schema ?? string.Empty);
                command.Parameters.AddWithValue("@name", name ?? string.Empty);
                command.Parameters.AddWithValue("@parent", parentQualifiedName ?? string.Empty);
                object result = command.ExecuteScalar();
                return result == null || result == DBNull.Value ? string.Empty : Convert.ToString(result, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Merge replication triggers (MSmerge_*) and, before 2005, the ins_/upd_/del_ triggers
        /// named after a publication GUID.
        /// </summary>
        private static bool IsReplicationTrigger(ISqlObject obj, ScriptCompatibilityLevel level)
        {
            if (obj == null || (obj.ObjectClass != SqlObjClass.Trigger))
                return false;
            string name = obj.Name ?? string.Empty;
            if (name.StartsWith("MSmerge_", StringComparison.OrdinalIgnoreCase))
                return true;
            return level < ScriptCompatibilityLevel.Sql2005 && Regex.IsMatch(name, "^(ins|upd|del)_[0-9A-Fa-f]{32}$");
        }

        private static void AddColumn(ITabledObject tabledObject, SqlColumn column)
        {
            SqlTable table = tabledObject as SqlTable;
            if (table != null)
            {
                table.AddColumn(column);
                return;
            }
            SqlView view = tabledObject as SqlView;
            if (view != null)
                view.AddColumn(column);
        }

        private void AddTrigger(SqlTrigger trigger)
        {
            SqlTable table = trigger.Parent as SqlTable;
            if (table != null)
            {
                table.AddTrigger(trigger);
                return;
            }
            SqlView view = trigger.Parent as SqlView;
            if (view != null)
                view.AddTrigger(trigger);
        }

        private static bool IsIndexed(object parent, int indexId)
        {
            IIndexedObject indexed = parent as IIndexedObject;
            return indexed != null && indexed.GetIndexedMemberById(indexId) != null;
        }

        /// <summary>
        /// Adds an index, key, XML index or statistics to the table or view that holds it.
        /// </summary>
        private static void AddIndexed(object parent, SqlIndexedConstraint indexed)
        {
            SqlTable table = parent as SqlTable;
            SqlView view = parent as SqlView;
            if (table != null)
            {
                if (indexed is SqlPrimaryKey)
                    table.AddPrimaryKey((SqlPrimaryKey)indexed);
                else if (indexed is SqlUnique)
                    table.AddUnique((SqlUnique)indexed);
                else if (indexed is Sql2005XmlIndex && table is Sql2005Table)
                    ((Sql2005Table)table).AddXmlIndex((Sql2005XmlIndex)indexed);
                else if (indexed is SqlStatistics)
                    table.AddStatistics((SqlStatistics)indexed);
                else if (indexed is SqlIndex)
                    table.AddIndex((SqlIndex)indexed);
            }
            else if (view != null)
            {
                if (indexed is SqlStatistics)
                    view.AddStatistics((SqlStatistics)indexed);
                else if (indexed is SqlIndex)
                    view.AddIndex((SqlIndex)indexed);
            }
        }

        internal void ReloadAssemblyFiles200x()
        {
            InitProgress(Properties.Resources.RELOADASSEMBLYMODULES, 1, 20, true);
            using (DbDataReader reader = m_metadataSource.AssembliesFiles)
            {
                if (reader == null)
                    return;
                while (reader.Read())
                {
                    CheckCancel();
                    IncrementProgress(string.Empty);
                    Sql2005Assembly assembly = m_scripting.GetMemberById((int)reader[AssemblyFiles2005.ASSEMBLY_ID]) as Sql2005Assembly;
                    if (assembly == null)
                        continue;
                    Sql2005AssemblyFile file = assembly.CreateAssemblyFile();
                    file.Formater = FormatProvider;
                    file.Parent = assembly;
                    file.Name = reader[AssemblyFiles2005.FILENAME] as string;
                    file.Id = (int)reader[AssemblyFiles2005.FILE_ID];
                    file.Content = reader[AssemblyFiles2005.FILE_CONTENT] as byte[];
                    assembly.AddFile(file);
                }
            }
        }

        /// <summary>
        /// Attaches the predicates to their security policies; a null policy reads all of them.
        /// </summary>
        internal void ReloadSecurityPoliciesPredicates(Sql2016SecurityPolicy policy)
        {
            using (DbDataReader reader = m_metadataSource.SecurityPolicyPredicates)
            {
                if (reader == null)
                    return;
                while (reader.Read())
                {
                    CheckCancel();
                    int policyId = (int)reader[SecurityPolicyPredicate2016.OBJECT_ID];
                    if (policy != null && policy.Id != policyId)
                        continue;
                    Sql2016SecurityPolicy parent = policy ?? m_scripting.GetTopObjectById(policyId) as Sql2016SecurityPolicy;
                    if (parent == null)
                        continue;
                    Sql2016SecurityPolicyPredicate predicate = parent.CreatePredicate();
                    predicate.Formater = FormatProvider;
                    predicate.Id = (int)reader[SecurityPolicyPredicate2016.SECURITY_PREDICATE_ID];
                    predicate.PolicyObjectId = policyId;
                    predicate.TargetObjectId = (int)reader[SecurityPolicyPredicate2016.TARGET_OBJECT_ID];
                    predicate.TargetObject = m_scripting.GetTopObjectById(predicate.TargetObjectId);
                    predicate.PredicateDefinition = reader[SecurityPolicyPredicate2016.PREDICATE_DEFINITION] as string;
                    predicate.PredicateType = Convert.ToInt32(reader[SecurityPolicyPredicate2016.PREDICATE_TYPE], CultureInfo.InvariantCulture);
                    predicate.Operation = reader[SecurityPolicyPredicate2016.OPERATION] == DBNull.Value ? 0 : Convert.ToInt32(reader[SecurityPolicyPredicate2016.OPERATION], CultureInfo.InvariantCulture);
                    parent.AddPredicate(predicate);
                }
            }
        }

        /// <summary>
        /// The references read without the tables' full metadata use the 2005 reader.
        /// </summary>
        internal void ReloadIndependentReferences2005(bool loadForScript)
        {
            ReloadReferences2005();
        }

        /// <summary>
        /// The light index rows of SQL Server 2000 have the layout of the 2005 ones.
        /// </summary>
        internal void ReloadIndexesLight2000()
        {
            ReloadIndexesLight2005();
        }
    }
}
