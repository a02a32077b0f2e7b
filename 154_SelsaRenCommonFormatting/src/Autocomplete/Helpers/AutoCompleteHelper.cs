/*
 * Builds the autocomplete setup for each kind of SQL statement position. Each Process method
 * registers on a HintCollection which sub-hint types to load, adds filter conditions to its
 * Filter, and sometimes attaches a hint processor or sets a checkbox flag. The filter conditions
 * are usually produced by one of three builders: object, schema or sub-object. Each builder takes
 * the qualified name typed so far and a list of BitSets ordered from outer to inner naming level,
 * then emits one condition for each way the typed parts can be read against those levels. The only
 * shared state is a few static name arrays, which are returned by reference, so every call adds to
 * the collection or filter the caller passes in.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Autocomplete.Types.Filter;
using SelsaRen.Common.Formatting.Autocomplete.Types.HintProcessor;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers
{
    /// <summary>
    /// Static helpers with no per-call state. In every types list built here, index 0 is the
    /// outermost naming level and the last index is the innermost one. The builders choose which
    /// entry a condition filters on by counting back from the end of the list, so the position of
    /// an entry matters, not just which bits it holds.
    /// </summary>
    public static class AutoCompleteHelper
    {
        /// <summary>
        /// Login names returned by GetSystemLogins. The array is exposed by reference, so its
        /// contents are shared by every caller for the life of the process.
        /// </summary>
        private static readonly string[] s_systemLogins = new[]
                                                              {
                                                                  "sa", 
                                                                  "##MS_SQLResourceSigningCertificate##",
                                                                  "##MS_SQLReplicationSigningCertificate##",
                                                                  "##MS_SQLAuthenticatorCertificate##",
                                                                  "##MS_PolicySigningCertificate##",
                                                                  "##MS_SmoExtendedSigningCertificate##",
                                                                  "##MS_PolicyTsqlExecutionLogin##",
                                                                  "##MS_PolicyEventProcessingLogin##",
                                                                  "##MS_AgentSigningCertificate##"
                                                              };

        /// <summary>
        /// User names returned by GetSystemUsers. Its first entry is also the only entry of
        /// s_unchangingUsers, so a name can belong to both lists.
        /// </summary>
        private static readonly string[] s_systemUsers = new[]
                                                             {
                                                                 "dbo",
                                                                 "guest"
                                                             };

        /// <summary>
        /// The one-entry list returned by GetNotAlteredUsers. It is a separate array from
        /// s_systemUsers, even though it holds a name that also appears there.
        /// </summary>
        private static readonly string[] s_unchangingUsers = new[]
                                                                 {
                                                                     "dbo"
                                                                 };

        /// <summary>
        /// Uses a type test, so it is true for a ColumnWildcardHint or any subclass of it, and
        /// false for every other hint, including null.
        /// </summary>
        public static bool IsHintWildcard(IHint hint)
        {
            if (hint is ColumnWildcardHint)
                return true;
            return false;
        }

        /// <summary>
        /// Passes an empty notSystemHintTypes array, so every condition it yields is a plain
        /// FilterCondition and never a FilterConditionNotSystemObjects.
        /// </summary>
        internal static IEnumerable<IFilterCondition> AddFilterConditionForObject(ObjectName name, List<BitSet> types, string server, string database, string defaultSchema)
        {
            return AddFilterConditionForObject(name, types, server, database, defaultSchema, new HintType[0]);
        }

        /// <summary>
        /// Reads the typed name right-aligned against the last levels of types. In each candidate,
        /// the last typed part is taken as schema, the one before it as database, and the one
        /// before that as server. The condition filters on the types entry one level inside the
        /// outermost typed part. For types {9},{1},{23} and typed parts ["s"], it yields two
        /// conditions: schema s in the current database, filtering on {23}, and database s,
        /// filtering on {1}. A null name yields one unqualified condition per entry in types.
        /// </summary>
        internal static IEnumerable<IFilterCondition> AddFilterConditionForObject(ObjectName name, List<BitSet> types, string server, string database, string defaultSchema, ICollection<HintType> notSystemHintTypes)
        {
            // Collects every candidate condition. Callers add the whole sequence to a Filter
            // through AddRange.
            List<IFilterCondition> result = new List<IFilterCondition>();

            if (name != null)
            {

                // An empty last part is dropped, so a qualifier that ends in an empty part counts
                // only its filled parts. An empty list is the result when nothing before the
                // cursor was split out.
                List<string> namesList = ObjectNameHelper.SplitByNames(name, name.Inputed);
                if (namesList.Count > 0 && string.IsNullOrEmpty(namesList[namesList.Count - 1]))
                {
                    namesList.RemoveAt(namesList.Count - 1);
                }

                // Runs types.Count - namesList.Count times. k is how many levels the reading is
                // shifted outward: at k=0 the last part is a schema, at k=1 a database, at k=2 a
                // server. When the typed parts equal or outnumber the levels, the loop does not
                // run and nothing is returned.
                for (int k = 0; k < types.Count - namesList.Count; ++k)
                {
                    // A fresh ObjectName for each candidate, so the conditions never share or
                    // overwrite each other's parts.
                    ObjectName objectName = new ObjectName();
                    objectName.Inputed = ObjectNameParts.None;
                    // Only HasEmpty and, further down, IsLinkedServer are copied from the typed
                    // name. All other parts come from namesList or from the defaults.
                    objectName.HasEmpty = name.HasEmpty;

                    // Fills the outer parts that were not typed with the caller's defaults,
                    // counting from the start of types. Example: with three types, one typed part
                    // and k=0, the loop runs only for x=0, which matches types.Count - 3 and sets
                    // DatabaseName to database. The z loop below can still overwrite any of these.
                    for (int x = 0; x < types.Count - namesList.Count - k - 1; ++x)
                    {
                        if (x == types.Count - 2)
                            objectName.SchemaName = defaultSchema;
                        else if (x == types.Count - 3)
                            objectName.DatabaseName = database;
                        else if (x == types.Count - 4)
                            objectName.ServerName = server;
                    }

                    // Stays -1 when no typed part lands on a known role, as when namesList is
                    // empty. In that case the candidate is discarded.
                    int typePos = -1;
                    // Walks the typed parts from last to first. It compares each part's distance
                    // from the end, shifted by k, to decide whether it becomes the schema, the
                    // database or the server of this candidate.
                    for (int z = namesList.Count - 1; z >= 0; --z)
                    {
                        // Reached only for k=0, when this part is the last typed one. It sets the
                        // innermost entry of types as the filter level, because the hint is for
                        // objects inside this schema.
                        if (z - k == namesList.Count - 1)
                        {
                            // An empty part falls back to the caller's default schema rather than
                            // staying empty.
                            objectName.SchemaName = string.IsNullOrEmpty(namesList[z]) ? defaultSchema : namesList[z];
                            objectName.Inputed = ObjectNameParts.Schema;
                            typePos = types.Count - 1;
                        }
                        else if (z - k == namesList.Count - 2)
                        {
                            // An empty part falls back to the current database passed in.
                            objectName.DatabaseName = string.IsNullOrEmpty(namesList[z]) ? database : namesList[z];
                            // Inputed records the innermost role that was actually typed. It is
                            // only set here if no schema part was placed first.
                            if (objectName.Inputed == ObjectNameParts.None)
                                objectName.Inputed = ObjectNameParts.Database;
                            // The filter level is set by the first part placed in the walk, which
                            // is the last typed part. That is why later branches only fill typePos
                            // when it is still -1.
                            if (typePos == -1)
                                typePos = types.Count - 2;
                        }
                        else if (z - k == namesList.Count - 3)
                        {
                            // An empty part falls back to the server argument.
                            objectName.ServerName = string.IsNullOrEmpty(namesList[z]) ? server : namesList[z];
                            if (objectName.Inputed == ObjectNameParts.None)
                                objectName.Inputed = ObjectNameParts.Server;
                            if (typePos == -1)
                                typePos = types.Count - 3;
                        }
                    }
                    // The linked-server flag follows the typed name in every candidate, whatever
                    // roles were assigned.
                    objectName.IsLinkedServer = name.IsLinkedServer;
                    // Candidates in which no typed part matched a role add nothing. The caller may
                    // then get fewer conditions than loop passes.
                    if (typePos != -1)
                    {
                        // Any entry in notSystemHintTypes switches to the condition type that also
                        // carries those hint types. An empty collection gives a plain
                        // FilterCondition.
                        if (notSystemHintTypes.Count > 0)
                        {
                            result.Add(new FilterConditionNotSystemObjects(objectName, types[typePos], notSystemHintTypes));
                        }
                        else
                        {
                            result.Add(new FilterCondition(objectName, types[typePos]));
                        }
                    }
                }
            }
            else
            {
                // With nothing typed, each level in types becomes its own condition with a null
                // name. So a four-level list yields four conditions, outer levels first.
                foreach (BitSet bitSet in types)
                {
                    // The cast lets both condition classes share one conditional expression. The
                    // same notSystemHintTypes rule as the qualified branch applies.
                    result.Add(notSystemHintTypes.Count > 0 ? (IFilterCondition)new FilterConditionNotSystemObjects(null, bitSet, notSystemHintTypes) : new FilterCondition(null, bitSet));
                }
            }

            // The returned list is never null; it may be empty.
            return result;
        }

        /// <summary>
        /// The same right-aligned reading as AddFilterConditionForObject, one role outward: the
        /// last typed part is a database and the one before it a server. It never emits the
        /// not-system condition type. For types {9},{1} and typed parts ["x"], the single pass
        /// yields database x filtering on {1}. Two typed parts against two levels yield nothing.
        /// </summary>
        internal static IEnumerable<IFilterCondition> AddFilterConditionForSchema(ObjectName name, List<BitSet> types, string server, string database)
        {
            List<IFilterCondition> result = new List<IFilterCondition>();

            if (name != null)
            {
                // Splits the typed name the same way as the object builder, dropping an empty last
                // part.
                List<string> namesList = ObjectNameHelper.SplitByNames(name, name.Inputed);
                if (namesList.Count > 0 && string.IsNullOrEmpty(namesList[namesList.Count - 1]))
                {
                    namesList.RemoveAt(namesList.Count - 1);
                }

                // k shifts the reading outward, as in the object builder. Only two roles exist
                // here, so a k of 2 or more places no part.
                for (int k = 0; k < types.Count - namesList.Count; ++k)
                {
                    ObjectName objectName = new ObjectName();
                    objectName.Inputed = ObjectNameParts.None;
                    objectName.HasEmpty = name.HasEmpty;

                    // Default filling counts from the start of types: the database at types.Count
                    // - 2 and the server at types.Count - 3.
                    for (int x = 0; x < types.Count - namesList.Count - k - 1; ++x)
                    {
                        if (x == types.Count - 2)
                            objectName.DatabaseName = database;
                        else if (x == types.Count - 3)
                            objectName.ServerName = server;
                    }

                    int typePos = -1;
                    // Right-aligned walk over the typed parts, as in the object builder.
                    for (int z = namesList.Count - 1; z >= 0; --z)
                    {
                        // The last typed part (k=0) is the database, and the innermost level of
                        // types is the one being hinted.
                        if (z - k == namesList.Count - 1)
                        {
                            objectName.DatabaseName = string.IsNullOrEmpty(namesList[z]) ? database : namesList[z];
                            objectName.Inputed = ObjectNameParts.Database;
                            typePos = types.Count - 1;
                        }
                        else if (z - k == namesList.Count - 2)
                        {
                            // An empty server part is replaced by the server argument. The filter
                            // level is only set here if the database branch did not already set
                            // it.
                            objectName.ServerName = string.IsNullOrEmpty(namesList[z]) ? server : namesList[z];
                            if (objectName.Inputed == ObjectNameParts.None)
                                objectName.Inputed = ObjectNameParts.Server;
                            if (typePos == -1)
                                typePos = types.Count - 2;
                        }
                    }

                    // Discards candidates where no part found a role.
                    if (typePos != -1)
                    {
                        result.Add(new FilterCondition(objectName, types[typePos]));
                    }
                }
            }
            else
            {
                // With no typed name, one unqualified condition per level, in list order.
                result.AddRange(types.Select(bitSet => new FilterCondition(null, bitSet)));
            }

            return result;
        }

        /// <summary>
        /// Like the object builder, but one level deeper: the last typed part is an object Name,
        /// then schema, database and server. That lets hints list members such as the innermost
        /// level of an object. Example: for the five types {10},{9},{1},{5,6,33},{17} and typed
        /// parts ["t"], four conditions result. They are object t in the default schema filtering
        /// on {17}; schema t on {5,6,33}; database t on {1}; and server t on {9}.
        /// </summary>
        internal static IEnumerable<IFilterCondition> AddFilterConditionForSubObject(ObjectName name, List<BitSet> types, string server, string database, string defaultSchema)
        {
            List<IFilterCondition> result = new List<IFilterCondition>();

            if (name != null)
            {
                // An empty last part is dropped before counting, as in the other builders.
                List<string> namesList = ObjectNameHelper.SplitByNames(name, name.Inputed);
                if (namesList.Count > 0 && string.IsNullOrEmpty(namesList[namesList.Count - 1]))
                {
                    namesList.RemoveAt(namesList.Count - 1);
                }

                for (int k = 0; k < types.Count - namesList.Count; ++k)
                {
                    ObjectName objectName = new ObjectName();
                    objectName.Inputed = ObjectNameParts.None;
                    objectName.HasEmpty = name.HasEmpty;

                    // Defaults are placed one level further from the end than in the object
                    // builder. Example: with five types, one part and k=0, x runs from 0 to 2 and
                    // fills server, database and default schema in turn.
                    for (int x = 0; x < types.Count - namesList.Count - k - 1; ++x)
                    {
                        if (x == types.Count - 3)
                            objectName.SchemaName = defaultSchema;
                        else if (x == types.Count - 4)
                            objectName.DatabaseName = database;
                        else if (x == types.Count - 5)
                            objectName.ServerName = server;
                    }

                    // The role assignment is delegated to InitializeObjetName, which also reports
                    // through typePos which types entry to filter on, or -1 if no part was placed.
                    InitializeObjetName(types, server, database, defaultSchema, namesList, k, objectName, out int typePos);
                    if (typePos != -1)
                    {
                        result.Add(new FilterCondition(objectName, types[typePos]));
                    }
                }
            }
            else
            {
                // With no typed name, each level becomes an unqualified condition.
                foreach (BitSet bitSet in types)
                {
                    result.Add(new FilterCondition(null, bitSet));
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the shared static array itself, not a copy, so a caller that writes into it
        /// changes the result for every later caller.
        /// </summary>
        internal static string[] GetNotAlteredUsers()
        {
            return s_unchangingUsers;
        }

        /// <summary>
        /// Returns the shared login array by reference, like the other getters here.
        /// </summary>
        internal static string[] GetSystemLogins()
        {
            return s_systemLogins;
        }

        /// <summary>
        /// Returns the shared system-user array by reference.
        /// </summary>
        internal static string[] GetSystemUsers()
        {
            return s_systemUsers;
        }

        /// <summary>
        /// The broad set of sub-hint types used by the select-list style contexts. It is the same
        /// as the set in ProcessJoinDataSourceSubHintTypes plus Column.
        /// </summary>
        internal static void InitializeDefaultSubHintTypes(HintCollection result)
        {
            HintType[] defaultLoadedHintTypes = new[]{
                                                         HintType.Schema,
                                                         HintType.Table,
                                                         HintType.View,
                                                         HintType.Trigger,
                                                         HintType.Synonym,
                                                         HintType.ScalarFunction,
                                                         HintType.TableValuedFunction,
                                                         HintType.Procedure,
                                                         HintType.Database,
                                                         HintType.LinkedServer,
                                                         HintType.SystemAggregate,
                                                         HintType.Aggregate,
                                                         HintType.Keyword,
                                                         HintType.Variable,
                                                         HintType.CursorVariable,
                                                         HintType.TableVariable,
                                                         HintType.Join,
                                                         HintType.JoinCondition,
                                                         HintType.Column,
                                                         HintType.Parameter,
                                                         HintType.LocalAlias
                                                     };
            // Types are registered one at a time in the order listed. A duplicate registration
            // depends on AddLoadedSubHintType.
            foreach (HintType hintType in defaultLoadedHintTypes)
                result.AddLoadedSubHintType(hintType);
        }

        /// <summary>
        /// Decides whether the cursor is still at the module-name position of an execute statement.
        /// The answer is false if more than one statement is being analysed or the single statement
        /// is null. It is true if there are no statements. Otherwise the terminals are scanned in
        /// order: a terminal that starts after the cursor gives true, and a terminal flagged in
        /// FirstKeywordIntoStatement gives false.
        /// </summary>
        internal static bool NeedHintsForExecuteModuleName(List<SplitByStatement.Statement> statementsForAnalyze, SyntaxHighlighting.Location currentLocation)
        {
            // Several statements in range are never treated as one module-name position.
            if (statementsForAnalyze.Count > 1)
                return false;

            // Zero statements skip this block and fall through to true.
            if (statementsForAnalyze.Count == 1)
            {
                SplitByStatement.Statement statement = statementsForAnalyze[0];
                if (statement == null)
                    return false;

                // Order matters: the position test runs before the keyword test. A flagged keyword
                // that starts after the cursor therefore still gives true.
                foreach (TerminalToken t in statement.Terminals)
                {
                    // Example: with terminals A and B, where B is a flagged keyword, a cursor
                    // placed before B returns true when B is reached. A cursor at or after B's
                    // start returns false at B.
                    if (currentLocation.CompareTo(new SyntaxHighlighting.Location(t.Location)) < 0)
                        return true;
                    // A flagged keyword at or before the cursor means the statement has already
                    // moved past the point where a module name is hinted.
                    if (ScriptAnalyzeHelper.FirstKeywordIntoStatement.GetBit(t.Symbol.Index))
                        return false;
                }
            }
            // Also reached when the single statement has no flagged keyword and the cursor lies
            // after every terminal.
            return true;
        }

        /// <summary>
        /// Hints columns as two levels {17},{58} through the sub-object builder. With one typed
        /// part, the single pass treats it as the Name and filters on {58}. With nothing typed,
        /// both levels are offered unqualified.
        /// </summary>
        internal static void ProcessAggregateDistinctColumn(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            result.AddLoadedSubHintType(HintType.Column);

            List<BitSet> types = new List<BitSet>
            {
                new BitSet(new int[] { 17 }),
                new BitSet(new int[] { 58 })
            };

            result.Filter.AddRange(AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        internal static void ProcessAlterDatabase(HintCollection result)
        {
            // A single unqualified condition on bit 9. The typed name is not consulted at all.
            result.Filter.Add(new FilterCondition(null, new BitSet(new[] { 9 })));
        }

        /// <summary>
        /// Hints the target of an alter-function statement. Scalar and table-valued function types
        /// are loaded and listed under a schema level {1}. Those two hint types are passed as
        /// not-system types, so the builder emits FilterConditionNotSystemObjects. An
        /// AlterObjectProcessor is then attached for the same {6,7} bits.
        /// </summary>
        internal static void ProcessAlterFunction(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            result.AddLoadedSubHintType(
                new[]
                    {
                        HintType.ScalarFunction,
                        HintType.TableValuedFunction
                    });
            List<BitSet> types = new List<BitSet>();
            types.Add(new BitSet(new[] { 1 }));
            types.Add(new BitSet(new[] { 6, 7 }));
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema, new[]
                                                                                                                            {
                                                                                                                                HintType.ScalarFunction,
                                                                                                                                HintType.TableValuedFunction
                                                                                                                            }));
            // The processor gets its own BitSet, separate from the one placed in types, though it
            // holds the same bits.
            result.AddHintProcessor(new AlterObjectProcessor(result, new BitSet(new int[] { 6, 7 })));
        }

        /// <summary>
        /// Same pattern as ProcessAlterFunction for procedures: two levels {1},{8}, not-system
        /// filtering, and an AlterObjectProcessor on {8}.
        /// </summary>
        internal static void ProcessAlterProcedure(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            result.AddLoadedSubHintType(new[] { HintType.Procedure });
            List<BitSet> types = new List<BitSet>();
            types.Add(new BitSet(new[] { 1 }));
            types.Add(new BitSet(new[] { 8 }));
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema, new[] { HintType.Procedure }));
            result.AddHintProcessor(new AlterObjectProcessor(result, new BitSet(new int[] { 8 })));
        }

        /// <summary>
        /// Three levels {9},{1},{23} without not-system filtering. One typed part yields a schema
        /// candidate on {23} and a database candidate on {1}. Two typed parts yield only the
        /// database-then-schema reading on {23}.
        /// </summary>
        internal static void ProcessAlterQueue(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            result.AddLoadedSubHintType(HintType.Queue);
            List<BitSet> types = new List<BitSet>();
            types.Add(new BitSet(new[] { 9 }));
            types.Add(new BitSet(new[] { 1 }));
            types.Add(new BitSet(new[] { 23 }));
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }
        
        /// <summary>
        /// Same three-level shape as ProcessAlterQueue, but the innermost level is {8} and
        /// Procedure is the loaded type.
        /// </summary>
        internal static void ProcessAlterQueueProcedure(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            result.AddLoadedSubHintType(HintType.Procedure);
            List<BitSet> types = new List<BitSet>();
            types.Add(new BitSet(new[] { 9 }));
            types.Add(new BitSet(new[] { 1 }));
            types.Add(new BitSet(new[] { 8 }));
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Passes name straight through with the Schema hint type. There is no splitting and no
        /// default filling.
        /// </summary>
        internal static void ProcessAlterSchema(Filter filter, ObjectName name)
        {
            filter.Add(new FilterCondition(name, new[] {HintType.Schema}));
        }

        /// <summary>
        /// Schema level {1}, then one innermost level whose BitSet gathers eight object bits. A
        /// single typed part is read only as a schema, because the list has just two levels.
        /// </summary>
        internal static void ProcessAlterSchemaTransfer(Filter filter, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new[] {1}),
                                         new BitSet(new[]
                                                        {
                                                            2,
                                                            3,
                                                            12,
                                                            8,
                                                            6,
                                                            5,
                                                            7,
                                                            4
                                                        })
                                     };
            filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Schema level {1}, then sequence level {55}. Not-system filtering is not applied here,
        /// unlike the alter-function and alter-procedure paths.
        /// </summary>
        internal static void ProcessAlterSequenceName(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            result.AddLoadedSubHintType(new[] { HintType.Sequence });
            List<BitSet> types = new List<BitSet>();
            types.Add(new BitSet(new[] { 1 }));
            types.Add(new BitSet(new[] { 55 }));
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Three levels {9},{1},{2}. Nothing is registered as a loaded sub-hint type, so this
        /// method only touches the filter.
        /// </summary>
        internal static void ProcessAlterTable(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types = new List<BitSet>();
            types.Add(new BitSet(new[] { 9 }));
            types.Add(new BitSet(new[] { 1 }));
            types.Add(new BitSet(new[] { 2 }));
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        internal static void ProcessAlterTableEnableConstraint(Filter filter, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> tables = new List<BitSet>();
            filter.AddRange(AddFilterConditionForSubObject(name, tables, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// The list has a single level {4}. The object builder therefore yields a condition only
        /// when name is null: any typed name leaves no room for a shifted reading.
        /// </summary>
        internal static void ProcessAlterTableEnableTrigger(Filter filter, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types = new List<BitSet>();
            types.Add(new BitSet(new[] { 4 }));
            filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Same three-level list as ProcessAlterTable, written directly to the given Filter.
        /// </summary>
        internal static void ProcessAlterTableReferencedTable(Filter filter, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types = new List<BitSet>();
            types.Add(new BitSet(new[] { 9 }));
            types.Add(new BitSet(new[] { 1 }));
            types.Add(new BitSet(new[] { 2 }));
            filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Schema level {1}, then trigger level {4}, with an AlterObjectProcessor on {4}. No
        /// not-system filtering, unlike the function, procedure and view variants.
        /// </summary>
        internal static void ProcessAlterTrigger(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            result.AddLoadedSubHintType(new[]
                                            {
                                                HintType.Trigger
                                            });
            List<BitSet> types = new List<BitSet>();
            types.Add(new BitSet(new[] { 1 }));
            types.Add(new BitSet(new[] { 4 }));
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
            result.AddHintProcessor(new AlterObjectProcessor(result, new BitSet(new[] { 4 })));
        }

        /// <summary>
        /// Schema level {1}, then {3}, with View passed as a not-system type and an
        /// AlterObjectProcessor on {3}.
        /// </summary>
        internal static void ProcessAlterView(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            result.AddLoadedSubHintType(new[]
                                            {
                                                HintType.View
                                            });
            List<BitSet> types = new List<BitSet>();
            types.Add(new BitSet(new[] { 1 }));
            types.Add(new BitSet(new[] { 3 }));
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema, new[] { HintType.View }));
            result.AddHintProcessor(new AlterObjectProcessor(result, new BitSet(new[] { 3 })));
        }

        /// <summary>
        /// Schema level {1}, then {36}. The collection's Filter is the only thing changed; no
        /// sub-hint type is loaded.
        /// </summary>
        internal static void ProcessAlterXmlSchemaCollection(HintCollection hintCollection, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new[] {1}),
                                         new BitSet(new[] {36})
                                     };
            hintCollection.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Two separate conditions on the unsplit name: one for Cursor, one for CursorVariable.
        /// </summary>
        internal static void ProcessAnyCursor(HintCollection result, ObjectName name)
        {
            result.Filter.Add(new FilterCondition(name, new[] { HintType.Cursor }));
            result.Filter.Add(new FilterCondition(name, new[] { HintType.CursorVariable }));
        }

        /// <summary>
        /// Loads schema, table and view types, then lists the innermost bits {2,3} under database
        /// {9} and schema {1}.
        /// </summary>
        internal static void ProcessBulkInsertObject(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName objectName)
        {
            result.AddLoadedSubHintType(HintType.Schema);
            result.AddLoadedSubHintType(HintType.Table);
            result.AddLoadedSubHintType(HintType.View);

            List<BitSet> types = new List<BitSet>
            {
                new BitSet(new int[] { 9 }),
                new BitSet(new int[] { 1 }),
                new BitSet(new int[] { 2, 3 })
            };
            // With one typed part this gives a schema reading on {2,3} and a database reading on
            // {1}. With nothing typed it gives three unqualified conditions.
            var conditions = AddFilterConditionForObject(objectName,
                                                         types,
                                                         serverName,
                                                         currentDatabase,
                                                         defaultSchema);
            result.Filter.AddRange(conditions);
        }

        /// <summary>
        /// Schema level {1}, then {34}, written straight to the given Filter without loading any
        /// sub-hint type.
        /// </summary>
        internal static void ProcessColumnType(Filter filter, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new[] {1}),
                                         new BitSet(new[] {34})
                                     };
            filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Acts only when one of the sub-contexts is a qualified function call. Then it adds a
        /// two-level sub-object filter {33},{17} and loads Column.
        /// </summary>
        internal static void ProcessComputeAggregateParameters(ParserContextAnalyzer.ParserContextDefinition contextDefinition, HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {

            foreach (var subContext in contextDefinition.SubContexts)
            {
                if (subContext.SubContext == ParserContextAnalyzer.ParserSubContext.QualifiedFunctionCall)
                {
                    List<BitSet> types = new List<BitSet>
                        {
                            new BitSet(new[] { 33 }),
                            new BitSet(new[] { 17 })
                        };
                    result.Filter.AddRange(AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));
                    result.AddLoadedSubHintType(HintType.Column);
                    // The early return makes the filter be added at most once, even if several
                    // sub-contexts match.
                    return;
                }
            }

        }

        /// <summary>
        /// Builds the hints for a search condition. Two sub-object passes are added: a five-level
        /// list reaching from server down to {17}, and a three-level list {33},{17,14},{58} for
        /// members one step deeper. Then come unqualified Table and TableVariable conditions,
        /// optional cursor conditions, and static methods when nothing is typed.
        /// </summary>
        internal static void ProcessCondition(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name, bool includeCursor = false)
        {
            foreach (var type in new[]{
                                          HintType.Schema,
                                          HintType.ScalarFunction,
                                          HintType.Synonym,
                                          HintType.Database,
                                          HintType.Column,
                                          HintType.LocalAlias
                                      })
                result.AddLoadedSubHintType(type);

            List<BitSet> types = new List<BitSet>();
            types.Add(new BitSet(new[] { 10 }));
            types.Add(new BitSet(new[] { 9 }));
            types.Add(new BitSet(new[] { 1 }));
            types.Add(new BitSet(new[] { 5, 6, 33 }));
            types.Add(new BitSet(new[] { 17 }));
            // Example: with typed parts ["t"], this pass adds four readings, in order Name t,
            // schema t, database t and server t.
            result.Filter.AddRange(AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));
            types = new List<BitSet>();
            types.Add(new BitSet(new[] { 33 }));
            types.Add(new BitSet(new[] { 17, 14 }));
            types.Add(new BitSet(new[] { 58 }));
            // With one typed part, this three-level list yields two readings: Name t filtering on
            // {58}, and schema t filtering on {17,14}.
            result.Filter.AddRange(AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));
            // These pass null instead of name, so table and table-variable hints are not narrowed
            // by the typed qualifier.
            result.Filter.Add(new FilterCondition(null, new[] { HintType.Table }));
            result.Filter.Add(new FilterCondition(null, new[] { HintType.TableVariable }));
            // Cursor conditions are added only on request, so callers that are not in a cursor
            // context leave them out.
            if (includeCursor)
            {
                result.Filter.Add(new FilterCondition(name, new[] { HintType.Cursor }));
                result.Filter.Add(new FilterCondition(name, new[] { HintType.CursorVariable }));
            }
            // Adds anything only when name is null. See ProcessStaticMethods.
            ProcessStaticMethods(result, name);
        }

        /// <summary>
        /// Reuses the default-expression setup, then adds a two-level {33},{17} sub-object pass for
        /// column hints. The default-expression conditions therefore come first in the Filter.
        /// </summary>
        internal static void ProcessConstraintCheckExpression(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            ProcessConstraintDefaultExpression(result, serverName, currentDatabase, defaultSchema, name);
            var types = new List<BitSet>
                            {
                                new BitSet(new[] {33}),
                                new BitSet(new[] {17})
                            };
            result.Filter.AddRange(AddFilterConditionForSubObject(name, types, serverName, currentDatabase,
                                                                  defaultSchema));
        }

        /// <summary>
        /// Loads scalar functions and lists {6} under schema {1}. Static methods are included when
        /// nothing is typed.
        /// </summary>
        internal static void ProcessConstraintDefaultExpression(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            result.AddLoadedSubHintType(new[]
                                            {
                                                HintType.ScalarFunction
                                            });
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new[] {1}),
                                         new BitSet(new[] {6})
                                     };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
            ProcessStaticMethods(result, name);
        }

        /// <summary>
        /// Loads ScalarFunction twice, here and again inside ProcessSimpleObject. The filter part
        /// uses a one-level list, so it yields a condition only when name is null.
        /// </summary>
        internal static void ProcessCreateDefault(HintCollection result, ObjectName name, string serverName, string currentDatabase, string defaultSchema)
        {
            result.AddLoadedSubHintType(HintType.ScalarFunction);
            ProcessSimpleObject(result, serverName, currentDatabase, defaultSchema, name, HintType.ScalarFunction);
        }

        /// <summary>
        /// One schema level {1} through the schema builder. A typed part fills the only available
        /// role slot and leaves no pass, and an untyped name adds one unqualified condition.
        /// </summary>
        internal static void ProcessCreateObj(Filter filter, string serverName, string currentDatabase, ObjectName name)
        {
            List<BitSet> types = new List<BitSet> { new BitSet(new[] { 1 }) };
            filter.AddRange(AddFilterConditionForSchema(name, types, serverName, currentDatabase));
        }

        /// <summary>
        /// Functions {6,7} under database {9} and schema {1}, plus a Variable condition on the
        /// typed name. Static methods are added when nothing is typed.
        /// </summary>
        internal static void ProcessCreatePartitionFunctionValue(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types = new List<BitSet>();
            types.Add(new BitSet(new[] { 9 }));
            types.Add(new BitSet(new[] { 1 }));
            types.Add(new BitSet(new[] { 6, 7 }));
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
            result.Filter.Add(new FilterCondition(name, new[] { HintType.Variable }));
            ProcessStaticMethods(result, name);
        }

        /// <summary>
        /// Three levels ending in {8}. Unlike ProcessAlterQueueProcedure, no sub-hint type is
        /// loaded.
        /// </summary>
        internal static void ProcessCreateQueueProcedure(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types = new List<BitSet>();
            types.Add(new BitSet(new[] { 9 }));
            types.Add(new BitSet(new[] { 1 }));
            types.Add(new BitSet(new[] { 8 }));
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Loads DataType and lists {34} under schema {1}. The shape is the same as
        /// ProcessColumnType, but it works on a HintCollection.
        /// </summary>
        internal static void ProcessCreateSequenceAsType(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            result.AddLoadedSubHintType(new[] { HintType.DataType });
            List<BitSet> types = new List<BitSet>();
            types.Add(new BitSet(new[] { 1 }));
            types.Add(new BitSet(new [] { 34 }));
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Adds the Schema condition only when name is null. Once any qualifier has been typed,
        /// nothing is added.
        /// </summary>
        internal static void ProcessCreateSequenceName(HintCollection result, ObjectName name)
        {
            if(name != null)
                return;

            result.Filter.Add(new FilterCondition(name, new[] { HintType.Schema }));
        }

        /// <summary>
        /// Four levels, server {10} down to an innermost set of six object bits. One typed part
        /// yields three readings: schema, database and server.
        /// </summary>
        internal static void ProcessCreateSynonymObject(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types = new List<BitSet>();
            types.Add(new BitSet(new[] { 10 }));
            types.Add(new BitSet(new[] { 9 }));
            types.Add(new BitSet(new[] { 1 }));
            types.Add(new BitSet(new[] { 3, 2, 6, 7, 8, 4 }));
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Database {9}, then schema {1}, through the schema builder. With typed parts ["x"], the
        /// single pass reads x as the database and filters on {1}. With nothing typed, both levels
        /// are offered.
        /// </summary>
        internal static void ProcessCreateTable(Filter filter, string serverName, string currentDatabase, ObjectName name)
        {
            var types = new List<BitSet>
                            {
                                new BitSet(new[] {9}),
                                new BitSet(new[] {1})
                            };
            filter.AddRange(AddFilterConditionForSchema(name, types, serverName, currentDatabase));
        }

        /// <summary>
        /// A two-level list {13},{11}. The object builder stores a single typed part as SchemaName
        /// and filters on {11}.
        /// </summary>
        internal static void ProcessCreateTableAs(Filter filter, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types = new List<BitSet>();
            types.Add(new BitSet(new[] { 13 }));
            types.Add(new BitSet(new[] { 11 }));
            filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Database {9}, schema {1} and {2}, with no sub-hint types loaded.
        /// </summary>
        internal static void ProcessCreateXmlIndexObject(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new[] {9}),
                                         new BitSet(new[] {1}),
                                         new BitSet(new[] {2})
                                     };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Loads Database and the given type, then uses the enum's integer value as the inner
        /// BitSet. The inner level therefore follows whatever number the HintType member has.
        /// </summary>
        internal static void ProcessDatabaseObject(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name, HintType hintType)
        {
            result.AddLoadedSubHintType(HintType.Database);
            result.AddLoadedSubHintType(hintType);

            List<BitSet> types = new List<BitSet>();
            types.Add(new BitSet(new int[] { 9 }));
            types.Add(new BitSet(new int[] { (int)hintType }));
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Single level {2}, so the object builder adds a condition only when name is null. Then
        /// come a DbccHintProcessor on {2}, a user-variable condition and a TableVariable
        /// condition.
        /// </summary>
        internal static void ProcessDbccCheckConstraints(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types = new List<BitSet>();
            types.Add(new BitSet(new int[] { 2 }));
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
            result.AddHintProcessor(new DbccHintProcessor(result, new BitSet(new int[] { 2 })));
            result.Filter.Add(new FilterConditionUserVariables());
            result.Filter.Add(new FilterCondition(name, new[] { HintType.TableVariable }));
        }

        /// <summary>
        /// The object part comes from ProcessSimpleObject, which only contributes when name is
        /// null. The DBCC processor and the user-variable condition are added in every case.
        /// </summary>
        internal static void ProcessDbccDatabase(HintCollection result, ObjectName name, string serverName, string currentDatabase, string defaultSchema)
        {
            ProcessSimpleObject(result, serverName, currentDatabase, defaultSchema, name, HintType.Database);
            result.AddHintProcessor(new DbccHintProcessor(result, new BitSet(new int[] { 9 })));
            ProcessUserVariable(result.Filter);
        }

        /// <summary>
        /// A single level {2,3} with a matching DbccHintProcessor and a user-variable condition.
        /// Like the other one-level lists, the object condition appears only when nothing is typed.
        /// </summary>
        internal static void ProcessDbccTableView(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new[] {2, 3})
                                     };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
            result.AddHintProcessor(new DbccHintProcessor(result, new BitSet(new[] {2, 3})));
            result.Filter.Add(new FilterConditionUserVariables());
        }

        /// <summary>
        /// Four levels from {10} down to {2,3}, with no sub-hint types loaded and no processor.
        /// </summary>
        internal static void ProcessDbSchemaView(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types = new List<BitSet>();
            types.Add(new BitSet(new[] { 10 }));
            types.Add(new BitSet(new[] { 9 }));
            types.Add(new BitSet(new[] { 1 }));
            types.Add(new BitSet(new[] { 2, 3 }));
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Four levels, but the last two are separate entries {6} and {55}. With one typed part,
        /// the innermost reading filters on {55}, not on {6}. A combined Variable and
        /// CursorVariable condition and static methods follow.
        /// </summary>
        internal static void ProcessDeclareValue(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types = new List<BitSet>();
            types.Add(new BitSet(new[] { 9 }));
            types.Add(new BitSet(new[] { 1 }));
            types.Add(new BitSet(new[] { 6 }));
            types.Add(new BitSet(new[] { 55 }));
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
            result.Filter.Add(new FilterCondition(name, new[] { HintType.Variable, HintType.CursorVariable }));
            ProcessStaticMethods(result, name);
        }

        /// <summary>
        /// Loads the types for a delete target and lists {2,3} down from server level {10}. One
        /// extra condition on the typed name covers table-valued functions, table variables and
        /// local aliases together.
        /// </summary>
        internal static void ProcessDeleteTable(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            foreach (var hintType in new[]{
            											HintType.Schema,
            											HintType.Table,
            											HintType.View,
            											HintType.Synonym,
            											HintType.Database,
            											HintType.LocalAlias}) result.AddLoadedSubHintType(hintType);
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new[] {10}),
                                         new BitSet(new[] {9}),
                                         new BitSet(new[] {1}),
                                         new BitSet(new[] {2, 3})
                                     };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
            result.Filter.Add(new FilterCondition(name, new[] { HintType.TableValuedFunction, HintType.TableVariable, HintType.LocalAlias }));
        }

        /// <summary>
        /// Loads nine object hint types and lists their bits under schema {1}. Not-system filtering
        /// is not applied.
        /// </summary>
        internal static void ProcessDenyOnObject(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            result.AddLoadedSubHintType(new[]
                                            {
                                                HintType.Table,
                                                HintType.View,
                                                HintType.TableValuedFunction,
                                                HintType.Procedure,
                                                HintType.ScalarFunction,
                                                HintType.Aggregate,
                                                HintType.SystemAggregate,
                                                HintType.Queue,
                                                HintType.Synonym
                                            });
            List<BitSet> types = new List<BitSet>();
            types.Add(new BitSet(new [] { 1 }));
            types.Add(new BitSet(new [] { 2, 3, 7, 8, 6, 12, 11, 23, 5 }));
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Single level {28}, so the filter gains a condition only when name is null. Assembly is
        /// loaded in either case.
        /// </summary>
        internal static void ProcessDropAssembly(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new[] {28})
                                     };
            result.AddLoadedSubHintType(HintType.Assembly);
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Three levels ending in {23}, with Queue as a not-system type, plus a Database condition
        /// on the typed name.
        /// </summary>
        internal static void ProcessDropQueue(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types = new List<BitSet>();
            types.Add(new BitSet(new[] { 9 }));
            types.Add(new BitSet(new[] { 1 }));
            types.Add(new BitSet(new[] { 23 }));
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema, new[] { HintType.Queue }));
            result.Filter.Add(new FilterCondition(name, new[] { HintType.Database }));
        }

        /// <summary>
        /// Wraps the single type in an array and defers to the array overload.
        /// </summary>
        internal static void ProcessDropSchemedObject(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name, HintType hintType)
        {
            ProcessDropSchemedObject(result, serverName, currentDatabase, defaultSchema, name, new[] { hintType });
        }

        /// <summary>
        /// Builds the inner level from the given types, loads them, and passes the same array as
        /// the not-system types. A non-empty array therefore always produces
        /// FilterConditionNotSystemObjects.
        /// </summary>
        internal static void ProcessDropSchemedObject(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name, HintType[] hintTypes)
        {
            List<BitSet> types = new List<BitSet>();
            types.Add(new BitSet(new int[] { 1 }));
            // Each hint type's integer value becomes one bit of the inner level.
            types.Add(HintTypesToBitSet(hintTypes));
            result.AddLoadedSubHintType(hintTypes);
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema, hintTypes));
        }

        /// <summary>
        /// Same shape as ProcessDropQueue with {55} and Sequence. Sequence is loaded before the
        /// conditions are built.
        /// </summary>
        internal static void ProcessDropSequenceObject(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types = new List<BitSet>();
            types.Add(new BitSet(new[] { 9 }));
            types.Add(new BitSet(new[] { 1 }));
            types.Add(new BitSet(new[] { 55 }));
            result.AddLoadedSubHintType(HintType.Sequence);
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema, new[] { HintType.Sequence }));
            result.Filter.Add(new FilterCondition(name, new[] { HintType.Database }));
        }

        /// <summary>
        /// Adds two independent filters: a four-level module list under server {10}, and a
        /// one-level {28} list. The second adds a condition only when nothing is typed.
        /// </summary>
        internal static void ProcessDropSignatureModule(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types = new List<BitSet>();
            types.Add(new BitSet(new[] { 10 }));
            types.Add(new BitSet(new[] { 9 }));
            types.Add(new BitSet(new[] { 1 }));
            types.Add(new BitSet(new[] { 8, 6, 7, 8, 4 }));
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
            types = new List<BitSet>();
            types.Add(new BitSet(new[] { 28 }));
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Loads database, schema and table, then lists {2} with Table as a not-system type. A
        /// Database condition on the typed name follows.
        /// </summary>
        internal static void ProcessDropTable(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            result.AddLoadedSubHintType(new [] { HintType.Database, HintType.Schema, HintType.Table });
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new[] {9}),
                                         new BitSet(new[] {1}),
                                         new BitSet(new[] {2})
                                     };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema, new[] { HintType.Table }));
            result.Filter.Add(new FilterCondition(name, new[] { HintType.Database }));
        }

        /// <summary>
        /// Schema {1}, then trigger {4}, with an EnableDropTriggerProcessor built on the same
        /// collection.
        /// </summary>
        internal static void ProcessEnableDropTrigger(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new int[] { 1 }),
                                         new BitSet(new int [] { 4 })
                                     };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
            result.AddHintProcessor(new EnableDropTriggerProcessor(result));
        }

        /// <summary>
        /// Three levels ending in {2,3}, written to the given Filter.
        /// </summary>
        internal static void ProcessEnableTriggerOnObject(Filter filter, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types = new List<BitSet>();
            types.Add(new BitSet(new[] { 9 }));
            types.Add(new BitSet(new[] { 1 }));
            types.Add(new BitSet(new[] { 2, 3 }));
            filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// One level {10}, so a condition is produced only for a null name.
        /// </summary>
        internal static void ProcessExecuteLinkedServerOption(Filter filter, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            var types = new List<BitSet>
                            {
                                new BitSet(new[] {10})
                            };
            filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase,
                                                        defaultSchema));
        }

        /// <summary>
        /// Sets up hints for an execute statement. It loads eight types, attaches an
        /// ExecuteHintProcessor that carries indent, and lists modules {8,6} down from server {10}.
        /// It offers user variables only when nothing is typed, and turns on parameter checkboxes.
        /// </summary>
        internal static void ProcessExecuteStatement(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name, string indent)
        {
            result.AddLoadedSubHintType(new[]
                                            {
                                                HintType.LinkedServer,
                                                HintType.Database,
                                                HintType.Schema,
                                                HintType.Variable,
                                                HintType.TableVariable,
                                                HintType.Procedure,
                                                HintType.ScalarFunction,
                                                HintType.Parameter
                                            });
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new[] {10}),
                                         new BitSet(new[] {9}),
                                         new BitSet(new[] {1}),
                                         new BitSet(new[] {8, 6})
                                     };
            // The processor is attached before any filter condition is added in this method.
            result.AddHintProcessor(new ExecuteHintProcessor(result, indent));
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
            // User variables are offered only when no qualifier has been typed.
            if (name == null)
                result.Filter.Add(new FilterConditionUserVariables());
            result.ShowCheckBoxForParameters = true;
        }

        /// <summary>
        /// Loads schema, table, view and table-valued function types, then lists {2,3,7} under
        /// database and schema.
        /// </summary>
        internal static void ProcessExecuteWithResultSetsAsObject(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            result.AddLoadedSubHintType(new[]
                                            {
                                                HintType.Schema,
                                                HintType.Table,
                                                HintType.View,
                                                HintType.TableValuedFunction
                                            });
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new[] {9}),
                                         new BitSet(new[] {1}),
                                         new BitSet(new[] {2, 3, 7})
                                     };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Schema {1}, then {34}, with DataType loaded. The body is the same as
        /// ProcessExecuteWithResultSetsColumnType.
        /// </summary>
        internal static void ProcessExecuteWithResultSetsAsType(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            result.AddLoadedSubHintType(new[]{HintType.DataType});
            List<BitSet> types = new List<BitSet>();
            types.Add(new BitSet(new[] { 1 }));
            types.Add(new BitSet(new[] { 34 }));
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Identical to ProcessExecuteWithResultSetsAsType, kept as a separate entry point.
        /// </summary>
        internal static void ProcessExecuteWithResultSetsColumnType(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            result.AddLoadedSubHintType(new[]{HintType.DataType});
            List<BitSet> types = new List<BitSet>();
            types.Add(new BitSet(new[] { 1 }));
            types.Add(new BitSet(new[] { 34 }));
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Only adds the user-variable condition. The typed name is not used.
        /// </summary>
        internal static void ProcessFetchInto(HintCollection result)
        {
            result.Filter.Add(new FilterConditionUserVariables());
        }

        /// <summary>
        /// Builds FROM-clause hints in two modes. A qualified function call loads function-related
        /// types, filters on {6,5} and adds Variable. Otherwise it loads table-source and join
        /// types, filters on {2,3,7,5} and adds table-variable and alias conditions. Both modes
        /// attach a FromDataSourceHintProcessor and register FilterConditionWrongFromKeywords
        /// through AddFalseCondition.
        /// </summary>
        internal static void ProcessFromClause(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name, bool qualifiedFunctionCall)
        {
            foreach (var type in qualifiedFunctionCall ? new[]{HintType.Schema, HintType.Synonym, HintType.ScalarFunction, HintType.Database, HintType.Parameter} : new[]{HintType.Schema, HintType.Table,
                                                HintType.View, HintType.Synonym, HintType.TableValuedFunction, HintType.Database, HintType.Join, HintType.JoinCondition, HintType.Parameter,
                												HintType.LocalAlias}) result.AddLoadedSubHintType(type);
            {
                // These braces are a plain block, not the foreach body. The foreach covers only
                // AddLoadedSubHintType, and this block runs once after it.
                var types = new List<BitSet>
                                {
                                    new BitSet(new[] {10}),
                                    new BitSet(new[] {9}),
                                    new BitSet(new[] {1}),
                                    new BitSet(qualifiedFunctionCall ? new[] {6, 5} : new[] {2, 3, 7, 5})
                                };
                var filterCollection = result.Filter;
                filterCollection.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
                if(qualifiedFunctionCall)
                    filterCollection.Add(new FilterCondition(name, new[] {HintType.Variable}));
                else
                {
                    filterCollection.Add(new FilterCondition(name, new[] { HintType.TableVariable }));
                    filterCollection.Add(new FilterCondition(name, new[] { HintType.LocalAlias }));
                    filterCollection.Add(new FilterCondition(name, new[] { HintType.GlobalAlias }));
                }
                result.AddHintProcessor(new FromDataSourceHintProcessor(result));
                // Registered through AddFalseCondition rather than Add, so it goes into a separate
                // list from the conditions above.
                filterCollection.AddFalseCondition(new FilterConditionWrongFromKeywords());
            }
        }

        /// <summary>
        /// Loads table-source types plus Column and lists {2,3} down from server {10}.
        /// TableVariable and LocalAlias conditions and a FromDataSourceHintProcessor follow.
        /// </summary>
        internal static void ProcessFromDataSource(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            foreach (var type in new[]{HintType.Schema, HintType.Table, HintType.View, HintType.Synonym, HintType.Database, HintType.Column, HintType.LocalAlias})
                result.AddLoadedSubHintType(type);
            List<BitSet> types = new List<BitSet>();
            types.Add(new BitSet(new[] { 10 }));
            types.Add(new BitSet(new[] { 9 }));
            types.Add(new BitSet(new[] { 1 }));
            types.Add(new BitSet(new[] { 2, 3 }));
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
            result.Filter.Add(new FilterCondition(name, new[] { HintType.TableVariable }));
            result.Filter.Add(new FilterCondition(name, new[] { HintType.LocalAlias }));
            result.AddHintProcessor(new FromDataSourceHintProcessor(result));
        }

        /// <summary>
        /// Grant targets through the sub-object builder with five levels, ending in a column level
        /// {17} under an object level of nine bits. Example: typed parts ["s","o"] give three
        /// readings: s.o as schema and object filtering on {17}, s.o as database and schema
        /// filtering on the object bits, and s.o as server and database filtering on {1}.
        /// </summary>
        internal static void ProcessGrantOnObject(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            result.AddLoadedSubHintType(new[]
                                            {
                                                HintType.LinkedServer,
                                                HintType.Database,
                                                HintType.Schema,
                                                HintType.Table,
                                                HintType.View,
                                                HintType.Procedure,
                                                HintType.ScalarFunction,
                                                HintType.Aggregate,
                                                HintType.TableValuedFunction,
                                                HintType.Synonym,
                                                HintType.DataType,
                                                HintType.Queue,
                                                HintType.Column
                                            });
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new[] {10}),
                                         new BitSet(new[] {9}),
                                         new BitSet(new[] {1}),
                                         new BitSet(new[] {2, 3, 8, 6, 12, 7, 5, 34, 23}),
                                         new BitSet(new[] {17})
                                     };
            result.Filter.AddRange(AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Like ProcessCondition, with a four-level first list starting at database {9}, and with
        /// TableVariable and SystemAggregate conditions added between the two sub-object passes.
        /// The cursor conditions again depend on includeCursor.
        /// </summary>
        internal static void ProcessHavingCondition(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name, bool includeCursor = false)
        {
            var types = new List<BitSet>
                            {
                                new BitSet(new[] {9}),
                                new BitSet(new[] {1}),
                                new BitSet(new[] {6, 33}),
                                new BitSet(new[] {17})
                            };
            result.Filter.AddRange(AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));
            result.Filter.Add(new FilterCondition(name, new[] { HintType.TableVariable }));
            result.Filter.Add(new FilterCondition(name, new[] { HintType.SystemAggregate }));
            types = new List<BitSet>
                        {
                            new BitSet(new[] {33}),
                            new BitSet(new[] {17, 14}),
                            new BitSet(new[] {58})
                        };
            result.Filter.AddRange(AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));
            if (includeCursor)
            {
                result.Filter.Add(new FilterCondition(name, new[] { HintType.Cursor }));
                result.Filter.Add(new FilterCondition(name, new[] { HintType.CursorVariable }));
            }
            ProcessStaticMethods(result, name);
        }

        /// <summary>
        /// Loads database, schema and scalar function, then lists {6} under database and schema. A
        /// Variable condition and static methods follow.
        /// </summary>
        internal static void ProcessIfCondition(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            result.AddLoadedSubHintType(new[]
                                            {
                                                HintType.Database,
                                                HintType.Schema,
                                                HintType.ScalarFunction
                                            });
            result.Filter.AddRange(AddFilterConditionForObject(name, new List<BitSet>
                                                                         {
                                                                             new BitSet(new[] {9}),
                                                                             new BitSet(new[] {1}),
                                                                             new BitSet(new[] {6})
                                                                         }, serverName, currentDatabase, defaultSchema));
            result.Filter.Add(new FilterCondition(name, new[] { HintType.Variable }));
            ProcessStaticMethods(result, name);
        }

        /// <summary>
        /// Loads five types and lists {2,3,5} under database and schema, then adds a TableVariable
        /// condition.
        /// </summary>
        internal static void ProcessInsertBulkTable(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            foreach (var hintType in new[] { HintType.Schema, HintType.Table, HintType.View, HintType.Synonym, HintType.Database })
            	result.AddLoadedSubHintType(hintType);
            var types = new List<BitSet>
                            {
                                new BitSet(new[] {9}),
                                new BitSet(new[] {1}),
                                new BitSet(new[] {2, 3, 5})
                            };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
            result.Filter.Add(new FilterCondition(name, new[] { HintType.TableVariable }));
        }

        /// <summary>
        /// Insert target hints. Four levels reach down to {2,3,5}; table-valued functions, table
        /// variables and local aliases each get their own condition; an InsertTableHintProcessor
        /// carries indent.
        /// </summary>
        internal static void ProcessInsertTable(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name, string indent)
        {
            foreach (var hintType in new[] { HintType.Schema, HintType.Table, HintType.View, HintType.Synonym, HintType.Database, HintType.Column, HintType.LocalAlias }) 
            	result.AddLoadedSubHintType(hintType);
            var types = new List<BitSet>
                            {
                                new BitSet(new[] {10}),
                                new BitSet(new[] {9}),
                                new BitSet(new[] {1}),
                                new BitSet(new[] {2, 3, 5})
                            };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
            result.Filter.Add(new FilterCondition(name, new[] { HintType.TableValuedFunction }));
            result.Filter.Add(new FilterCondition(name, new[] { HintType.TableVariable }));
            result.Filter.Add(new FilterCondition(name, new[] { HintType.LocalAlias }));
            result.AddHintProcessor(new InsertTableHintProcessor(result, indent));
        }

        /// <summary>
        /// Four levels down to functions {6}, then Variable and static methods. No sub-hint types
        /// are loaded.
        /// </summary>
        internal static void ProcessInsertValues(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            var types = new List<BitSet>{
                                            new BitSet(new[] {10}),
                                            new BitSet(new[] {9}),
                                            new BitSet(new[] {1}),
                                            new BitSet(new[] {6})
                                        };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
            result.Filter.Add(new FilterCondition(name, new[] { HintType.Variable }));
            ProcessStaticMethods(result, name);
        }

        /// <summary>
        /// The same list as InitializeDefaultSubHintTypes except that Column is left out.
        /// </summary>
        internal static void ProcessJoinDataSourceSubHintTypes(HintCollection result)
        {
            foreach (HintType type in new[]{HintType.Schema, HintType.Table, HintType.View,
                    						HintType.Trigger, HintType.Synonym, HintType.ScalarFunction,
                    						HintType.TableValuedFunction, HintType.Procedure, HintType.Database, HintType.LinkedServer, HintType.SystemAggregate,
                    						HintType.Aggregate, HintType.Keyword, HintType.Variable, HintType.CursorVariable,HintType.TableVariable,
                    						HintType.Join, HintType.JoinCondition, HintType.Parameter, HintType.LocalAlias})
            	result.AddLoadedSubHintType(type);
        }

        /// <summary>
        /// Loads six types and adds two sub-object passes: columns {17} of objects under schema and
        /// database, and a three-level {2,3,7},{17,14},{58} list for members one step deeper. A
        /// LocalAlias condition and static methods follow.
        /// </summary>
        internal static void ProcessMergeSearchCondition(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            result.AddLoadedSubHintType(new[]
                                            {
                                                HintType.Schema,
                                                HintType.Table,
                                                HintType.View,
                                                HintType.ScalarFunction,
                                                HintType.TableValuedFunction,
                                                HintType.Column
                                            });
            Filter filters = result.Filter;
            filters.AddRange(AddFilterConditionForSubObject(name, new List<BitSet>
                                                                      {
                                                                          new BitSet(new[] {9}),
                                                                          new BitSet(new[] {1}),
                                                                          new BitSet(new[] {2, 3, 6, 7}),
                                                                          new BitSet(new[] {17})
                                                                      }, serverName, currentDatabase, defaultSchema));
            filters.AddRange(AddFilterConditionForSubObject(name, new List<BitSet>
                                                                      {
                                                                          new BitSet(new[] {2, 3, 7}),
                                                                          new BitSet(new[] {17, 14}),
                                                                          new BitSet(new[] {58})
                                                                      }, serverName, currentDatabase, defaultSchema));
            filters.Add(new FilterCondition(name, new[] { HintType.LocalAlias }));
            ProcessStaticMethods(result, name);
        }

        /// <summary>
        /// Adds object readings from server level down to {2,3,7}, a TableVariable condition, and
        /// schema-builder readings over {9},{1}. The Filter can therefore hold both object and
        /// schema candidates for the same typed name.
        /// </summary>
        internal static void ProcessMergeTargetObject(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            result.AddLoadedSubHintType(new[]
                                            {
                                                HintType.LinkedServer,
                                                HintType.Database,
                                                HintType.Schema,
                                                HintType.Table,
                                                HintType.View,
                                                HintType.TableValuedFunction
                                            });
            Filter filters = result.Filter;
            filters.AddRange(AddFilterConditionForObject(name, new List<BitSet>
                                                                   {
                                                                       new BitSet(new[] {10}),
                                                                       new BitSet(new[] {9}),
                                                                       new BitSet(new[] {1}),
                                                                       new BitSet(new[] {2, 3, 7})
                                                                   }, serverName, currentDatabase, defaultSchema));
            filters.Add(new FilterCondition(name, new[] { HintType.TableVariable }));
            filters.AddRange(AddFilterConditionForSchema(name, new List<BitSet>
                                                                   {
                                                                       new BitSet(new[] {9}),
                                                                       new BitSet(new[] {1})
                                                                   }, serverName, currentDatabase));
        }

        /// <summary>
        /// Loads XmlSchemaCollection and lists {36} under schema {1}.
        /// </summary>
        internal static void ProcessMessageTypeSchemaCollectionName(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            result.AddLoadedSubHintType(new[] { HintType.XmlSchemaCollection });
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new[] {1}),
                                         new BitSet(new[] {36})
                                     };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Two filters. The first is a sub-object pass for columns {17} under database, schema and
        /// {2}, after which Column is loaded. The second is an object pass for {55} under database
        /// and schema.
        /// </summary>
        internal static void ProcessNextValueFor(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types = new List<BitSet>();
            types.Add(new BitSet(new[] { 9 }));
            types.Add(new BitSet(new[] { 1 }));
            types.Add(new BitSet(new[] { 2 }));
            types.Add(new BitSet(new[] { 17 }));
            result.Filter.AddRange(AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));
            result.AddLoadedSubHintType(HintType.Column);
            types = new List<BitSet>();
            types.Add(new BitSet(new[] { 9 }));
            types.Add(new BitSet(new[] { 1 }));
            types.Add(new BitSet(new[] { 55 }));
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Like ProcessDatabaseObject, but the outer level is schema {1} instead of {9}. The inner
        /// bit is again the enum's integer value.
        /// </summary>
        internal static void ProcessObjectOnSchema(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name, HintType type)
        {
            List<BitSet> types = new List<BitSet>();
            types.Add(new BitSet(new[] { 1 }));
            types.Add(new BitSet(new[] { (int) type }));
            result.AddLoadedSubHintType(type);
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// ORDER BY expression hints. The default sub-hint set is loaded and columns are listed as
        /// {17} under objects and functions. The deeper {2,3,33},{17},{58} pass is added only when
        /// showMethods is true. Column checkboxes are turned on, and a ColumnCheckingHintProcessor
        /// is given the start location and text of the current name before it is attached.
        /// </summary>
        internal static void ProcessOrderByExpression(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name, SyntaxHighlighting.Location currentObjectNameBeginLocation, string currentObjectNameText, bool showMethods = false)
        {
            InitializeDefaultSubHintTypes(result);
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new[] {9}),
                                         new BitSet(new[] {1}),
                                         new BitSet(new[] {2, 3, 6, 33}),
                                         new BitSet(new[] {17})
                                     };
            result.Filter.AddRange(AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));
            if (showMethods)
            {
				types = new List<BitSet>
				                                {
				                                    new BitSet(new[] {2, 3, 33}),
				                                    new BitSet(new[] {17}),
				                                    new BitSet(new[] {58})
				                                };
                result.Filter.AddRange(AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));
            }
            result.ShowCheckBoxForColumn = true;
            // The two properties are set before AddHintProcessor, so the processor already has
            // them when it is registered.
            ColumnCheckingHintProcessor processor = new ColumnCheckingHintProcessor(result);
            processor.CurrentObjectNameBeginLocation = currentObjectNameBeginLocation;
            processor.CurrentObjectNameText = currentObjectNameText;
            result.AddHintProcessor(processor);
        }

        /// <summary>
        /// The function bit shares the object level, so the sub-object alignment targets the
        /// column level as the innermost level.
        /// </summary>
        internal static void ProcessOutputDmlSelectList(HintCollection result, ObjectName name, string serverName, string currentDatabase, string defaultSchema, SyntaxHighlighting.Location currentObjectNameBeginLocation, string currentObjectNameText)
        {
            // Loads the default set, then lists columns {17} down from server {10} with functions
            // {33,6} at the object level. A TableVariable condition, a deeper {33},{17,14},{58}
            // pass, column checkboxes and a ColumnCheckingHintProcessor follow.
            InitializeDefaultSubHintTypes(result);
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new[] {10}),
                                         new BitSet(new[] {9}),
                                         new BitSet(new[] {1}),
                                         new BitSet(new[] {33, 6}),
                                         new BitSet(new[] {17})
                                     };
            result.Filter.AddRange(AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));
            result.Filter.Add(new FilterCondition(name, new[] { HintType.TableVariable }));
            types = new List<BitSet>
                        {
                            new BitSet(new[] {33}),
                            new BitSet(new[] {17, 14}),
                            new BitSet(new[] {58})
                        };
            result.Filter.AddRange(AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));
            result.ShowCheckBoxForColumn = true;
            ColumnCheckingHintProcessor processor = new ColumnCheckingHintProcessor(result);
            processor.CurrentObjectNameBeginLocation = currentObjectNameBeginLocation;
            processor.CurrentObjectNameText = currentObjectNameText;
            result.AddHintProcessor(processor);
        }

        /// <summary>
        /// Loads the default set, then lists {2} down from server {10} and adds a TableVariable
        /// condition. No processor is attached.
        /// </summary>
        internal static void ProcessOutputInto(HintCollection result, ObjectName name, string serverName, string currentDatabase, string defaultSchema)
        {
            InitializeDefaultSubHintTypes(result);
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new[] {10}),
                                         new BitSet(new[] {9}),
                                         new BitSet(new[] {1}),
                                         new BitSet(new[] {2})
                                     };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
            result.Filter.Add(new FilterCondition(name, new[] { HintType.TableVariable }));
        }

        /// <summary>
        /// Same structure as ProcessOrderByExpression, but only five sub-hint types are loaded and
        /// the deeper pass is always added.
        /// </summary>
        internal static void ProcessOverOrderByExpression(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name, SyntaxHighlighting.Location currentObjectNameBeginLocation, string currentObjectNameText)
        {
            result.AddLoadedSubHintType(new[]{HintType.Schema, HintType.Table, HintType.View,
                    						  HintType.ScalarFunction, HintType.Column});
            var types = new List<BitSet>
                            {
                                new BitSet(new[] {9}),
                                new BitSet(new[] {1}),
                                new BitSet(new[] {33, 2, 3, 6}),
                                new BitSet(new[] {17})
                            };
            Filter filters = result.Filter;
            filters.AddRange(AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));
            types = new List<BitSet>
                        {
                            new BitSet(new[] {33, 2, 3}),
                            new BitSet(new[] {17, 14}),
                            new BitSet(new[] {58})
                        };
            filters.AddRange(AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));
            result.ShowCheckBoxForColumn = true;
            ColumnCheckingHintProcessor processor = new ColumnCheckingHintProcessor(result);
            processor.CurrentObjectNameBeginLocation = currentObjectNameBeginLocation;
            processor.CurrentObjectNameText = currentObjectNameText;
            result.AddHintProcessor(processor);
        }

        /// <summary>
        /// Only ScalarFunction and Column are loaded. The first pass has just two levels, {33,6}
        /// then {17}, so one typed part is read only as the Name of an object.
        /// </summary>
        internal static void ProcessOverPartitionByExpression(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name, SyntaxHighlighting.Location currentObjectNameBeginLocation, string currentObjectNameText)
        {
            result.AddLoadedSubHintType(new[]
                                            {
                                                HintType.ScalarFunction,
                                                HintType.Column
                                            });
            // Example: with typed parts ["x"], the single pass sets Name x and filters on {17}.
            List<BitSet> typesCondition = new List<BitSet>
                                              {
                                                  new BitSet(new[]
                                                                 {
                                                                     33,
                                                                     6
                                                                 }),
                                                  new BitSet(new[] {17})
                                              };
            Filter filters = result.Filter;
            filters.AddRange(AddFilterConditionForSubObject(name, typesCondition, serverName, currentDatabase, defaultSchema));
            typesCondition = new List<BitSet>
                                 {
                                     new BitSet(new[] {33}),
                                     new BitSet(new[] {17, 14}),
                                     new BitSet(new[] {58})
                                 };
            filters.AddRange(AddFilterConditionForSubObject(name, typesCondition, serverName, currentDatabase, defaultSchema));
            result.ShowCheckBoxForColumn = true;
            ColumnCheckingHintProcessor processor = new ColumnCheckingHintProcessor(result);
            processor.CurrentObjectNameBeginLocation = currentObjectNameBeginLocation;
            processor.CurrentObjectNameText = currentObjectNameText;
            result.AddHintProcessor(processor);
        }

        /// <summary>
        /// Columns {17} under database, schema and {2,3} through the sub-object builder, written
        /// straight to the given Filter.
        /// </summary>
        internal static void ProcessPivotColumn(Filter filter, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types = new List<BitSet>();
            types.Add(new BitSet(new[] { 9 }));
            types.Add(new BitSet(new[] { 1 }));
            types.Add(new BitSet(new[] { 2, 3 }));
            types.Add(new BitSet(new[] { 17 }));
            filter.AddRange(AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// A six-level sub-object list from server {10} down to {17}. One typed part yields five
        /// readings, from Name down to server.
        /// </summary>
        internal static void ProcessPivotFunction(Filter filter, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            var types = new List<BitSet>
                            {
                                new BitSet(new[] {10}),
                                new BitSet(new[] {9}),
                                new BitSet(new[] {1}),
                                new BitSet(new[] {12, 11}),
                                new BitSet(new[] {33}),
                                new BitSet(new[] {17})
                            };
            filter.AddRange(AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Loads five types and lists {6} down from server {10}. A Variable condition and static
        /// methods follow.
        /// </summary>
        internal static void ProcessPrintExpression(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            result.AddLoadedSubHintType(new[]
                                            {
                                                HintType.LinkedServer,
                                                HintType.Database,
                                                HintType.Schema,
                                                HintType.ScalarFunction,
                                                HintType.Variable
                                            });
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new[] {10}),
                                         new BitSet(new[] {9}),
                                         new BitSet(new[] {1}),
                                         new BitSet(new[] {6})
                                     };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
            result.Filter.Add(new FilterCondition(name, new[] { HintType.Variable }));
            ProcessStaticMethods(result, name);
        }

        /// <summary>
        /// Same body as ProcessPrintExpression, with the Filter held in a local.
        /// </summary>
        internal static void ProcessReturnExpression(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            result.AddLoadedSubHintType(new[]
                                            {
                                                HintType.LinkedServer,
                                                HintType.Database,
                                                HintType.Schema,
                                                HintType.ScalarFunction,
                                                HintType.Variable
                                            });
            var filters = result.Filter;
            List<BitSet> typesCondition = new List<BitSet>
                                              {
                                                  new BitSet(new[] {10}),
                                                  new BitSet(new[] {9}),
                                                  new BitSet(new[] {1}),
                                                  new BitSet(new[] {6})
                                              };
            filters.AddRange(AddFilterConditionForObject(name, typesCondition, serverName, currentDatabase, defaultSchema));
            filters.Add(new FilterCondition(name, new[] { HintType.Variable }));
            ProcessStaticMethods(result, name);
        }

        /// <summary>
        /// Loads two overlapping lists of types, then adds one condition that covers server,
        /// database, schema, nine object types and Column on the unsplit typed name. The builders
        /// are not used, so the server, database and schema arguments do not affect the result.
        /// </summary>
        internal static void ProcessRevokeGrantOnObject(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            result.AddLoadedSubHintType(new[]
                                            {
                                                HintType.Schema,
                                                HintType.Table
                                            });
            result.AddLoadedSubHintType(new[]
                                            {
                                                HintType.Schema,
                                                HintType.View,
                                                HintType.Procedure,
                                                HintType.ScalarFunction,
                                                HintType.Aggregate,
                                                HintType.TableValuedFunction,
                                                HintType.Synonym,
                                                HintType.DataType,
                                                HintType.Queue,
                                                HintType.Column
                                            });
            List<HintType> loadedHintTypes = new List<HintType> { HintType.LinkedServer, HintType.Database, HintType.Schema };
            loadedHintTypes.AddRange(new[] { HintType.Table, HintType.View, HintType.Procedure, HintType.ScalarFunction, HintType.Aggregate, HintType.TableValuedFunction, HintType.Synonym, HintType.DataType, HintType.Queue });
            loadedHintTypes.Add(HintType.Column);
            result.Filter.Add(new FilterCondition(name, loadedHintTypes));
        }

        /// <summary>
        /// When a name is typed, a cloned copy is shifted with MoveRight and gets its own
        /// condition, added before the one for the original name. With a null name, only the
        /// original condition is added.
        /// </summary>
        internal static void ProcessRevokePermissionColumn(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            ObjectName movedName = null;
            if (name != null)
            {
                // Cloning keeps MoveRight from changing the name the caller passed in, which is
                // still used for the second condition.
                movedName = name.Clone();
                movedName.MoveRight();
            }
            result.AddLoadedSubHintType(new[]
                                            {
                                                HintType.Schema,
                                                HintType.View,
                                                HintType.Table,
                                                HintType.Column
                                            });
            List<HintType> loadedHintTypes = new List<HintType> { HintType.Schema };
            loadedHintTypes.AddRange(new[] { HintType.Table, HintType.View });
            loadedHintTypes.Add(HintType.Column);
            if (movedName != null)
                result.Filter.Add(new FilterCondition(movedName, loadedHintTypes));
            result.Filter.Add(new FilterCondition(name, loadedHintTypes));
        }

        /// <summary>
        /// Schema {1}, then {34}, with DataType loaded.
        /// </summary>
        internal static void ProcessSchemaType(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new[] {1}),
                                         new BitSet(new[] {34})
                                     };
            result.AddLoadedSubHintType(HintType.DataType);
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Loads schema and table, then lists {2} under database and schema.
        /// </summary>
        internal static void ProcessSelectInto(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            result.AddLoadedSubHintType(new[]
                                            {
                                                HintType.Schema,
                                                HintType.Table
                                            });
            var types = new List<BitSet>
                            {
                                new BitSet(new[] {9}),
                                new BitSet(new[] {1}),
                                new BitSet(new[] {2})
                            };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Select-list hints, in three sub-object passes. The first gives columns of tables, views,
        /// functions and more, from server level down. The second reads one typed part as a Name
        /// over {15,54}. The third gives members one step deeper. Aggregate conditions and static
        /// methods follow.
        /// </summary>
        internal static void ProcessSelectList(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new[] {10}),
                                         new BitSet(new[] {9}),
                                         new BitSet(new[] {1}),
                                         new BitSet(new[] {2, 3, 6, 33, 5}),
                                         new BitSet(new[] {17})
                                     };
            result.Filter.AddRange(AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));
            // With typed parts ["a"], this two-level list has one pass: a is the Name and the
            // filter is on {17}.
            types = new List<BitSet>
                        {
                            new BitSet(new[] {15, 54}),
                            new BitSet(new[] {17})
                        };
            result.Filter.AddRange(AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));
            types = new List<BitSet>
                        {
                            new BitSet(new[] {15, 54, 2, 3, 33, 5}),
                            new BitSet(new[] {17, 14}),
                            new BitSet(new[] {58})
                        };
            result.Filter.AddRange(AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));
            result.Filter.Add(new FilterCondition(name, new[] { HintType.Aggregate, HintType.SystemAggregate }));
            ProcessStaticMethods(result, name);
        }

        /// <summary>
        /// Loads the default set, then lists {2} under database and schema.
        /// </summary>
        internal static void ProcessSetIdentityInsert(HintCollection result, ObjectName name, string serverName, string currentDatabase, string defaultSchema)
        {
            InitializeDefaultSubHintTypes(result);
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new[] {9}),
                                         new BitSet(new[] {1}),
                                         new BitSet(new[] {2})
                                     };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Loads five types and uses ProcessSimpleObject twice. Those two calls contribute
        /// conditions only when name is null. A Cursor condition, functions {6} under database and
        /// schema, and static methods follow.
        /// </summary>
        internal static void ProcessSetVariableValue(HintCollection result, ObjectName name, string serverName, string currentDatabase, string defaultSchema)
        {
            result.AddLoadedSubHintType(HintType.ScalarFunction);
            result.AddLoadedSubHintType(HintType.Schema);
            result.AddLoadedSubHintType(HintType.Database);
            result.AddLoadedSubHintType(HintType.Variable);
            result.AddLoadedSubHintType(HintType.CursorVariable);
            ProcessSimpleObject(result, serverName, currentDatabase, defaultSchema, name, HintType.Variable);
            ProcessSimpleObject(result, serverName, currentDatabase, defaultSchema, name, HintType.CursorVariable);
            result.Filter.Add(new FilterCondition(name, new[] { HintType.Cursor }));
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new[] {9}),
                                         new BitSet(new[] {1}),
                                         new BitSet(new[] {6})
                                     };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
            ProcessStaticMethods(result, name);
        }

        /// <summary>
        /// A one-level list. The object builder therefore adds one unqualified condition when name
        /// is null and nothing for any typed name.
        /// </summary>
        internal static void ProcessSimpleObject(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name, HintType hintType)
        {
            result.AddLoadedSubHintType(hintType);
            List<BitSet> types = new List<BitSet>{
                                                     new BitSet(new[] {(int) hintType})
                                                 };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Each hint type becomes its own level, in enumeration order, so the sequence order
        /// decides which type counts as outer. Each type is also loaded as it is read.
        /// </summary>
        internal static void ProcessSimpleObject(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name, IEnumerable<HintType> hintTypes)
        {
            List<BitSet> types = new List<BitSet>();
            foreach (HintType hintType in hintTypes)
            {
                types.Add(new BitSet(new[] { (int)hintType }));
                result.AddLoadedSubHintType(hintType);
            }
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Static methods are offered only when nothing is typed. Two method sets are added as data
        /// sources, each built with false.
        /// </summary>
        internal static void ProcessStaticMethods(HintCollection result, ObjectName name)
        {
            if (name == null)
            {
                result.Filter.Add(new FilterCondition(null, new[] { HintType.Method }));
                result.AddDataSource(DataTypesStaticMethodsHelper.GetMethods2008(false));
                result.AddDataSource(DataTypesStaticMethodsHelper.GetMethods2012(false));
            }
        }

        /// <summary>
        /// The opposite guard from ProcessStaticMethods: it acts only for a typed name, and
        /// requests both method sets with true.
        /// </summary>
        internal static void ProcessStaticMethodsWithType(HintCollection result, ObjectName name)
        {
            if (name != null)
            {
                result.Filter.Add(new FilterCondition(name, new[] { HintType.Method }));
                result.AddDataSource(DataTypesStaticMethodsHelper.GetMethods2008(true));
                result.AddDataSource(DataTypesStaticMethodsHelper.GetMethods2012(true));
            }
        }

        /// <summary>
        /// Same body as ProcessPrintExpression for a TOP expression.
        /// </summary>
        internal static void ProcessTopExpression(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            result.AddLoadedSubHintType(new[]
                                            {
                                                HintType.LinkedServer,
                                                HintType.Database,
                                                HintType.Schema,
                                                HintType.ScalarFunction,
                                                HintType.Variable
                                            });
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new[] {10}),
                                         new BitSet(new[] {9}),
                                         new BitSet(new[] {1}),
                                         new BitSet(new[] {6})
                                     };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
            result.Filter.Add(new FilterCondition(name, new[] { HintType.Variable }));
            ProcessStaticMethods(result, name);
        }

        /// <summary>
        /// Database, schema, then {2}, written to the given Filter.
        /// </summary>
        internal static void ProcessTruncateTable(Filter filter, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new[] {9}),
                                         new BitSet(new[] {1}),
                                         new BitSet(new[] {2})
                                     };
            filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Columns {17} under database, schema and {2,3,33}, through the sub-object builder.
        /// </summary>
        internal static void ProcessUnPivotColumn(Filter filter, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types = new List<BitSet>();
            types.Add(new BitSet(new[] { 9 }));
            types.Add(new BitSet(new[] { 1 }));
            types.Add(new BitSet(new[] { 2, 3, 33 }));
            types.Add(new BitSet(new[] { 17 }));
            filter.AddRange(AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));
        }
        
        /// <summary>
        /// Three passes. The first gives columns under {2,15,3} from database level; the second
        /// gives members one step deeper; the third is an object pass for functions {6}. Keyword
        /// and LocalAlias conditions and static methods follow. Nothing is loaded, so this method
        /// depends on the caller for sub-hint types.
        /// </summary>
        internal static void ProcessUpdateSet(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new[] {9}),
                                         new BitSet(new[] {1}),
                                         new BitSet(new[] {2, 15, 3}),
                                         new BitSet(new[] {17})
                                     };
            result.Filter.AddRange(AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));
            types = new List<BitSet>
                        {
                            new BitSet(new[] {2, 15, 3}),
                            new BitSet(new[] {17, 14}),
                            new BitSet(new[] {58})
                        };
            result.Filter.AddRange(AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));
            types = new List<BitSet>
                        {
                            new BitSet(new[] {9}),
                            new BitSet(new[] {1}),
                            new BitSet(new[] {6})
                        };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
            result.Filter.Add(new FilterCondition(name, new[] { HintType.Keyword }));
            result.Filter.Add(new FilterCondition(name, new[] { HintType.LocalAlias }));
            ProcessStaticMethods(result, name);
        }

        /// <summary>
        /// Loads seven types and lists {2,3} down from server {10}. A combined alias,
        /// table-variable and table-valued-function condition is added, then an
        /// UpdateTableHintProcessor with indent, and column checkboxes are turned on.
        /// </summary>
        internal static void ProcessUpdateTable(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name, string indent)
        {
            foreach(var hintType in new[]{HintType.Schema, HintType.Table, HintType.View, HintType.Synonym,
                    						HintType.Database, HintType.Column, HintType.LocalAlias}) result.AddLoadedSubHintType(hintType);
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new[] {10}),
                                         new BitSet(new[] {9}),
                                         new BitSet(new[] {1}),
                                         new BitSet(new[] {2, 3})
                                     };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
            result.Filter.Add(new FilterCondition(name, new[] { HintType.LocalAlias, HintType.TableVariable, HintType.TableValuedFunction }));
            result.AddHintProcessor(new UpdateTableHintProcessor(result, indent));
            result.ShowCheckBoxForColumn = true;
        }

        /// <summary>
        /// Like ProcessCondition without the unqualified table conditions. Cursor and
        /// CursorVariable are always added here, between the two sub-object passes.
        /// </summary>
        internal static void ProcessUpdateWhereCondition(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new[] {9}),
                                         new BitSet(new[] {1}),
                                         new BitSet(new[] {6, 33}),
                                         new BitSet(new[] {17})
                                     };
            result.Filter.AddRange(AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));
            result.Filter.Add(new FilterCondition(name, new[] { HintType.Cursor }));
            result.Filter.Add(new FilterCondition(name, new[] { HintType.CursorVariable }));
            types = new List<BitSet>
                        {
                            new BitSet(new[] {33}),
                            new BitSet(new[] {17, 14}),
                            new BitSet(new[] {58})
                        };
            result.Filter.AddRange(AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));
            ProcessStaticMethods(result, name);
        }

        /// <summary>
        /// A user-variable condition with no name or type list.
        /// </summary>
        internal static void ProcessUserVariable(Filter filter)
        {
            filter.Add(new FilterConditionUserVariables());
        }

        /// <summary>
        /// Two separate conditions on the typed name, one for Variable and one for TableVariable.
        /// </summary>
        internal static void ProcessVariable(Filter filter, ObjectName name)
        {
            filter.Add(new FilterCondition(name, new[] { HintType.Variable }));
            filter.Add(new FilterCondition(name, new[] { HintType.TableVariable }));
        }

        /// <summary>
        /// Adds nothing unless includeCursor is true; otherwise it adds the same two cursor
        /// conditions as ProcessAnyCursor.
        /// </summary>
        internal static void ProcessWhereCurrentOf(HintCollection result, ObjectName name, bool includeCursor)
        {
            if (includeCursor)
                ProcessAnyCursor(result, name);
        }

        /// <summary>
        /// Same shape as ProcessPrintExpression for a loop condition.
        /// </summary>
        internal static void ProcessWhileCondition(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            result.AddLoadedSubHintType(new[]
                                            {
                                                HintType.LinkedServer,
                                                HintType.Database,
                                                HintType.Schema,
                                                HintType.ScalarFunction,
                                                HintType.Variable
                                            });
            Filter filters = result.Filter;
            filters.AddRange(AddFilterConditionForObject(name, new List<BitSet>
                                                                   {
                                                                       new BitSet(new[] {10}),
                                                                       new BitSet(new[] {9}),
                                                                       new BitSet(new[] {1}),
                                                                       new BitSet(new[] {6})
                                                                   }, serverName, currentDatabase, defaultSchema));
            filters.Add(new FilterCondition(name, new[] { HintType.Variable }));
            ProcessStaticMethods(result, name);
        }

        /// <summary>
        /// Each enum value's integer becomes one set bit, in array order. An empty array gives a
        /// BitSet built from an empty list.
        /// </summary>
        private static BitSet HintTypesToBitSet(HintType[] hintTypes)
        {
            int[] values = new int[hintTypes.Length];
            for (int i = 0; i < hintTypes.Length; ++i)
                values[i] = (int)hintTypes[i];
            return new BitSet(values);
        }

        /// <summary>
        /// Assigns roles to the typed parts for the sub-object builder. Counting back from the last
        /// part, shifted by typeIndex, the roles are Name, schema, database and server.
        /// nextTypeIndex receives the types entry for the outermost typed part's inner level, or -1
        /// if no part was placed. Example: four parts with typeIndex 0 fill all four roles and give
        /// types.Count - 1.
        /// </summary>
        private static void InitializeObjetName(List<BitSet> types, string server, string database, string defaultSchema, List<string> names, int typeIndex, ObjectName objectName, out int nextTypeIndex)
        {
            // The -1 sentinel is left in place when names is empty or typeIndex shifts every part
            // past the four roles.
            nextTypeIndex = -1;
            for (int z = names.Count - 1; z >= 0; --z)
            {
                // Only when typeIndex is 0 does the last typed part become the Name, and the
                // innermost types entry is chosen.
                if (z - typeIndex == names.Count - 1)
                {
                    // The Name is taken as typed, with no default applied, unlike the outer roles
                    // below.
                    objectName.Name = names[z];
                    objectName.Inputed = ObjectNameParts.Name;
                    nextTypeIndex = types.Count - 1;
                }
                else if (z - typeIndex == names.Count - 2)
                {
                    // An empty schema part falls back to defaultSchema. The filter level is set
                    // here only if no Name was placed.
                    objectName.SchemaName = string.IsNullOrEmpty(names[z]) ? defaultSchema : names[z];
                    if (objectName.Inputed == ObjectNameParts.None)
                        objectName.Inputed = ObjectNameParts.Schema;
                    if (nextTypeIndex == -1)
                        nextTypeIndex = types.Count - 2;
                }
                else if (z - typeIndex == names.Count - 3)
                {
                    // An empty database part falls back to database. The filter level is set only
                    // if no inner role was placed first.
                    objectName.DatabaseName = string.IsNullOrEmpty(names[z]) ? database : names[z];
                    if (objectName.Inputed == ObjectNameParts.None)
                        objectName.Inputed = ObjectNameParts.Database;
                    if (nextTypeIndex == -1)
                        nextTypeIndex = types.Count - 3;
                }
                else if (z - typeIndex == names.Count - 4)
                {
                    // An empty server part falls back to server, and this role can only set the
                    // filter level to types.Count - 4.
                    objectName.ServerName = string.IsNullOrEmpty(names[z]) ? server : names[z];
                    if (objectName.Inputed == ObjectNameParts.None)
                        objectName.Inputed = ObjectNameParts.Server;
                    if (nextTypeIndex == -1)
                        nextTypeIndex = types.Count - 4;
                }
            }
        }
    }
}
