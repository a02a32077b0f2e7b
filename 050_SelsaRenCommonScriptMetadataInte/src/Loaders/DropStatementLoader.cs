/*
 * Removes the objects named by a parsed DROP statement from the metadata store held by a
 * MetadataSource. LoadObject walks the statement's child tokens in order. A type token sets the
 * object kind that later name tokens use, while assembly, trigger, index, event notification and
 * key forms go to their own helpers. Most paths end in DropObject. It resolves the name, filling
 * in the default schema where needed, and then removes the object. If the object is missing or
 * still has usages, it records a message with SaveError instead of throwing.
 */
using System.Collections.Generic;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    internal class DropStatementLoader : ILoader
    {
        /// <summary>
        /// Store holder shared by every instance helper; all lookups, removals and error messages
        /// go through its DataObjectsStore.
        /// </summary>
        private readonly MetadataSource m_source;

        public DropStatementLoader(MetadataSource source)
        {
            m_source = source;
        }

        /// <summary>
        /// The order of child tokens matters: the type must be detected before any name token is
        /// reached, because name tokens read the local type. An if_exists token ends the method at
        /// once, so no token after it is handled.
        /// </summary>
        public void LoadObject(NonterminalToken root)
        {
            // Null means no type has been seen yet; a name token met while it is still Null makes
            // the method return without dropping anything.
            SqlTypes type = SqlTypes.Null;
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                Token token = root.Tokens[i];
                List<int> ids;
                switch (token.Symbol.Index)
                {
                    case (int)TSqlStatementsSymbols.single_object:
                    case (int)TSqlStatementsSymbols.multiple_objects:
                        // DetectObjectType returns Null for a database token or for a child it
                        // does not recognise. Either way the next name token ends processing.
                        type = DetectObjectType(token.AsNonterminal);
                        break;
                    case (int)TSqlStatementsSymbols.csharpidentifierreplication:
                        if (type == SqlTypes.Null) return;
                        // FindTokens gets this name-list node, the objectname symbol to collect
                        // and this one-id list. Each objectname it yields is dropped on its own,
                        // with the type fixed earlier.
                        ids = new List<int>(1) { (int)TSqlStatementsSymbols.csharpidentifierreplication };
                        foreach (NonterminalToken ntoken in ParsedTreeHelper.FindTokens(token.AsNonterminal,
                                                                                        (int)TSqlStatementsSymbols.objectname,
                                                                                        ids))
                        {
                            DropObject(m_source, type, ObjectName.GetObjectName(ntoken));
                        }
                        break;
                    case (int)TSqlStatementsSymbols.keyname:
                        if (type == SqlTypes.Null) return;
                        // A keyname token carries a single name, which is dropped directly with
                        // the current type.
                        DropObject(m_source, type, ObjectName.GetObjectName(token));
                        break;
                    case (int)TSqlStatementsSymbols.if_exists:
                        return;
                    case (int)TSqlStatementsSymbols.opt_drop_assembly_from:
                        // From here on each form works out its own object type inside its helper,
                        // so these cases do not depend on the local type.
                        DropAssembly(token.AsNonterminal);
                        break;
                    case (int)TSqlStatementsSymbols.opt_drop_trigger:
                        DropTrigger(token.AsNonterminal);
                        break;
                    case (int)TSqlStatementsSymbols.optional_index:
                        DropIndex(token.AsNonterminal);
                        break;
                    case (int)TSqlStatementsSymbols.drop_event_notification_statement:
                        DropEventNotification(token.AsNonterminal);
                        break;
                    case (int)TSqlStatementsSymbols.drop_symmetric_key:
                    case (int)TSqlStatementsSymbols.drop_asymmetric_key:
                        DropKey(token.AsNonterminal);
                        break;
                }
            }
        }

        /// <summary>
        /// Has three branches: a fixed set of ordinary types, fulltext indexes, and statistics; any
        /// other type value, Null included, falls through and does nothing. The passed name object
        /// is modified in place (schema defaulted, or parts cleared for statistics), so the caller
        /// sees those changes. A missing object or one with a usage count above zero leaves the
        /// store unchanged and adds one error message.
        /// </summary>
        public static void DropObject(MetadataSource source, SqlTypes type, ObjectName name)
        {
            DataObject obj;
            if (type == SqlTypes.Default ||
                type == SqlTypes.PartitionFunction ||
                type == SqlTypes.Function ||
                type == SqlTypes.Procedure ||
                type == SqlTypes.Rule ||
                type == SqlTypes.Table ||
                type == SqlTypes.View ||
                type == SqlTypes.DataType ||
                type == SqlTypes.XmlSchemaCollection ||
                type == SqlTypes.Synonym ||
                type == SqlTypes.Contract ||
                type == SqlTypes.Certificate ||
                type == SqlTypes.Schema ||
                type == SqlTypes.Credential ||
                type == SqlTypes.Endpoint ||
                type == SqlTypes.PartitionScheme ||
                type == SqlTypes.MessageType ||
                type == SqlTypes.Queue ||
                type == SqlTypes.RemoteServiceBinding ||
                type == SqlTypes.Route ||
                type == SqlTypes.Service ||
                type == SqlTypes.FulltextStopList ||
                type == SqlTypes.User ||
                type == SqlTypes.AppRole ||
                type == SqlTypes.Role ||
                type == SqlTypes.Assembly ||
                type == SqlTypes.DdlTrigger ||
                type == SqlTypes.Trigger ||
                type == SqlTypes.AsymmetricKey ||
                type == SqlTypes.SymmetricKey ||
                type == SqlTypes.FulltextCatalog ||
                type == SqlTypes.Sequence ||
                type == SqlTypes.SearchPropertyList)
            {
                // SqlTypes is tested as a bit set: types carrying the SchemedObject bit are looked
                // up by schema plus name. For example, DROP TABLE T, with the store's default
                // schema S, searches for Table S.T.
                if ((type & SqlTypes.SchemedObject) > 0)
                {
                    // This writes the default schema into the caller's ObjectName, so the usage
                    // lookup and the message below both see the filled-in schema.
                    if (string.IsNullOrEmpty(name.SchemaName))
                        name.SchemaName = source.DataObjectsStore.DefaultSchemaName;
                    obj = source.DataObjectsStore.FindObject(type, name.SchemaName, name.Name);
                }
                else
                {
                    // Types without the schema bit are looked up by bare name only; any schema
                    // part in the parsed name is ignored.
                    obj = source.DataObjectsStore.FindObject(type, name.Name);
                }

                if (obj == null)
                {
                    source.DataObjectsStore.SaveError(string.Format(
                        "DROP statement is ignored for {0} ‘{1}’: Object does not exist.",
                        type, StringHelper.ObjectNameToString(name, type)));
                    return;
                }
                // The usage check runs only after the object is found. Any recorded use keeps the
                // object in the store and logs "in use" instead.
                if (source.DataObjectsStore.ObjectUsageStore.GetUsageCount(type, name) > 0)
                {
                    source.DataObjectsStore.SaveError(string.Format(
                        "DROP statement is ignored for {0} ‘{1}’: Object is in use.", type, obj));
                    return;
                }
                source.DataObjectsStore.RemoveDataObject(obj);
            }
            else if (type == SqlTypes.FulltextIndex)
            {
                // For a fulltext index the parsed name is the table's name. FindSubObject is given
                // that table and an empty sub-object name, and no usage check is made before
                // removal.
                if (string.IsNullOrEmpty(name.SchemaName))
                    name.SchemaName = source.DataObjectsStore.DefaultSchemaName;
                obj = source.DataObjectsStore.FindSubObject(SqlTypes.FulltextIndex, name, string.Empty, true);

                if (obj == null)
                {
                    source.DataObjectsStore.SaveError("DROP statement ignored for a fulltext index on the table ‘" +
                                                      StringHelper.ObjectNameToString(name, SqlTypes.Table) +
                                                      "’. A fulltext index does not exist.");
                    return;
                }
                source.DataObjectsStore.RemoveDataObject(obj);
            }
            else if (type == SqlTypes.Statistics)
            {
                // A statistics name is parsed as a dotted name whose last part is the statistic,
                // so each part is moved up one level to build the table name. For example, x.T.St
                // arrives as Name St, SchemaName T, DatabaseName x, and becomes owner Name T,
                // SchemaName x. T.St gives owner T in the default schema.
                ObjectName owner = new ObjectName();
                owner.Name = name.SchemaName;
                owner.SchemaName = name.DatabaseName;
                owner.DatabaseName = name.ServerName;
                if (string.IsNullOrEmpty(owner.SchemaName))
                    owner.SchemaName = source.DataObjectsStore.DefaultSchemaName;

                // The name is cut down to the bare statistic name, so the usage count below is
                // keyed by that name alone.
                name.SchemaName = string.Empty;
                name.DatabaseName = string.Empty;
                name.ServerName = string.Empty;

                // The statistic is found as a sub-object of the owner table by its bare name.
                obj = source.DataObjectsStore.FindSubObject(SqlTypes.Statistics, owner, name.Name, true);

                if (obj == null)
                {
                    source.DataObjectsStore.SaveError("DROP statement is ignored for statistic ‘" + name.Name +
                                                      "’ on ‘" + StringHelper.ObjectNameToString(owner, type) +
                                                      "’. Statistics does not exist.");
                    return;
                }
                if (source.DataObjectsStore.ObjectUsageStore.GetUsageCount(type, name) > 0)
                {
                    source.DataObjectsStore.SaveError("DROP statement ignored for statistics ‘" + name.Name + "’ on ‘" +
                                                      StringHelper.ObjectNameToString(owner, type) +
                                                      "’. Statistics is in use.");
                    return;
                }
                source.DataObjectsStore.RemoveDataObject(obj);
            }
        }

        /// <summary>
        /// Scans the children of the object-kind node and returns on the first recognised name
        /// symbol; unrecognised symbols are skipped. The partition keyword only sets a flag. As a
        /// result, PARTITION FUNCTION pf (partition, then function_name) yields PartitionFunction,
        /// while a bare function_name yields Function. login_name and user_name both map to User,
        /// and nothing recognised yields Null.
        /// </summary>
        private static SqlTypes DetectObjectType(NonterminalToken root)
        {
            bool state = false;
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                switch (root.Tokens[i].Symbol.Index)
                {
                    // A database token yields Null, which makes LoadObject give up at the next
                    // name token.
                    case (int)TSqlStatementsSymbols.database:
                        return SqlTypes.Null;
                    case (int)TSqlStatementsSymbols.default_name:
                        return SqlTypes.Default;
                    case (int)TSqlStatementsSymbols.function_name:
                        if (!state) return SqlTypes.Function;
                        return SqlTypes.PartitionFunction;
                    case (int)TSqlStatementsSymbols.procedure_name:
                    case (int)TSqlStatementsSymbols.procedure_or_function_name:
                        return SqlTypes.Procedure;
                    case (int)TSqlStatementsSymbols.rule_name:
                        return SqlTypes.Rule;
                    case (int)TSqlStatementsSymbols.statistics_name:
                        return SqlTypes.Statistics;
                    case (int)TSqlStatementsSymbols.table_name:
                        return SqlTypes.Table;
                    case (int)TSqlStatementsSymbols.view_name:
                        return SqlTypes.View;
                    case (int)TSqlStatementsSymbols.opt_function:
                        return SqlTypes.Function;
                    case (int)TSqlStatementsSymbols.type_name:
                        return SqlTypes.DataType;
                    case (int)TSqlStatementsSymbols.login_name:
                        return SqlTypes.User;
                    case (int)TSqlStatementsSymbols.fulltext_catalog_name:
                        return SqlTypes.FulltextCatalog;
                    case (int)TSqlStatementsSymbols.fulltext_index_name:
                        return SqlTypes.FulltextIndex;
                    case (int)TSqlStatementsSymbols.xml_schema_collection_name:
                        return SqlTypes.XmlSchemaCollection;
                    case (int)TSqlStatementsSymbols.synonym_name:
                        return SqlTypes.Synonym;
                    case (int)TSqlStatementsSymbols.contract_name:
                        return SqlTypes.Contract;
                    case (int)TSqlStatementsSymbols.user_name:
                        return SqlTypes.User;
                    case (int)TSqlStatementsSymbols.application_role_name:
                        return SqlTypes.AppRole;
                    case (int)TSqlStatementsSymbols.certificate_name:
                        return SqlTypes.Certificate;
                    case (int)TSqlStatementsSymbols.role_name:
                        return SqlTypes.Role;
                    case (int)TSqlStatementsSymbols.schema_name:
                        return SqlTypes.Schema;
                    case (int)TSqlStatementsSymbols.credential_name:
                        return SqlTypes.Credential;
                    case (int)TSqlStatementsSymbols.endpoint_name:
                        return SqlTypes.Endpoint;
                    case (int)TSqlStatementsSymbols.partition_scheme_name:
                        return SqlTypes.PartitionScheme;
                    // The flag matters only if a function_name follows. partition_scheme_name has
                    // its own case and does not read it.
                    case (int)TSqlStatementsSymbols.partition:
                        state = true;
                        break;
                    case (int)TSqlStatementsSymbols.message_type_name:
                        return SqlTypes.MessageType;
                    case (int)TSqlStatementsSymbols.queue_name:
                        return SqlTypes.Queue;
                    case (int)TSqlStatementsSymbols.remote_service_binding_name:
                        return SqlTypes.RemoteServiceBinding;
                    case (int)TSqlStatementsSymbols.route_name:
                        return SqlTypes.Route;
                    case (int)TSqlStatementsSymbols.service_name:
                        return SqlTypes.Service;
                    case (int)TSqlStatementsSymbols.stoplist_name:
                        return SqlTypes.FulltextStopList;
                    case (int)TSqlStatementsSymbols.sequence_name:
                        return SqlTypes.Sequence;
                    case (int)TSqlStatementsSymbols.search_property_list_name:
                        return SqlTypes.SearchPropertyList;
                }
            }
            return SqlTypes.Null;
        }

        /// <summary>
        /// Every name under each name-list child is dropped as an assembly through DropObject.
        /// Other children of this node are not read.
        /// </summary>
        private void DropAssembly(NonterminalToken token)
        {
            for (int i = 0; i < token.Tokens.Length; i ++)
            {
                if (token.Tokens[i].Symbol.Index == (int)TSqlStatementsSymbols.csharpidentifierreplication)
                {
                    List<int> ids = new List<int>();
                    ids.Add((int)TSqlStatementsSymbols.csharpidentifierreplication);
                    foreach (Token ntoken in ParsedTreeHelper.FindTokens(token.Tokens[i].AsNonterminal,
                                                                         (int)TSqlStatementsSymbols.objectname,
                                                                         ids))
                    {
                        DropObject(m_source, SqlTypes.Assembly, ObjectName.GetObjectName(ntoken));
                    }
                }
            }
        }

        /// <summary>
        /// Works in two passes. The first gathers the names plus the scope: server, database, or an
        /// objectname child taken as the parent (the last one wins if there are several). The
        /// second resolves each name. A server scope skips every name. A missing or in-use
        /// notification logs an error and moves on to the next name.
        /// </summary>
        private void DropEventNotification(NonterminalToken token)
        {
            List<ObjectName> objectNames = new List<ObjectName>();
            bool server = false;
            bool database = false;
            ObjectName parentName = null;

            for (int i = 0; i < token.Tokens.Length; i++)
            {
                switch (token.Tokens[i].Symbol.Index)
                {
                    case (int)TSqlStatementsSymbols.csharpidentifierreplication:
                        List<int> ids = new List<int>();
                        ids.Add((int)TSqlStatementsSymbols.csharpidentifierreplication);

                        foreach (Token ntoken in ParsedTreeHelper.FindTokens(token.Tokens[i].AsNonterminal, (int)TSqlStatementsSymbols.objectname, ids))
                        {
                            objectNames.Add(ObjectName.GetObjectName(ntoken));
                        }
                        break;
                    case (int)TSqlStatementsSymbols.server:
                        server = true;
                        break;
                    case (int)TSqlStatementsSymbols.database:
                        database = true;
                        break;
                    case (int)TSqlStatementsSymbols.objectname:
                        parentName = ObjectName.GetObjectName(token.Tokens[i]);
                        break;
                }
            }
            // With a server scope nothing is looked up or removed, and no error is recorded.
            if (server) return;

            foreach (ObjectName name in objectNames)
            {
                DataObject obj = null;
                // Several notifications can share a name, so all of them are fetched and the first
                // one whose scope matches is taken. Under database scope that is one whose
                // ParentClass is Database. Otherwise it is one whose ParentName equals the parsed
                // parent according to EqualsObjectName.
                foreach (EventNotification notification in m_source.DataObjectsStore.FindAllObjects(SqlTypes.EventNotification, name.Name))
                {
                    if (database && notification.ParentClass == NotificationType.Database)
                    {
                        obj = notification;
                        break;
                    }
                    if (!database && m_source.EqualsObjectName(notification.ParentName, parentName))
                    {
                        obj = notification;
                        break;
                    }
                }

                if (obj == null)
                {
                    m_source.DataObjectsStore.SaveError(string.Format(
                        "DROP statement is ignored for {0} ‘{1}’: Object does not exist.",
                        SqlTypes.EventNotification, StringHelper.ObjectNameToString(name, SqlTypes.EventNotification)));
                    continue;
                }
                // The usage count is keyed by the parsed name as written, with no schema filled
                // in.
                if (m_source.DataObjectsStore.ObjectUsageStore.GetUsageCount(SqlTypes.EventNotification, name) > 0)
                {
                    m_source.DataObjectsStore.SaveError(string.Format(
                        "DROP statement is ignored for {0} ‘{1}’: Object is in use.", SqlTypes.EventNotification, obj));
                    continue;
                }
                m_source.DataObjectsStore.RemoveDataObject(obj);
            }
        }

        /// <summary>
        /// Each drop_single_index under the node is one index. Its first objectname child is the
        /// index and a second one, if present, is the table. Either return below ends the whole
        /// method, so indexes listed after a missing or in-use one are left untouched.
        /// </summary>
        private void DropIndex(NonterminalToken token)
        {
            List<int> ids = new List<int>();
            ids.Add((int)TSqlStatementsSymbols.drop_relational_index);
            foreach (NonterminalToken ntoken in ParsedTreeHelper.FindTokens(token, (int)TSqlStatementsSymbols.drop_single_index, ids))
            {
                ObjectName indexName = null;
                ObjectName tableName = null;
                for (int i = 0; i < ntoken.Tokens.Length; i ++)
                {
                    if (ntoken.Tokens[i].Symbol.Index == (int)TSqlStatementsSymbols.objectname)
                    {
                        if (indexName == null)
                        {
                            indexName = ObjectName.GetObjectName(ntoken.Tokens[i]);
                        }
                        else
                        {
                            tableName = ObjectName.GetObjectName(ntoken.Tokens[i]);
                        }
                    }
                }

                // Without a separate table name, the dotted index name supplies it by moving each
                // part up one level. For example, x.T.IX gives table x.T and index IX, and T.IX
                // gives table T in the default schema.
                if (tableName == null)
                {
                    tableName = new ObjectName();
                    tableName.Name = indexName.SchemaName;
                    tableName.SchemaName = indexName.DatabaseName;
                    tableName.DatabaseName = indexName.ServerName;
                    if (string.IsNullOrEmpty(tableName.SchemaName))
                        tableName.SchemaName = m_source.DataObjectsStore.DefaultSchemaName;
                }

                // The lookup uses only the last part of the index name, under the resolved table.
                DataObject obj = m_source.DataObjectsStore.FindSubObject(SqlTypes.Index, tableName, indexName.Name, true);

                if (obj == null)
                {
                    m_source.DataObjectsStore.SaveError("DROP statement is ignored for the index ‘" + indexName.Name + 
                                                        "’ on ‘" + StringHelper.ObjectNameToString(tableName, SqlTypes.Table) +
                                                        "’. Index does not exist.");
                    return;
                }
                // The usage count is keyed by the full parsed index name, not by the
                // table-qualified pair used for the lookup.
                if (m_source.DataObjectsStore.ObjectUsageStore.GetUsageCount(SqlTypes.Index, indexName) > 0)
                {
                    m_source.DataObjectsStore.SaveError("DROP statement ignored for index ‘" + indexName.Name + "’ on ‘" + 
                                                        StringHelper.ObjectNameToString(tableName, SqlTypes.Table) + "’. Index is in use.");
                    return;
                }
                m_source.DataObjectsStore.RemoveDataObject(obj);
            }
        }

        /// <summary>
        /// The asymmetric flag is read as tokens are walked. A keyname dropped before an asymmetric
        /// token in the same node is treated as a symmetric key.
        /// </summary>
        private void DropKey(NonterminalToken token)
        {
            bool asymm = false;
            for (int i = 0; i < token.Tokens.Length; i ++)
            {
                switch(token.Tokens[i].Symbol.Index)
                {
                    case (int)TSqlStatementsSymbols.asymmetric:
                        asymm = true;
                        break;
                    case (int)TSqlStatementsSymbols.keyname:
                        DropObject(m_source,
                                   asymm ? SqlTypes.AsymmetricKey : SqlTypes.SymmetricKey,
                                   ObjectName.GetObjectName(token.Tokens[i]));
                        break;
                }
            }
        }

        /// <summary>
        /// All children are read before anything is dropped, so the scope flags apply to every name
        /// whatever their position. ON ALL SERVER drops nothing, ON DATABASE drops DdlTrigger
        /// objects, and anything else drops ordinary Trigger objects through DropObject.
        /// </summary>
        private void DropTrigger(NonterminalToken token)
        {
            List<ObjectName> objectNames = new List<ObjectName>();
            bool server = false;
            bool database = false;

            for (int i = 0; i < token.Tokens.Length; i++)
            {
                switch (token.Tokens[i].Symbol.Index)
                {
                    case (int)TSqlStatementsSymbols.server:
                        server = true;
                        break;
                    case (int)TSqlStatementsSymbols.database:
                        database = true;
                        break;
                    case (int)TSqlStatementsSymbols.csharpidentifierreplication:
                        List<int> ids = new List<int>();
                        ids.Add((int)TSqlStatementsSymbols.csharpidentifierreplication);

                        foreach (Token ntoken in ParsedTreeHelper.FindTokens(token.Tokens[i].AsNonterminal, (int)TSqlStatementsSymbols.objectname, ids))
                        {
                            objectNames.Add(ObjectName.GetObjectName(ntoken));
                        }
                        break;
                }
            }
            if (server) return;

            foreach (ObjectName ntoken in objectNames)
            {
                DropObject(m_source, database ? SqlTypes.DdlTrigger : SqlTypes.Trigger, ntoken);
            }
        }
    }
}
