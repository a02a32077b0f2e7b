/*
 * Removes the objects named in a parsed drop statement from the data object store of a metadata
 * source. LoadObject walks the statement's top-level tokens in order. A type subtree sets the
 * object type through DetectObjectType, and later name tokens are dropped with that type through
 * DropObject. Other symbols go to helpers for assemblies, triggers, indexes, event notifications
 * and keys, each of which works out its own type. All paths follow one pattern: resolve the name
 * (a missing schema gets the store's default schema), look the object up, record an error and stop
 * if it is missing or still in use, and otherwise remove it.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;
using SelsaRen.Common.ScriptMetadata.Properties;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;


namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    /// <summary>
    /// Loads drop statements
    /// </summary>
    internal class DropStatementLoader : ILoader
    {
        /// <summary>
        /// Metadata source that every drop searches, reports errors to and changes through its
        /// DataObjectsStore; it is set once in the constructor.
        /// </summary>
        private readonly MetadataSource source;

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="source">Metadata source</param>
        public DropStatementLoader(MetadataSource source)
        {
            this.source = source;
        }
        /// <summary>
        /// Load statement
        /// </summary>
        /// <param name="root">Statement to load</param>
        public void LoadObject(NonterminalToken root)
        {
            // Stays Null until a 2147 or 2148 subtree is read, and is the type used for every 2402
            // or 2399 name that follows it in the same statement.
            SqlTypes type = SqlTypes.Null;
            // Tokens are read in order, so the type subtree must come before the name tokens; a
            // name read before any type ends the whole statement.
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                Token token = root.Tokens[i];
                switch (token.Symbol.Index)
                {
                    case 2147:
                    case 2148:
                        // DetectObjectType can also return Null, for example for a 434 subtree or
                        // an unknown one, and then the next name token ends loading.
                        type = DetectObjectType(token.AsNonterminal);
                        break;
                    case 2402:
                        // With no usable type the rest of the statement is ignored rather than
                        // dropped under a guessed type.
                        if (type == SqlTypes.Null)
                        {
                            return;
                        }
                        else
                        {
                            // Each 2398 subtree that FindTokens returns under this token, with
                            // 2402 passed as the exception symbol, is turned into an ObjectName
                            // and dropped on its own; a missing or in-use name only records an
                            // error, and the loop goes on to the next name.
                            List<int> exceptions = new List<int>(1);
                            exceptions.Add(2402);
                            foreach (NonterminalToken subToken in ParsedTreeHelper.FindTokens(token.AsNonterminal, 2398, exceptions))
                            {
                                DropObject(source, type, ObjectName.GetObjectName(subToken));
                            }
                        }
                        break;
                    case 2399:
                        if (type == SqlTypes.Null)
                        {
                            return;
                        }
                        else
                        {
                            // A 2399 token carries a single name, which is dropped directly with
                            // the detected type.
                            DropObject(source, type, ObjectName.GetObjectName(token));
                        }
                        break;
                    case 687:
                        // Loading stops here, so no token after a 687 is examined.
                        return;
                    case 2139:
                        // These helpers read the object type from their own subtree, so they do
                        // not depend on the type variable above.
                        this.DropAssembly(token.AsNonterminal);
                        break;
                    case 2155:
                        this.DropTrigger(token.AsNonterminal);
                        break;
                    case 2146:
                        this.DropIndex(token.AsNonterminal);
                        break;
                    case 2145:
                        this.DropEventNotification(token.AsNonterminal);
                        break;
                    case 2140:
                    case 2154:
                        this.DropKey(token.AsNonterminal);
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Detects object type from subtree
        /// </summary>
        /// <param name="root">Subtree</param>
        /// <returns>Object type</returns>
        private static SqlTypes DetectObjectType(NonterminalToken root)
        {
            // Set by 1134 so that a later 782 yields PartitionFunction instead of Function; it
            // only takes effect when 1134 comes before 782.
            bool isPartition = false;
            // Returns on the first recognized symbol, so the first match wins: 1134 followed by
            // 782 gives PartitionFunction, while 782 alone gives Function.
            for (int index = 0; index < root.Tokens.Length; ++index)
            {
                switch (root.Tokens[index].Symbol.Index)
                {
                    case 434:
                        // Null makes LoadObject abandon the statement when a name token follows.
                        return SqlTypes.Null;
                    case 547:
                        return SqlTypes.Default;
                    case 782:
                        return (!isPartition ? SqlTypes.Function : SqlTypes.PartitionFunction);
                    case 1173:
                    case 1175:
                        return SqlTypes.Procedure;
                    case 1311:
                        return SqlTypes.Rule;
                    case 1439:
                        return SqlTypes.Statistics;
                    case 1470:
                        return SqlTypes.Table;
                    case 1576:
                        return SqlTypes.View;
                    case 65:
                        return SqlTypes.Function;
                    case 1526:
                        return SqlTypes.DataType;
                    case 934:
                        return SqlTypes.User;
                    case 267:
                        return SqlTypes.FulltextCatalog;
                    case 850:
                        return SqlTypes.FulltextIndex;
                    case 1610:
                        return SqlTypes.XmlSchemaCollection;
                    case 1465:
                        return SqlTypes.Synonym;
                    case 340:
                        return SqlTypes.Contract;
                    case 1552:
                        return SqlTypes.User;
                    case 150:
                        return SqlTypes.AppRole;
                    case 270:
                        return SqlTypes.Certificate;
                    case 1291:
                        return SqlTypes.Role;
                    case 1318:
                        return SqlTypes.Schema;
                    case 415:
                        return SqlTypes.Credential;
                    case 678:
                        return SqlTypes.Endpoint;
                    case 1327:
                        return SqlTypes.PartitionScheme;
                    case 1134:
                        //partition function
                        isPartition = true;
                        break;
                    case 987:
                        return SqlTypes.MessageType;
                    case 1200:
                        return SqlTypes.Queue;
                    case 1244:
                        return SqlTypes.RemoteServiceBinding;
                    case 1296:
                        return SqlTypes.Route;
                    case 1361:
                        return SqlTypes.Service;
                    case 1451:
                        return SqlTypes.FulltextStopList;
                    case 1347:
                        return SqlTypes.Sequence;
                    case 1332:
                        return SqlTypes.SearchPropertyList;
                    default:
                        //Ignore
                        break;
                }
            }
            // Reached when no symbol matches, and also when 1134 appears without a later 782;
            // LoadObject treats the Null result as a signal to stop.
            return SqlTypes.Null;
        }

        /// <summary>
        /// Drops object
        /// </summary>
        /// <param name="source">Metadata source</param>
        /// <param name="type">Object type</param>
        /// <param name="name">Object name</param>
        public static void DropObject(MetadataSource source, SqlTypes type, ObjectName name)
        {
            // Assigned in every branch below before it is read; a type that no branch names, such
            // as Null or Index, does nothing at all.
            DataObject dataObject;

            // Types in this list are found directly by name. FulltextIndex and Statistics are
            // found instead as sub-objects of a parent, in the branches below.
            if (type == SqlTypes.Default || type == SqlTypes.PartitionFunction || type == SqlTypes.Function || type == SqlTypes.Procedure
                || type == SqlTypes.Rule || type == SqlTypes.Table || type == SqlTypes.View || type == SqlTypes.DataType
                || type == SqlTypes.XmlSchemaCollection || type == SqlTypes.Synonym || type == SqlTypes.Contract || type == SqlTypes.Certificate
                || type == SqlTypes.Schema || type == SqlTypes.Credential || type == SqlTypes.Endpoint || type == SqlTypes.PartitionScheme
                || type == SqlTypes.MessageType || type == SqlTypes.Queue || type == SqlTypes.RemoteServiceBinding || type == SqlTypes.Route || type == SqlTypes.Service
                || type == SqlTypes.FulltextStopList || type == SqlTypes.User || type == SqlTypes.AppRole || type == SqlTypes.Role || type == SqlTypes.Assembly
                || type == SqlTypes.DdlTrigger || type == SqlTypes.Trigger || type == SqlTypes.AsymmetricKey || type == SqlTypes.SymmetricKey
                || type == SqlTypes.FulltextCatalog || type == SqlTypes.Sequence || type == SqlTypes.SearchPropertyList)
            {
                //schemed databaseobject
                if ((type & SqlTypes.SchemedObject) > 0)
                {
                    //use default schema
                    if (String.IsNullOrEmpty(name.SchemaName))
                    {
                        // SqlTypes is tested as a flag set, and only types with the SchemedObject
                        // bit get the default schema. The value is written into the caller's
                        // ObjectName, so the usage check below also sees it.
                        name.SchemaName = source.DataObjectsStore.DefaultSchemaName;
                    }
                    // Schemed types are looked up by schema and name; the database and server
                    // parts of the name play no part in the lookup.
                    dataObject = source.DataObjectsStore.FindObject(type, name.SchemaName, name.Name);
                }
                //non-schemed object
                else
                {
                    // Types without the SchemedObject bit are looked up by bare name, so any
                    // schema written in the script is ignored.
                    dataObject = source.DataObjectsStore.FindObject(type, name.Name);
                }
                //must not be null
                if (dataObject == null)
                {
                    // A missing object is recorded as an error, and the store is left unchanged.
                    source.DataObjectsStore.SaveError(Resources.IgnoreDropObjectNotExists, type, StringHelper.ObjectNameToString(name, type));
                    return;
                }
                // An object still referenced in the usage store is kept: any count above zero
                // records an error instead of removing it.
                if (source.DataObjectsStore.ObjectUsageStore.GetUsageCount(type, name) > 0)
                {
                    source.DataObjectsStore.SaveError(Resources.IgnoreDropObjectInUse, type, dataObject.ToString());
                    return;
                }
                source.DataObjectsStore.RemoveDataObject(dataObject);
            }
            else if (type == SqlTypes.FulltextIndex)
            {
                //default it
                if (String.IsNullOrEmpty(name.SchemaName))
                {
                    // A fulltext index gets the default schema without any SchemedObject test,
                    // because the name given here is the name of its table.
                    name.SchemaName = source.DataObjectsStore.DefaultSchemaName;
                }

                // Looked up as the fulltext-index sub-object of the table named by name, with an
                // empty sub-object name; unlike the other branches, no usage count is checked
                // before removal.
                dataObject = source.DataObjectsStore.FindSubObject(SqlTypes.FulltextIndex, name, String.Empty, true);

                //must not be null
                if (dataObject == null)
                {
                    // The error text formats the name as a table, because that is what the lookup
                    // used.
                    source.DataObjectsStore.SaveError(Resources.FullTextIndexNotExists, StringHelper.ObjectNameToString(name, SqlTypes.Table));
                    return;
                }
                source.DataObjectsStore.RemoveDataObject(dataObject);
            }
            else if (type == SqlTypes.Statistics)
            {
                // A statistics name holds its table's name one level down, so each part is shifted
                // up to build the parent. For example, parts read as database dbo, schema Orders
                // and name ST1 give parent dbo.Orders and statistics name ST1.
                ObjectName parentName = new ObjectName();
                parentName.Name = name.SchemaName;
                parentName.SchemaName = name.DatabaseName;
                parentName.DatabaseName = name.ServerName;

                if (String.IsNullOrEmpty(parentName.SchemaName))
                {
                    // A parent without a schema gets the store's default schema.
                    parentName.SchemaName = source.DataObjectsStore.DefaultSchemaName;
                }

                // The name is cut down to the bare statistics name, so the usage check below keys
                // on that name alone.
                name.SchemaName = String.Empty;
                name.DatabaseName = String.Empty;
                name.ServerName = String.Empty;

                // The statistics object is searched among the sub-objects of the parent table
                // built above.
                dataObject = source.DataObjectsStore.FindSubObject(SqlTypes.Statistics, parentName, name.Name, true);

                //must not be null
                if (dataObject == null)
                {
                    source.DataObjectsStore.SaveError(Resources.IgnoreDropStatisticsNotExist, name.Name, StringHelper.ObjectNameToString(parentName, type));
                    return;
                }
                //tests if object is in use
                if (source.DataObjectsStore.ObjectUsageStore.GetUsageCount(type, name) > 0)
                {
                    // In-use statistics are kept, and an error names both the statistics and its
                    // table.
                    source.DataObjectsStore.SaveError(Resources.IgnoeDropStatisticsInUse, name.Name, StringHelper.ObjectNameToString(parentName, type));
                    return;
                }
                source.DataObjectsStore.RemoveDataObject(dataObject);
            }
        }

        /// <summary>
        /// Drops assemblies
        /// </summary>
        /// <param name="token">Token to drop</param>
        private void DropAssembly(NonterminalToken token)
        {
            // Only direct 2402 children are read; each 2398 name under them is dropped as an
            // Assembly, and any other child token is ignored.
            for (int i = 0; i < token.Tokens.Length; i++)
            {
                if (token.Tokens[i].Symbol.Index == 2402)
                {
                    List<int> exceptions = new List<int>();
                    exceptions.Add(2402);
                    foreach (Token subToken in ParsedTreeHelper.FindTokens(token.Tokens[i].AsNonterminal, 2398, exceptions))
                    {
                        DropObject(source, SqlTypes.Assembly, ObjectName.GetObjectName(subToken));
                    }
                }
            }
        }



        /// <summary>
        /// Drops trigger
        /// </summary>
        /// <param name="token">Token to drop</param>
        private void DropTrigger(NonterminalToken token)
        {
            // Names are gathered first and dropped only after the whole subtree is read, because
            // the 1350 and 434 flags that decide the outcome may come after the name list.
            List<ObjectName> names = new List<ObjectName>();
            bool isTemporary = false;
            bool isDdl = false;

            for (int i = 0; i < token.Tokens.Length; i++)
            {
                switch (token.Tokens[i].Symbol.Index)
                {
                    case 1350:
                        isTemporary = true;
                        break;
                    case 434:
                        isDdl = true;
                        break;
                    case 2402:
                        List<int> exceptions = new List<int>();
                        exceptions.Add(2402);
                        foreach (Token subToken in ParsedTreeHelper.FindTokens(token.Tokens[i].AsNonterminal, 2398, exceptions))
                        {
                            names.Add(ObjectName.GetObjectName(subToken));
                        }
                        break;
                    default:
                        //Ignore
                        break;
                }
            }
            // When a 1350 token was present, none of the gathered names are dropped.
            if (isTemporary)
            {
                return;
            }
            //if we are here, don't ignore object
            foreach (ObjectName name in names)
            {
                // One type covers the whole statement: DdlTrigger if a 434 was seen, otherwise
                // Trigger.
                DropObject(source, isDdl ? SqlTypes.DdlTrigger : SqlTypes.Trigger, name);
            }
        }

        /// <summary>
        /// Drops index
        /// </summary>
        /// <param name="token">Token to drop</param>
        private void DropIndex(NonterminalToken token)
        {
            //Tsql supports more than one index (separated by , ) but we support just one
            foreach (NonterminalToken index in ParsedTreeHelper.FindTokens(token, 2149, new List<int>(new int[] { 2150 })))
            {
                // In each 2149 subtree the first 2398 child is the index name, and a second one,
                // if any, is the parent table name.
                ObjectName name = null, parentName = null;
                DataObject dataObject;
                for (int i = 0; i < index.Tokens.Length; i++)
                {
                    if (index.Tokens[i].Symbol.Index == 2398)
                    {
                        if (name == null)
                        {
                            name = ObjectName.GetObjectName(index.Tokens[i]);
                        }
                        else
                        {
                            parentName = ObjectName.GetObjectName(index.Tokens[i]);
                        }
                    }
                }

                // Without a separate parent, the index name's parts are shifted up as for
                // statistics: its SchemaName becomes the table name, DatabaseName the schema and
                // ServerName the database.
                if (parentName == null)
                {
                    parentName = new ObjectName();
                    parentName.Name = name.SchemaName;
                    parentName.SchemaName = name.DatabaseName;
                    parentName.DatabaseName = name.ServerName;

                    if (String.IsNullOrEmpty(parentName.SchemaName))
                    {
                        // An empty table schema gets the store's default schema.
                        parentName.SchemaName = source.DataObjectsStore.DefaultSchemaName;
                    }
                }


                // The index is searched among the sub-objects of the parent table, by its bare
                // name.
                dataObject = source.DataObjectsStore.FindSubObject(SqlTypes.Index, parentName, name.Name, true);
                //must not be null
                if (dataObject == null)
                {
                    source.DataObjectsStore.SaveError(Resources.IgnoreDropIndexNotExists, name.Name, StringHelper.ObjectNameToString(parentName, SqlTypes.Table));
                    // A return here, not a continue, so a missing index also stops processing of
                    // any later 2149 subtrees in the statement.
                    return;
                }
                //tests if object is in use
                if (source.DataObjectsStore.ObjectUsageStore.GetUsageCount(SqlTypes.Index, name) > 0)
                {
                    // An index still in use is kept; it is recorded as an error, and processing of
                    // the statement stops here too.
                    source.DataObjectsStore.SaveError(Resources.IgnoreDropIndexInUse, name.Name, StringHelper.ObjectNameToString(parentName, SqlTypes.Table));
                    return;
                }
                source.DataObjectsStore.RemoveDataObject(dataObject);
            }
        }

        /// <summary>
        /// Drops event notification
        /// </summary>
        /// <param name="token">Event notification to drop</param>
        private void DropEventNotification(NonterminalToken token)
        {
            // Gathers the notification names, the 1350 and 434 flags, and the parent name from a
            // direct 2398 child; if there are several such children, the last one wins.
            List<ObjectName> names = new List<ObjectName>();
            bool isTemporary = false;
            bool isDatabaseScoped = false;
            ObjectName parentName = null;
            for (int i = 0; i < token.Tokens.Length; i++)
            {
                switch (token.Tokens[i].Symbol.Index)
                {
                    case 2402:
                        List<int> exceptions = new List<int>();
                        exceptions.Add(2402);
                        foreach (Token subToken in ParsedTreeHelper.FindTokens(token.Tokens[i].AsNonterminal, 2398, exceptions))
                        {
                            names.Add(ObjectName.GetObjectName(subToken));
                        }
                        break;
                    case 1350:
                        isTemporary = true;
                        break;
                    case 434:
                        isDatabaseScoped = true;
                        break;
                    case 2398:
                        parentName = ObjectName.GetObjectName(token.Tokens[i]);
                        break;
                    default:
                        //Ignore
                        break;
                }
            }
            if (isTemporary)
            {
                // When 1350 is present, no notification in the statement is touched.
                return;
            }
            foreach (ObjectName name in names)
            {
                DataObject dataObject = null;
                // Several notifications may share a name; the first one whose scope fits is taken.
                // With 434 present that is one with ParentClass 0, otherwise one whose ParentName
                // equals the parsed parent under source.EqualsObjectName.
                foreach (EventNotification notification in source.DataObjectsStore.FindAllObjects(SqlTypes.EventNotification, name.Name))
                {
                    if (isDatabaseScoped && notification.ParentClass == 0)
                    {
                        dataObject = notification;
                        //Only one object is allowed
                        break;
                    }
                    else if (!isDatabaseScoped && source.EqualsObjectName(notification.ParentName, parentName))
                    {
                        dataObject = notification;
                        break;
                    }
                }
                if (dataObject == null)
                {
                    source.DataObjectsStore.SaveError(Resources.IgnoreDropObjectNotExists, SqlTypes.EventNotification, StringHelper.ObjectNameToString(name, SqlTypes.EventNotification));
                    // Continue, not return, so a missing or in-use notification does not stop the
                    // other names.
                    continue;
                }
                else if (source.DataObjectsStore.ObjectUsageStore.GetUsageCount(SqlTypes.EventNotification, name) > 0)
                {
                    source.DataObjectsStore.SaveError(Resources.IgnoreDropObjectInUse, SqlTypes.EventNotification, dataObject.ToString());
                    continue;
                }
                source.DataObjectsStore.RemoveDataObject(dataObject);
            }
        }

        /// <summary>
        /// Drops key
        /// </summary>
        /// <param name="token">Token to drop</param>
        private void DropKey(NonterminalToken token)
        {
            // Tokens are read in order, so a 160 must come before the 2399 name for the key to be
            // dropped as asymmetric; without one, every key in the statement is treated as
            // SymmetricKey.
            bool asymmetric = false;
            for (int i = 0; i < token.Tokens.Length; i++)
            {
                switch (token.Tokens[i].Symbol.Index)
                {
                    case 160:
                        asymmetric = true;
                        break;
                    case 2399:
                        DropObject(source, asymmetric ? SqlTypes.AsymmetricKey : SqlTypes.SymmetricKey, ObjectName.GetObjectName(token.Tokens[i]));
                        break;
                }
            }
        }
    }
}
