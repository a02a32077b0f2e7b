/*
 * Builds the autocomplete filter for each parser context of a SQL script. Each Process method
 * receives the HintCollection (or its Filter), the current server, database and default schema,
 * and the partly typed ObjectName, and registers which hint kinds may be offered at that point.
 * Most methods describe the allowed dotted path as an ordered list of BitSets, outermost level
 * first and the completed kinds last. They pass that list to AddFilterConditionForObject,
 * AddFilterConditionForSubObject or AddFilterConditionForSchema, which turn the typed qualifier
 * parts into one condition for each way those parts can be read. The methods also mark sub hint
 * types as loaded, attach hint processors, register static-method data sources and add plain
 * conditions for variables, cursors and aliases. Fixed lists of login and user names are kept as
 * shared static arrays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Formatting.Autocomplete.Controls;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources.Customs;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources.Internals;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources.Systems;
using SelsaRen.Common.Formatting.Autocomplete.Types.Filter;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.Autocomplete.Types.HintProcessor;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.ModulesUI.Autocomplete.HelperClasses;
using System.Linq.Expressions;
using SelsaRen.Common.Shared;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.SubContextDefinitions;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers
{
    /// <summary>
    /// The only state is the three readonly arrays. Each Process method only adds conditions,
    /// loaded sub hint types, data sources or processors to the collection or filter it receives,
    /// or sets its check box flags. Applying several methods to one collection therefore leaves the
    /// union of what each one adds.
    /// </summary>
    public static class AutoCompleteHelper
    {
        #region Fields

        /// <summary>
        /// Fixed login names handed out through GetSystemLogins. The array is built once, when the
        /// class is initialised, and the same instance is used from then on.
        /// </summary>
        private static readonly string[] s_systemLogins = new string[]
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
        /// Contains only dbo, a name that is also in s_systemUsers. GetNotAlteredUsers returns this
        /// array.
        /// </summary>
        private static readonly string[] s_unchangingUsers = new string[]
                                                           {
                                                               "dbo"
                                                           };

        /// <summary>
        /// The two user names returned by GetSystemUsers.
        /// </summary>
        private static readonly string[] s_systemUsers = new string[]
                                                           {
                                                               "dbo",
                                                               "guest",
                                                           };

        #endregion

        #region Internal methods

        internal static string[] GetSystemLogins()
        {
            // Returns the field itself, not a copy. Every caller gets the same array instance, so
            // an element written by one caller is seen by all later callers.
            return s_systemLogins;
        }

        internal static string[] GetNotAlteredUsers()
        {
            // Returns the single shared array instance to every caller, as GetSystemLogins does.
            return s_unchangingUsers;
        }

        internal static string[] GetSystemUsers()
        {
            // Same shared-instance behaviour; the result always has two entries.
            return s_systemUsers;
        }

        /// <summary>
        /// Marks a broad set of 21 sub hint types as loaded on the collection.
        /// ProcessOutputDmlSelectList, ProcessSetIdentityInsert, ProcessOutputInto and
        /// ProcessOrderByExpression call it first and then add their own filter conditions on top.
        /// </summary>
        internal static void InitializeDefaultSubHintTypes(HintCollection result)
        {
            HintType[] hints = new[]
                                   {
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
            // One AddLoadedSubHintType call per entry, in array order. Adding a type to this array
            // marks it for every caller listed above.
            foreach (HintType hint in hints)
            {
                result.AddLoadedSubHintType(hint);
            }
        }

        /// <summary>
        /// Marks the same sub hint types as InitializeDefaultSubHintTypes except Column, so after
        /// this call alone column sub hints are not marked as loaded. The collection is changed
        /// only through AddLoadedSubHintType; no filter conditions are added.
        /// </summary>
        internal static void ProcessJoinDataSourceSubHintTypes(HintCollection result)
        {
            HintType[] hints = new[]
                                   {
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
                                       HintType.Parameter,
                                       HintType.LocalAlias
                                   };
            foreach (HintType hint in hints)
            {
                result.AddLoadedSubHintType(hint);
            }
        }
        #endregion

        #region Process general

        /// <summary>
        /// Offers tables, views and synonyms through a Database.Schema.Object path resolved against
        /// the current defaults, plus table variables matched against the name as given. Only the
        /// five listed sub hint types are marked loaded, not the default set.
        /// </summary>
        internal static void ProcessInsertBulkTable(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            HintType[] hints = new HintType[]
                                   {
                                       HintType.Schema,
                                       HintType.Table,
                                       HintType.View,
                                       HintType.Synonym,
                                       HintType.Database,
                                   };
            foreach (HintType hint in hints)
            {
                result.AddLoadedSubHintType(hint);
            }

            // Each BitSet is one level of the dotted path, outermost first, with the completed
            // kinds last. With name null the builder returns one unqualified condition per level.
            // With the single qualifier part "x" it returns Table/View/Synonym in schema x of
            // currentDatabase and Schema in database x, as traced in AddFilterConditionForObject.
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new int[] {(int)HintType.Database}),
                                         new BitSet(new int[] {(int)HintType.Schema}),
                                         new BitSet(new int[] {(int)HintType.Table, (int)HintType.View, (int)HintType.Synonym})
                                     };
            result.Filter.AddRange(AutoCompleteHelper.AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));

            // Built directly from name instead of through the path builder, so no default server,
            // database or schema is filled in for this condition.
            result.Filter.Add(new FilterCondition(name, new[] { HintType.TableVariable }));
        }

        /// <summary>
        /// Marks Database and the given kind as loaded and adds a two-level path: Database, then
        /// the kind. The object builder always stores the innermost qualifier part in the schema
        /// slot. With the single part "d", the result is hintType objects with SchemaName d, paired
        /// with the last BitSet. The Database level is offered only when name is null.
        /// </summary>
        internal static void ProcessDatabaseObject(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name, HintType hintType)
        {
            result.AddLoadedSubHintType(HintType.Database);
            result.AddLoadedSubHintType(hintType);

            List <BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new int[] {(int)HintType.Database}),
                                         new BitSet(new int[] {(int)hintType})
                                     };
            result.Filter.AddRange(AutoCompleteHelper.AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Scans the context's sub contexts for QualifiedFunctionCall. The first match adds the
        /// Alias.Column conditions, marks Column as loaded and returns, so further matches add
        /// nothing. If no sub context matches, result is left as it was.
        /// </summary>
        internal static void ProcessComputeAggregateParameters(ParserContextAnalyzer.ParserContextDefinition contextDefinition, HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            foreach (SubContextDefinition sub in contextDefinition.SubContexts)
            {
                if (sub.SubContext == ParserContextAnalyzer.ParserSubContext.QualifiedFunctionCall)
                {
                    List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new int[] {(int)HintType.LocalAlias}),
                                         new BitSet(new int[] {(int)HintType.Column}),
                                     };
                    // Two-level sub-object path. With the part "a", the builder puts a into the
                    // Name slot and yields Column under object a. With name null it yields
                    // unqualified LocalAlias and Column conditions.
                    result.Filter.AddRange(AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));
                    result.AddLoadedSubHintType(HintType.Column);
                    return;
                }
            }
        }

        /// <summary>
        /// Scalar functions are the only kind offered. ProcessSimpleObject adds a one-level
        /// ScalarFunction path, which yields a condition only while name is null.
        /// </summary>
        internal static void ProcessCreateDefault(HintCollection result, ObjectName name, string serverName, string currentDatabase, string defaultSchema)
        {
            result.AddLoadedSubHintType(HintType.ScalarFunction);
            ProcessSimpleObject(result, serverName, currentDatabase, defaultSchema, name, HintType.ScalarFunction);
        }

        /// <summary>
        /// Combines several sources. One-level Variable and CursorVariable paths produce conditions
        /// only when name is null. Cursors are matched on the raw name. A
        /// Database.Schema.ScalarFunction path is added, and the static data type methods are added
        /// for an unqualified position.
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
            // A raw-name condition, so unlike the one-level paths above it, this condition is
            // added for a qualified name too.
            result.Filter.Add(new FilterCondition(name, new[] { HintType.Cursor }));
            List<BitSet> types;
            #region
            types = new List<BitSet>
                        {
                             new BitSet(new int[] { (int)HintType.Database }),
                             new BitSet(new int[] { (int)HintType.Schema }),
                             new BitSet(new int[] { (int)HintType.ScalarFunction })
                        };
            #endregion
            // Three-level object path: with the part "dbo" it yields ScalarFunction in schema dbo
            // of currentDatabase and Schema in database dbo.
            result.Filter.AddRange(AutoCompleteHelper.AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));

            ProcessStaticMethods(result, name);
        }

        /// <summary>
        /// Adds the Method condition and registers the two static-method data sources only when
        /// name is null. Any qualified name leaves the collection unchanged.
        /// ProcessStaticMethodsWithType covers the opposite case.
        /// </summary>
        internal static void ProcessStaticMethods(HintCollection result, ObjectName name)
        {
            if (name == null)
            {
                // The null name means this Method condition is not tied to any qualifier.
                result.Filter.Add(new FilterCondition(null, new[] { HintType.Method }));
                // Both sources are fetched with false; ProcessStaticMethodsWithType asks for the
                // same two sets with true.
                result.AddDataSource(DataTypesStaticMethodsHelper.GetMethods2008(false));
                result.AddDataSource(DataTypesStaticMethodsHelper.GetMethods2012(false));
            }
        }

        /// <summary>
        /// Acts only when name is non-null: it matches Method against that name and adds the same
        /// two data sources, fetched with true. With name null nothing is added.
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

        #endregion

        #region Process specific

        #region Insert/update

        /// <summary>
        /// Builds completions for an OUTPUT list expression. It adds the default sub hint types, a
        /// six-level sub-object path, table variables on the raw name and an
        /// Alias.Column/Variable.Method path. It also turns on column check boxes and adds a
        /// ColumnCheckingHintProcessor told where the current name starts and what its text is.
        /// </summary>
        internal static void ProcessOutputDmlSelectList(HintCollection result, ObjectName name, string serverName, string currentDatabase, string defaultSchema, Location currentObjectNameBeginLocation, string currentObjectNameText)
        {
            InitializeDefaultSubHintTypes(result);
            
            List<BitSet> types;
            //insert into tbl1
            //output 
            #region
            types = new List<BitSet>
                        {
                            new BitSet(new int[] {(int)HintType.LinkedServer }),
                            new BitSet(new int[] {(int)HintType.Database }),
                            new BitSet(new int[] {(int)HintType.Schema}),
                            new BitSet(new int[] {(int)HintType.LocalAlias }),
                            new BitSet(new int[] {(int)HintType.Column}),
                            new BitSet(new int[] {(int)HintType.ScalarFunction }),
                        };
            #endregion
            // The sub-object slots (Name, schema, database, server) can pair a qualifier only with
            // the last four of these six levels. For the single part "t": i = 0 gives
            // ScalarFunction under object t, i = 1 gives Column in schema t, i = 2 gives
            // LocalAlias in database t and i = 3 gives Schema on server t. i = 4 matches no slot,
            // so four conditions result.
            result.Filter.AddRange(AutoCompleteHelper.AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));
            // Raw-name condition, so table variables are matched without any default being filled
            // in.
            result.Filter.Add(new FilterCondition(name, new[] { HintType.TableVariable }));

            //insert into tbl1
            //output tbl.
            #region
            types = new List<BitSet>
                        {
                            new BitSet(new int[] {(int)HintType.LocalAlias}),
                            new BitSet(new int[] {(int)HintType.Column, (int)HintType.Variable}),
                            new BitSet(new int[] {(int)HintType.Method}),
                        };
            #endregion
            // Three-level path. For the part "a", i = 0 fills the default schema, puts a in the
            // Name slot and yields Method. i = 1 puts a in the schema slot and yields Column or
            // Variable. With name null, LocalAlias, Column/Variable and Method are added
            // unqualified.
            result.Filter.AddRange(AutoCompleteHelper.AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));

            // Tells the collection to show check boxes beside column hints.
            result.ShowCheckBoxForColumn = true;
            // Both properties are set before AddHintProcessor, so the processor already carries
            // the current name's start and text when it joins the collection.
            ColumnCheckingHintProcessor hintProcessor = new ColumnCheckingHintProcessor(result);
            hintProcessor.CurrentObjectNameBeginLocation = currentObjectNameBeginLocation;
            hintProcessor.CurrentObjectNameText = currentObjectNameText;
            result.AddHintProcessor(hintProcessor);
        }

        /// <summary>
        /// After the default sub hint types, adds only a Database.Schema.Table path; views and
        /// synonyms are not in the path.
        /// </summary>
        internal static void ProcessSetIdentityInsert(HintCollection result, ObjectName name, string serverName, string currentDatabase, string defaultSchema)
        {
            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);

            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new int[] {(int)HintType.Database}),
                                         new BitSet(new int[] {(int)HintType.Schema}),
                                         new BitSet(new int[] {(int)HintType.Table})
                                     };
            result.Filter.AddRange(AutoCompleteHelper.AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Four-level LinkedServer.Database.Schema.Table path plus table variables on the raw name.
        /// With the single part "x" it yields tables in schema x of the current database, schemas
        /// in database x, and databases on server x.
        /// </summary>
        internal static void ProcessOutputInto(HintCollection result, ObjectName name, string serverName, string currentDatabase, string defaultSchema)
        {
            InitializeDefaultSubHintTypes(result);

            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new int[] {(int)HintType.LinkedServer}),
                                         new BitSet(new int[] {(int)HintType.Database}),
                                         new BitSet(new int[] {(int)HintType.Schema}),
                                         new BitSet(new int[] {(int)HintType.Table})
                                     };
            result.Filter.AddRange(AutoCompleteHelper.AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
            result.Filter.Add(new FilterCondition(name, new[] { HintType.TableVariable }));
        }
        #endregion

        #region DBCC
        /// <summary>
        /// Databases come from a one-level path, so they are filtered only while name is null. The
        /// DbccHintProcessor is limited to the Database bit, and user variables are always added
        /// through ProcessUserVariable.
        /// </summary>
        internal static void ProcessDbccDatabase(HintCollection result, ObjectName name, string serverName, string currentDatabase, string defaultSchema)
        {
            ProcessSimpleObject(result, serverName, currentDatabase, defaultSchema, name, HintType.Database);
            result.AddHintProcessor(new DbccHintProcessor(result, new BitSet(new[] { (int)HintType.Database })));
            ProcessUserVariable(result.Filter);
        }

        /// <summary>
        /// Single-level path of tables and views. The object builder returns a condition only for
        /// name null. With any part, the loop bound (types.Count minus the part count) is zero or
        /// less, and with no parts no slot is filled.
        /// </summary>
        internal static void ProcessDbccTableView(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types;
            types = new List<BitSet>
                                     {
                                         new BitSet(new int[] {(int)HintType.Table, (int)HintType.View}),
                                     };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));

            // The processor gets the same Table and View bits as the path; user variables are
            // added on every call.
            result.AddHintProcessor(new DbccHintProcessor(result, new BitSet(new[] { (int)HintType.Table, (int)HintType.View })));
            result.Filter.Add(new FilterConditionUserVariables());
        }

        /// <summary>
        /// Tables only. Table variables are matched on the raw name, in addition to user variables.
        /// </summary>
        internal static void ProcessDbccCheckConstraints(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types;
            types = new List<BitSet>
                                     {
                                         new BitSet(new int[] {(int)HintType.Table})
                                     };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));

            result.AddHintProcessor(new DbccHintProcessor(result, new BitSet(new[] { (int)HintType.Table })));
            result.Filter.Add(new FilterConditionUserVariables());
            result.Filter.Add(new FilterCondition(name, new[] { HintType.TableVariable }));
        }
        #endregion

        /// <summary>
        /// Database.Schema.Table path; no sub hint types or processors are added here.
        /// </summary>
        internal static void ProcessCreateXmlIndexObject(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types;
            types = new List<BitSet>
                                     {
                                         new BitSet(new int[] {(int)HintType.Database}),
                                         new BitSet(new int[] {(int)HintType.Schema}),
                                         new BitSet(new int[] {(int)HintType.Table})
                                     };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Database.Schema.Procedure path and nothing else.
        /// </summary>
        internal static void ProcessCreateQueueProcedure(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            var types = new List<BitSet>
                                     {
                                         new BitSet(new int[] {(int)HintType.Database}),
                                         new BitSet(new int[] {(int)HintType.Schema}),
                                         new BitSet(new int[] {(int)HintType.Procedure})
                                     };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Four levels, where the completed kind is Sequence and ScalarFunction sits one level
        /// above it. For the part "s", i = 0 fills the server and database defaults and yields
        /// Sequence in schema s. i = 1 yields ScalarFunction with database s, and i = 2 yields
        /// Schema on server s. With name null all four kinds are offered unqualified.
        /// </summary>
        internal static void ProcessDeclareValue(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types = new List<BitSet>
                                     {                                         
                                         new BitSet(new int[] {(int)HintType.Database}),
                                         new BitSet(new int[] {(int)HintType.Schema}),
                                         new BitSet(new int[] {(int)HintType.ScalarFunction}),
                                         new BitSet(new int[] {(int)HintType.Sequence}),
                                     };
            result.Filter.AddRange(AutoCompleteHelper.AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
            // Variables and cursor variables share one raw-name condition.
            result.Filter.Add(new FilterCondition(name, new[] { HintType.Variable, HintType.CursorVariable }));
            ProcessStaticMethods(result, name);
        }

        /// <summary>
        /// Database.Schema path ending in scalar or table-valued functions, variables on the raw
        /// name, and static methods when unqualified.
        /// </summary>
        internal static void ProcessCreatePartitionFunctionValue(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types = new List<BitSet>
                                     {                                         
                                         new BitSet(new int[] {(int)HintType.Database}),
                                         new BitSet(new int[] {(int)HintType.Schema}),
                                         new BitSet(new int[] {(int)HintType.ScalarFunction, (int)HintType.TableValuedFunction}),
                                     };
            result.Filter.AddRange(AutoCompleteHelper.AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
            result.Filter.Add(new FilterCondition(name, new[] { HintType.Variable }));
            ProcessStaticMethods(result, name);
        }

        /// <summary>
        /// Two-level path: Schema, then DataType. For the part "x", the part lands in the schema
        /// slot and DataType is paired with it. Schema is offered only when unqualified.
        /// </summary>
        internal static void ProcessSchemaType(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new int[] {(int)HintType.Schema}), 
                                         new BitSet(new int[] {(int)HintType.DataType}) 
                                     };
            result.AddLoadedSubHintType(HintType.DataType);
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Marks nine object kinds as loaded and adds a Schema-then-object path whose last level
        /// holds those same nine kinds, so a single qualifier part is read as the schema.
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
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new int[] {(int)HintType.Schema}), 
                                         new BitSet(new int[] 
                                                    {
                                                       (int)HintType.Table,
                                                       (int)HintType.View,
                                                       (int)HintType.TableValuedFunction,
                                                       (int)HintType.Procedure,
                                                       (int)HintType.ScalarFunction,
                                                       (int)HintType.Aggregate,
                                                       (int)HintType.SystemAggregate,
                                                       (int)HintType.Queue,
                                                       (int)HintType.Synonym
                                                    }) 
                                     };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Two-level sub-object path. A single part "c" goes into the Name slot and only Method
        /// under c is offered; when unqualified, both Column and Method are offered.
        /// </summary>
        internal static void ProcessAggregateDistinctColumn(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            result.AddLoadedSubHintType(HintType.Column);
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new int[] {(int)HintType.Column}),
                                         new BitSet(new int[] {(int)HintType.Method})
                                     };
            result.Filter.AddRange(AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Four-level path ending in views, tables, functions, procedures and triggers; no sub hint
        /// types are marked loaded here.
        /// </summary>
        internal static void ProcessCreateSynonymObject(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new int[] {(int)HintType.LinkedServer}),
                                         new BitSet(new int[] {(int)HintType.Database}),
                                         new BitSet(new int[] {(int)HintType.Schema}),
                                         new BitSet(new int[]
                                                        {
                                                            (int)HintType.View,
                                                            (int)HintType.Table, 
                                                            (int)HintType.ScalarFunction, 
                                                            (int)HintType.TableValuedFunction,
                                                            (int)HintType.Procedure, 
                                                            (int)HintType.Trigger
                                                        })
                                     };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Marks Database, Schema and Table as loaded. Adds a Database.Schema.Table path whose
        /// conditions all carry Table as the not-system hint type, plus databases on the raw name.
        /// </summary>
        internal static void ProcessDropTable(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            result.AddLoadedSubHintType(new[]{HintType.Database, HintType.Schema, HintType.Table});
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new int[] {(int)HintType.Database}),
                                         new BitSet(new int[] {(int)HintType.Schema}),
                                         new BitSet(new int[] {(int)HintType.Table})
                                     };
            // A non-empty not-system list makes every condition from this call a
            // FilterConditionNotSystemObjects instead of a plain FilterCondition.
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema, new[] { HintType.Table }));
            result.Filter.Add(new FilterCondition(name, new[] { HintType.Database }));
        }

        /// <summary>
        /// Same shape as ProcessDropTable but for queues, and no sub hint types are marked loaded.
        /// </summary>
        internal static void ProcessDropQueue(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new int[] {(int)HintType.Database}),
                                         new BitSet(new int[] {(int)HintType.Schema}),
                                         new BitSet(new int[] {(int)HintType.Queue})
                                     };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema, new[] { HintType.Queue }));
            result.Filter.Add(new FilterCondition(name, new[] { HintType.Database }));
        }

        internal static void ProcessDropSchemedObject(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name, HintType hintType)
        {
            // Wraps the single kind in a one-element array and defers to the array overload.
            ProcessDropSchemedObject(result, serverName, currentDatabase, defaultSchema, name, new[] { hintType });
        }

        /// <summary>
        /// All given kinds are merged into one BitSet that forms the last level under Schema. The
        /// same array is also passed as the not-system list, so a non-empty array makes each
        /// condition a FilterConditionNotSystemObjects, while an empty one leaves plain
        /// FilterConditions.
        /// </summary>
        internal static void ProcessDropSchemedObject(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name, HintType[] hintTypes)
        {
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new int[] {(int)HintType.Schema}),
                                         HintTypesToBitSet(hintTypes)
                                     };

            result.AddLoadedSubHintType(hintTypes);
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema, hintTypes));
        }

        /// <summary>
        /// Database.Schema.Sequence path with Sequence as the not-system kind, plus databases on
        /// the raw name.
        /// </summary>
        internal static void ProcessDropSequenceObject(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new int[] {(int)HintType.Database}),
                                         new BitSet(new int[] {(int)HintType.Schema}),
                                         new BitSet(new int[] {(int)HintType.Sequence}),
                                     };

            result.AddLoadedSubHintType(HintType.Sequence);
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema, new[] { HintType.Sequence }));
            result.Filter.Add(new FilterCondition(name, new[] { HintType.Database }));
        }

        /// <summary>
        /// LinkedServer.Database.Schema path ending in tables and views; nothing is marked loaded.
        /// </summary>
        internal static void ProcessDbSchemaView(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new int[] {(int)HintType.LinkedServer }),
                                         new BitSet(new int[] {(int)HintType.Database }),
                                         new BitSet(new int[] {(int)HintType.Schema}),
                                         new BitSet(new int[] {(int)HintType.Table, (int)HintType.View})
                                     };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// One-level path, so assemblies are offered only while name is null.
        /// </summary>
        internal static void ProcessDropAssembly(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new int[] {(int)HintType.Assembly})
                                     };

            result.AddLoadedSubHintType(HintType.Assembly);
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Adds two independent paths: one for modules under LinkedServer.Database.Schema and one
        /// single-level Assembly path. The variable is pointed at a new list, so conditions already
        /// built from the first list are untouched.
        /// </summary>
        internal static void ProcessDropSignatureModule(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types;
            types = new List<BitSet>
                        {
                            new BitSet(new[] { (int)HintType.LinkedServer }),
                            new BitSet(new[] { (int)HintType.Database }),
                            new BitSet(new[] { (int)HintType.Schema }),
                            new BitSet(new[] { (int)HintType.Procedure, (int)HintType.ScalarFunction, (int)HintType.TableValuedFunction, (int)HintType.Procedure, (int)HintType.Trigger })
                        };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));

            types = new List<BitSet>
                        {
                            new BitSet(new[] { (int)HintType.Assembly })
                        };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// One-level path of the given kind. It marks the kind as loaded and yields a condition
        /// only when name is null.
        /// </summary>
        internal static void ProcessSimpleObject(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name, HintType hintType)
        {
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new int[] {(int)hintType})
                                     };
            result.AddLoadedSubHintType(hintType);
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Each kind becomes its own level in enumeration order, so the sequence is read as a
        /// dotted path, not as alternatives: {Schema, Table} means a schema, then a table. Each
        /// kind is also marked loaded as it is visited.
        /// </summary>
        internal static void ProcessSimpleObject(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name, IEnumerable<HintType> hintTypes)
        {
            var types = new List<BitSet>();
            foreach (var hintType in hintTypes)
            {
                types.Add(new BitSet(new[] { (int)hintType }));
                result.AddLoadedSubHintType(hintType);
            }
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Schema-then-Trigger path, with an EnableDropTriggerProcessor attached to the collection.
        /// </summary>
        internal static void ProcessEnableDropTrigger(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new int[] {(int)HintType.Schema}), 
                                         new BitSet(new int[] {(int)HintType.Trigger})
                                     };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
            result.AddHintProcessor(new EnableDropTriggerProcessor(result));
        }

        /// <summary>
        /// Marks eight kinds as loaded and attaches an ExecuteHintProcessor built with the indent
        /// string. Adds a LinkedServer.Database.Schema path ending in procedures or scalar
        /// functions.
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
                                                HintType.Parameter,
                                            });
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new int[] {(int)HintType.LinkedServer}), 
                                         new BitSet(new int[] {(int)HintType.Database}),
                                         new BitSet(new int[] {(int)HintType.Schema}),
                                         new BitSet(new int[] {(int)HintType.Procedure, (int)HintType.ScalarFunction})
                                     };
            result.AddHintProcessor(new ExecuteHintProcessor(result, indent));
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
            // User variables are offered only for an unqualified position.
            if (name == null)
            {
                result.Filter.Add(new FilterConditionUserVariables());
            }
            // Parameter check boxes are turned on for every call, qualified or not.
            result.ShowCheckBoxForParameters = true;
        }

        /// <summary>
        /// Decides from the statements under analysis whether a module-name hint is wanted at
        /// currentLocation. More than one statement, or a single null statement, gives false; no
        /// statements gives true.
        /// </summary>
        internal static bool NeedHintsForExecuteModuleName(List<Helpers.SplitByStatement.Statement> statementsForAnalyze, Location currentLocation)
        {
            if (statementsForAnalyze.Count > 1)
            {
                return false;
            }
            if (statementsForAnalyze.Count == 1)
            {
                Helpers.SplitByStatement.Statement st = statementsForAnalyze[0];
                if (st == null)
                {
                    return false;
                }
                // Terminals are visited in order, and the location test runs before the keyword
                // test. A statement-starting keyword that lies after the cursor therefore never
                // causes false: the first token beyond the cursor returns true before its symbol
                // is checked.
                foreach (TerminalToken token in st.Terminals)
                {
                    if (currentLocation.CompareTo(new Location(token.Location)) < 0)
                    {
                        return true;
                    }
                    // A token whose symbol index is set in FirstKeywordIntoStatement, and which
                    // does not start after the current location, ends the search with false.
                    if (ScriptAnalyzeHelper.FirstKeywordIntoStatement.GetBit(token.Symbol.Index))
                    {
                        return false;
                    }
                }
            }
            // Reached with zero statements, or when every terminal was passed without meeting a
            // flagged keyword.
            return true;
        }

        /// <summary>
        /// Schema-then-Procedure path with Procedure as the not-system kind, plus an
        /// AlterObjectProcessor limited to the Procedure bit.
        /// </summary>
        internal static void ProcessAlterProcedure(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            result.AddLoadedSubHintType(new[] { HintType.Procedure });
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new int[] {(int)HintType.Schema}), 
                                         new BitSet(new int[] {(int)HintType.Procedure})
                                     };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema, new[] { HintType.Procedure }));
            result.AddHintProcessor(new AlterObjectProcessor(result, new BitSet(new int[] { (int)HintType.Procedure })));
        }

        /// <summary>
        /// Like ProcessAlterProcedure but for triggers. No not-system list is passed, so plain
        /// FilterConditions are produced.
        /// </summary>
        internal static void ProcessAlterTrigger(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            result.AddLoadedSubHintType(new[] { HintType.Trigger });
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new int[] {(int)HintType.Schema}), 
                                         new BitSet(new int[] {(int)HintType.Trigger})
                                     };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
            result.AddHintProcessor(new AlterObjectProcessor(result, new BitSet(new int[] { (int)HintType.Trigger })));
        }

        /// <summary>
        /// Scalar and table-valued functions share the last level, the not-system list and the
        /// processor's BitSet.
        /// </summary>
        internal static void ProcessAlterFunction(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            result.AddLoadedSubHintType(new[] { HintType.ScalarFunction, HintType.TableValuedFunction });
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new int[] {(int)HintType.Schema}), 
                                         new BitSet(new int[] {(int)HintType.ScalarFunction, (int)HintType.TableValuedFunction})
                                     };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema, new[]{HintType.ScalarFunction, HintType.TableValuedFunction}));
            result.AddHintProcessor(new AlterObjectProcessor(result, new BitSet(new int[] { (int)HintType.ScalarFunction, (int)HintType.TableValuedFunction })));
        }

        /// <summary>
        /// View variant of the same pattern, with View as the not-system kind.
        /// </summary>
        internal static void ProcessAlterView(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            result.AddLoadedSubHintType(new[] { HintType.View });
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new int[] {(int)HintType.Schema}), 
                                         new BitSet(new int[] {(int)HintType.View})
                                     };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema, new[] { HintType.View }));
            result.AddHintProcessor(new AlterObjectProcessor(result, new BitSet(new int[] { (int)HintType.View })));
        }

        /// <summary>
        /// Offers databases with a null name, regardless of any qualifier typed.
        /// </summary>
        internal static void ProcessAlterDatabase(HintCollection result)
        {
            result.Filter.Add(new FilterCondition(null, new BitSet(new[] {(int) HintType.Database })));
        }

        #region Update

        /// <summary>
        /// Marks seven sub hint types as loaded and adds a LinkedServer.Database.Schema path to
        /// tables and views. Also adds a raw-name condition for aliases, table variables and
        /// table-valued functions, an UpdateTableHintProcessor given the indent string, and column
        /// check boxes.
        /// </summary>
        internal static void ProcessUpdateTable(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name, string indent)
        {
            HintType[] hints = new HintType[]
                                   {
                                       HintType.Schema,
                                       HintType.Table,
                                       HintType.View,
                                       HintType.Synonym,
                                       HintType.Database,
                                       HintType.Column,
                                       HintType.LocalAlias
                                   };
            foreach (HintType hint in hints)
            {
                result.AddLoadedSubHintType(hint);
            }

            List<BitSet> types;
            //update tbl
            #region
            types = new List<BitSet>
                                     {
                                         new BitSet(new int[] {(int)HintType.LinkedServer}),
                                         new BitSet(new int[] {(int)HintType.Database}),
                                         new BitSet(new int[] {(int)HintType.Schema}),
                                         new BitSet(new int[] {(int)HintType.Table, (int)HintType.View}),

                                     };
            #endregion
            result.Filter.AddRange(AutoCompleteHelper.AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
            // The three kinds share one raw-name condition, so no defaults are filled in for them.
            result.Filter.Add(new FilterCondition(name, new[] { HintType.LocalAlias, HintType.TableVariable, HintType.TableValuedFunction }));
            result.AddHintProcessor(new UpdateTableHintProcessor(result, indent));
            result.ShowCheckBoxForColumn = true;
        }
        #endregion
        #region Delete

        /// <summary>
        /// Same path as ProcessUpdateTable, but without a processor or check boxes, and Column is
        /// not marked loaded.
        /// </summary>
        internal static void ProcessDeleteTable(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            HintType[] hints = new HintType[]
                                   {
                                       HintType.Schema,
                                       HintType.Table,
                                       HintType.View,
                                       HintType.Synonym,
                                       HintType.Database,
                                       HintType.LocalAlias
                                   };
            foreach (HintType hint in hints)
            {
                result.AddLoadedSubHintType(hint);
            }

            List<BitSet> types;
            //delete from tbl
            #region
            types = new List<BitSet>
                                     {
                                         new BitSet(new int[] {(int)HintType.LinkedServer}),
                                         new BitSet(new int[] {(int)HintType.Database}),
                                         new BitSet(new int[] {(int)HintType.Schema}),
                                         new BitSet(new int[] {(int)HintType.Table, (int)HintType.View}),

                                     };
            #endregion
            result.Filter.AddRange(AutoCompleteHelper.AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
            result.Filter.Add(new FilterCondition(name, new[] { HintType.TableValuedFunction, HintType.TableVariable, HintType.LocalAlias }));
        }
        #endregion

        /// <summary>
        /// Database.Schema path to tables and views for objectName. Schema, table and view are
        /// marked loaded, but database is not.
        /// </summary>
        internal static void ProcessBulkInsertObject(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName objectName)
        {            
            result.AddLoadedSubHintType(HintType.Schema);
            result.AddLoadedSubHintType(HintType.Table);
            result.AddLoadedSubHintType(HintType.View);

            List<BitSet> types;

            #region
            //bulk insert
            #region
            types = new List<BitSet>
                                     {
                                         new BitSet(new int[] {(int)HintType.Database}),
                                         new BitSet(new int[] {(int)HintType.Schema}),
                                         new BitSet(new int[] {(int)HintType.Table, (int)HintType.View}),

                                     };
            #endregion
            result.Filter.AddRange(AutoCompleteHelper.AddFilterConditionForObject(objectName, types, serverName, currentDatabase, defaultSchema));
            #endregion
        }

        #region Insert

        /// <summary>
        /// Four-level path to tables, views and synonyms, plus three separate raw-name conditions
        /// and an InsertTableHintProcessor that receives the indent string.
        /// </summary>
        internal static void ProcessInsertTable(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name, string indent)
        {
            #region
            HintType[] hints = new HintType[]
                                   {
                                       HintType.Schema,
                                       HintType.Table,
                                       HintType.View,
                                       HintType.Synonym,
                                       HintType.Database,
                                       HintType.Column,
                                       HintType.LocalAlias
                                   };
            foreach (HintType hint in hints)
            {
                result.AddLoadedSubHintType(hint);
            }

            List<BitSet> types;
            //insert table
            #region
            types = new List<BitSet>
                                     {
                                         new BitSet(new int[] {(int)HintType.LinkedServer}),
                                         new BitSet(new int[] {(int)HintType.Database}),
                                         new BitSet(new int[] {(int)HintType.Schema}),
                                         new BitSet(new int[] {(int)HintType.Table, (int)HintType.View, (int)HintType.Synonym}),
                                     };
            #endregion
            result.Filter.AddRange(AutoCompleteHelper.AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
            // Each kind gets its own condition here rather than one shared condition.
            result.Filter.Add(new FilterCondition(name, new[] { HintType.TableValuedFunction }));
            result.Filter.Add(new FilterCondition(name, new[] { HintType.TableVariable }));
            result.Filter.Add(new FilterCondition(name, new[] { HintType.LocalAlias }));
            result.AddHintProcessor(new InsertTableHintProcessor(result, indent));
            #endregion
        }
        #endregion

        /// <summary>
        /// qualifiedFunctionCall switches both the loaded sub hint types and the last path level.
        /// When true, only scalar functions and synonyms end the path and variables are added. When
        /// false, tables, views, table-valued functions and synonyms end it, and table variables
        /// plus local and global aliases are added.
        /// </summary>
        internal static void ProcessFromClause(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name, bool qualifiedFunctionCall)
        {
            #region
            HintType[] hints;
            if (qualifiedFunctionCall)
            {
                hints = new HintType[]
                        {
                            HintType.Schema,
                            HintType.Synonym,
                            HintType.ScalarFunction,
                            HintType.Database,
                            HintType.Parameter
                        };
            }
            else
            {
                hints = new HintType[]
                        {
                            HintType.Schema,
                            HintType.Table,
                            HintType.View,
                            HintType.Synonym,
                            HintType.TableValuedFunction,
                            HintType.Database,
                            HintType.Join,
                            HintType.JoinCondition,
                            HintType.Parameter,
                            HintType.LocalAlias
                        };   
            }
            foreach (HintType hint in hints)
            {
                result.AddLoadedSubHintType(hint);
            }

            #region
            List<BitSet> types;
            //from t
            #region
            types = new List<BitSet>
                        {
                            new BitSet(new int[] {(int) HintType.LinkedServer}),
                            new BitSet(new int[] {(int) HintType.Database}),
                            new BitSet(new int[] {(int) HintType.Schema}),
                            new BitSet(qualifiedFunctionCall
                                           ? new int[]
                                                 {
                                                     (int) HintType.ScalarFunction,
                                                     (int) HintType.Synonym
                                                 }
                                           : new int[]
                                                 {
                                                     (int) HintType.Table,
                                                     (int) HintType.View,
                                                     (int) HintType.TableValuedFunction,
                                                     (int) HintType.Synonym
                                                 }),

                        };
            #endregion
            var filter = result.Filter;
            // Trace for the parts ["a","b"]: i = 0 prefills the server, puts b in the schema slot
            // and a in the database slot, and yields the last level in a.b. i = 1 puts b in the
            // database slot and a in the server slot and yields Schema. With name null, all four
            // levels come back unqualified.
            filter.AddRange(AutoCompleteHelper.AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
            if (qualifiedFunctionCall)
            {
                filter.Add(new FilterCondition(name, new[] { HintType.Variable }));
            }
            else
            {
                filter.Add(new FilterCondition(name, new[] { HintType.TableVariable }));
                filter.Add(new FilterCondition(name, new[] { HintType.LocalAlias }));
                filter.Add(new FilterCondition(name, new[] { HintType.GlobalAlias }));
            }
            // A FromDataSourceHintProcessor is attached in both modes.
            result.AddHintProcessor(new FromDataSourceHintProcessor(result));
            // Registered through AddFalseCondition rather than Add, unlike every other condition
            // in this method.
            filter.AddFalseCondition(new FilterConditionWrongFromKeywords());
            #endregion
            #endregion
        }

        /// <summary>
        /// Adds three sub-object paths, aggregate conditions on the raw name and, when unqualified,
        /// static methods.
        /// </summary>
        internal static void ProcessSelectList(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            #region
            List<BitSet> types;
            //select tbl.
            #region
            types = new List<BitSet>
                        {
                            new BitSet(new int[] {(int)HintType.LinkedServer}),
                            new BitSet(new int[] {(int)HintType.Database }),
                            new BitSet(new int[] {(int)HintType.Schema}),
                            new BitSet(new int[]
                                           {
                                               (int)HintType.Table,
                                               (int)HintType.View,
                                               (int)HintType.ScalarFunction,
                                               (int)HintType.LocalAlias,
                                               (int)HintType.Synonym,
                                               (int)HintType.TableValuedFunction
                                           }),
                            new BitSet(new int[] {(int)HintType.Column }),
                        };
            #endregion
            // Five levels with Column last. For the part "t", i = 0 fills the server, database and
            // default schema and yields Column under object t. i = 1 yields the object kinds in
            // schema t, i = 2 yields Schema in database t, and i = 3 yields Database on server t.
            result.Filter.AddRange(AutoCompleteHelper.AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));

            //select distinct column
            #region
            types = new List<BitSet>
                        {
                            new BitSet(new int[] {(int)HintType.TableVariable, (int)HintType.GlobalAlias}),
                            new BitSet(new int[] {(int)HintType.Column }),
                        };
            #endregion
            // Two levels: with the part "v", only Column under object v is produced. When
            // unqualified, table variables, global aliases and columns are offered.
            result.Filter.AddRange(AutoCompleteHelper.AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));

            #region
            types = new List<BitSet>
                        {
                            new BitSet(new int[]
                                           {
                                               (int)HintType.TableVariable,
                                               (int)HintType.GlobalAlias,
                                               (int)HintType.Table,
                                               (int)HintType.View,
                                               (int)HintType.LocalAlias,
                                               (int)HintType.Synonym
                                           }),
                            new BitSet(new int[] {(int)HintType.Column, (int)HintType.Variable}),
                            new BitSet(new int[] {(int)HintType.Method})
                        };
            #endregion
            // Three levels with Method last. A single part yields Method under that object, and
            // Column or Variable in a schema of that name.
            result.Filter.AddRange(AutoCompleteHelper.AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));
            // Aggregates are matched on the raw name.
            result.Filter.Add(new FilterCondition(name, new[] { HintType.Aggregate, HintType.SystemAggregate }));
            ProcessStaticMethods(result, name);
            #endregion
        }

        /// <summary>
        /// Adds the default sub hint types, a four-level sub-object path and, when showMethods is
        /// true, a second path ending in Method. Then turns on column check boxes and adds a
        /// ColumnCheckingHintProcessor with the current name's start and text.
        /// </summary>
        internal static void ProcessOrderByExpression(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name, Location currentObjectNameBeginLocation, string currentObjectNameText, bool showMethods = false)
        {
            InitializeDefaultSubHintTypes(result);

            List<BitSet> types;
            //order by t
            #region
            types = new List<BitSet>
                        {
                            new BitSet(new int[] {(int)HintType.Database}),
                            new BitSet(new int[] {(int)HintType.Schema}),
                            new BitSet(new int[]
                                           {
                                               (int)HintType.Table,
                                               (int)HintType.View,
                                               (int)HintType.ScalarFunction,
                                               (int)HintType.LocalAlias
                                           }),
                            new BitSet(new int[] {(int)HintType.Column}),

                        };
            #endregion
            // Four levels. For the part "t", i = 0 fills the database and default schema and
            // yields Column under t. i = 1 yields the object kinds in schema t, and i = 2 yields
            // Schema in database t.
            result.Filter.AddRange(AutoCompleteHelper.AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));
            // showMethods defaults to false, so callers that omit it get no Method path.
            if (showMethods)
            {
                types = new List<BitSet>
                        {
                            new BitSet(new int[]
                                           {
                                               (int)HintType.Table,
                                               (int)HintType.View,
                                               (int)HintType.LocalAlias
                                           }),
                            new BitSet(new int[] {(int)HintType.Column}),
                            new BitSet(new int[] {(int)HintType.Method}),
                        };
                result.Filter.AddRange(AutoCompleteHelper.AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));
            }
            result.ShowCheckBoxForColumn = true;
            ColumnCheckingHintProcessor hintProcessor = new ColumnCheckingHintProcessor(result);
            hintProcessor.CurrentObjectNameBeginLocation = currentObjectNameBeginLocation;
            hintProcessor.CurrentObjectNameText = currentObjectNameText;
            result.AddHintProcessor(hintProcessor);
        }

        /// <summary>
        /// Like ProcessOrderByExpression but without the default sub hint types: five kinds are
        /// marked loaded, and a second path ending in Method is always added.
        /// </summary>
        internal static void ProcessOverOrderByExpression(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name, Location currentObjectNameBeginLocation, string currentObjectNameText)
        {
            result.AddLoadedSubHintType(new[] { HintType.Schema, HintType.Table, HintType.View, HintType.ScalarFunction, HintType.Column });

            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new int[] {(int)HintType.Database}),
                                         new BitSet(new int[] {(int)HintType.Schema}),
                                         new BitSet(new int[] {(int)HintType.LocalAlias, (int)HintType.Table, (int)HintType.View, (int)HintType.ScalarFunction}),
                                         new BitSet(new int[] {(int)HintType.Column})
                                     };
            result.Filter.AddRange(AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));

            types = new List<BitSet>
                        {
                            new BitSet(new int[] {(int)HintType.LocalAlias, (int)HintType.Table, (int)HintType.View}),
                            new BitSet(new int[] {(int)HintType.Column, (int)HintType.Variable}),
                            new BitSet(new int[] {(int)HintType.Method})
                        };
            result.Filter.AddRange(AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));

            result.ShowCheckBoxForColumn = true;

            ColumnCheckingHintProcessor hintProcessor = new ColumnCheckingHintProcessor(result);
            hintProcessor.CurrentObjectNameBeginLocation = currentObjectNameBeginLocation;
            hintProcessor.CurrentObjectNameText = currentObjectNameText;
            result.AddHintProcessor(hintProcessor);
        }

        /// <summary>
        /// Only scalar functions and columns are marked loaded. The first path has two levels, so a
        /// single part goes to the Name slot and yields Column under it.
        /// </summary>
        internal static void ProcessOverPartitionByExpression(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name, Location currentObjectNameBeginLocation, string currentObjectNameText)
        {
            result.AddLoadedSubHintType(new[] { HintType.ScalarFunction, HintType.Column });

            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new int[] {(int)HintType.LocalAlias, (int)HintType.ScalarFunction}),
                                         new BitSet(new int[] {(int)HintType.Column})
                                     };
            result.Filter.AddRange(AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));

            types = new List<BitSet>
                        {
                            new BitSet(new int[] {(int)HintType.LocalAlias}),
                            new BitSet(new int[] {(int)HintType.Column, (int)HintType.Variable}),
                            new BitSet(new int[] {(int)HintType.Method})
                        };
            result.Filter.AddRange(AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));

            result.ShowCheckBoxForColumn = true;

            ColumnCheckingHintProcessor hintProcessor = new ColumnCheckingHintProcessor(result);
            hintProcessor.CurrentObjectNameBeginLocation = currentObjectNameBeginLocation;
            hintProcessor.CurrentObjectNameText = currentObjectNameText;
            result.AddHintProcessor(hintProcessor);
        }

        /// <summary>
        /// Works on a Filter rather than a HintCollection, so no sub hint types or processors are
        /// involved; only the Database.Schema.Object.Column path is added.
        /// </summary>
        internal static void ProcessUnPivotColumn(Types.Filter.Filter filter, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types;
            #region
            types = new List<BitSet>
                        {
                            new BitSet(new int[] {(int)HintType.Database}),
                            new BitSet(new int[] {(int)HintType.Schema}),
                            new BitSet(new int[] {(int)HintType.Table, (int)HintType.View, (int)HintType.LocalAlias}),
                            new BitSet(new int[] {(int)HintType.Column})
                        };
            #endregion
            filter.AddRange(AutoCompleteHelper.AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Six-level path, as in ProcessOutputDmlSelectList. Typed parts can select only the last
        /// four levels (Column, LocalAlias, the aggregates and Schema). LinkedServer and Database
        /// come back only when name is null.
        /// </summary>
        internal static void ProcessPivotFunction(Types.Filter.Filter filter, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types;
            #region
            types = new List<BitSet>
                        {
                            new BitSet(new int[] {(int)HintType.LinkedServer}),
                            new BitSet(new int[] {(int)HintType.Database}),
                            new BitSet(new int[] {(int)HintType.Schema}),
                            new BitSet(new int[] {(int)HintType.Aggregate, (int)HintType.SystemAggregate}),
                            new BitSet(new int[] {(int)HintType.LocalAlias}),
                            new BitSet(new int[] {(int)HintType.Column})
                        };
            #endregion
            filter.AddRange(AutoCompleteHelper.AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Database.Schema.Object.Column path on a bare Filter.
        /// </summary>
        internal static void ProcessPivotColumn(Types.Filter.Filter filter, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types;
            #region
            types = new List<BitSet>
                        {
                            new BitSet(new int[] {(int)HintType.Database}),
                            new BitSet(new int[] {(int)HintType.Schema}),
                            new BitSet(new int[] {(int)HintType.Table, (int)HintType.View}),
                            new BitSet(new int[] {(int)HintType.Column}),
                        };
            #endregion
            filter.AddRange(AutoCompleteHelper.AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Marks six sub hint types as loaded and adds two sub-object paths. Also adds tables and
        /// table variables under a null name, optional cursor conditions and, when unqualified,
        /// static methods.
        /// </summary>
        internal static void ProcessCondition(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name, bool includeCursor)
        {
            result.AddLoadedSubHintType(new[] { HintType.Schema, HintType.ScalarFunction, HintType.Synonym, HintType.Database, HintType.Column, HintType.LocalAlias });

            List<BitSet> types;
            //where condition select tbl.c1, * from tbl where c1 = 1 and c1 < 
            #region
            types = new List<BitSet>
                        {
                            new BitSet(new int[] {(int)HintType.LinkedServer}),
                            new BitSet(new int[] {(int)HintType.Database}),
                            new BitSet(new int[] {(int)HintType.Schema}),
                            new BitSet(new int[]
                                           {
                                               (int)HintType.Synonym, 
                                               (int)HintType.ScalarFunction, 
                                               (int)HintType.LocalAlias
                                           }),
                            new BitSet(new int[] {(int)HintType.Column})
                        };
            #endregion
            result.Filter.AddRange(AutoCompleteHelper.AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));
            #region
            types = new List<BitSet>
                        {
                            new BitSet(new int[] {(int) HintType.LocalAlias}),
                            new BitSet(new int[] {(int) HintType.Column, (int) HintType.Variable}),
                            new BitSet(new int[] {(int) HintType.Method})
                        };
            #endregion
            result.Filter.AddRange(AutoCompleteHelper.AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));

            // These two use a null name instead of name, so they are added the same way whatever
            // qualifier was typed.
            result.Filter.Add(new FilterCondition(null, new[] { HintType.Table }));
            result.Filter.Add(new FilterCondition(null, new[] { HintType.TableVariable }));
            // Cursors and cursor variables are added only when the caller passes includeCursor.
            if (includeCursor)
            {
                result.Filter.Add(new FilterCondition(name, new[] { HintType.Cursor }));
                result.Filter.Add(new FilterCondition(name, new[] { HintType.CursorVariable }));
            }
            ProcessStaticMethods(result, name);
        }

        /// <summary>
        /// Delegates to ProcessAnyCursor only when includeCursor is true; otherwise nothing is
        /// added.
        /// </summary>
        internal static void ProcessWhereCurrentOf(HintCollection result, ObjectName name, bool includeCursor)
        {
            if (includeCursor)
            {
                ProcessAnyCursor(result, name);
            }
        }

        /// <summary>
        /// Builds the same two sub-object path shapes as the update where condition, without
        /// marking sub hint types loaded. Table variables and system aggregates are matched on the
        /// raw name.
        /// </summary>
        internal static void ProcessHavingCondition(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name, bool includeCursor)
        {
            var types = new List<BitSet>
                            {
                                new BitSet(new int[] {(int)HintType.Database}),
                                new BitSet(new int[] {(int)HintType.Schema}),
                                new BitSet(new int[] {(int)HintType.ScalarFunction, (int)HintType.LocalAlias}),
                                new BitSet(new int[] {(int)HintType.Column})
                            };
            result.Filter.AddRange(AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));

            result.Filter.Add(new FilterCondition(name, new[] { HintType.TableVariable }));
            result.Filter.Add(new FilterCondition(name, new[] { HintType.SystemAggregate }));

            types = new List<BitSet>
                           {
                                new BitSet(new int[] {(int)HintType.LocalAlias}),
                                new BitSet(new int[] {(int)HintType.Column, (int)HintType.Variable}),
                                new BitSet(new int[] {(int)HintType.Method})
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
        /// Cursor conditions are added unconditionally here, unlike ProcessCondition, where they
        /// depend on includeCursor.
        /// </summary>
        internal static void ProcessUpdateWhereCondition(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types = new List<BitSet>
                        {
                            new BitSet(new int[] {(int)HintType.Database}),
                            new BitSet(new int[] {(int)HintType.Schema}),
                            new BitSet(new int[] {(int)HintType.ScalarFunction, (int)HintType.LocalAlias}),
                            new BitSet(new int[] {(int)HintType.Column})
                        };
            result.Filter.AddRange(AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));

            result.Filter.Add(new FilterCondition(name, new[] { HintType.Cursor }));
            result.Filter.Add(new FilterCondition(name, new[] { HintType.CursorVariable }));

            types = new List<BitSet>
                           {
                                new BitSet(new int[] {(int)HintType.LocalAlias}),
                                new BitSet(new int[] {(int)HintType.Column, (int)HintType.Variable}),
                                new BitSet(new int[] {(int)HintType.Method})
                            };
            result.Filter.AddRange(AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));
            ProcessStaticMethods(result, name);
        }

        /// <summary>
        /// Adds two sub-object paths, local aliases on the raw name, and static methods when
        /// unqualified. The second path is built inline. For a single part it yields Method under
        /// that object, and Column or Variable in a schema of that name.
        /// </summary>
        internal static void ProcessMergeSearchCondition(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            result.AddLoadedSubHintType(new[] { HintType.Schema, HintType.Table, HintType.View, HintType.ScalarFunction, HintType.TableValuedFunction, HintType.Column });

            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new int[] {(int)HintType.Database}),
                                         new BitSet(new int[] {(int)HintType.Schema}),
                                         new BitSet(new int[] {(int)HintType.Table, (int)HintType.View, (int)HintType.ScalarFunction, (int)HintType.TableValuedFunction}),
                                         new BitSet(new int[] {(int)HintType.Column})
                                     };
            result.Filter.AddRange(AutoCompleteHelper.AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));
            result.Filter.AddRange(AddFilterConditionForSubObject(name, new List<BitSet>
                                                                            {
                                                                                 new BitSet(new int[]
                                                                                                {
                                                                                                    (int)HintType.Table,
                                                                                                    (int)HintType.View,
                                                                                                    (int)HintType.TableValuedFunction
                                                                                                }),
                                                                                 new BitSet(new int[] {(int)HintType.Column, (int)HintType.Variable}),
                                                                                 new BitSet(new int[] {(int)HintType.Method})
                                                                            }, serverName, currentDatabase, defaultSchema));
            result.Filter.Add(new FilterCondition(name, new[] { HintType.LocalAlias }));

            ProcessStaticMethods(result, name);
        }

        /// <summary>
        /// Adds an object path to tables, views and table-valued functions, table variables on the
        /// raw name, and a schema path built by AddFilterConditionForSchema.
        /// </summary>
        internal static void ProcessMergeTargetObject(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            result.AddLoadedSubHintType(new[] { HintType.LinkedServer, HintType.Database, HintType.Schema, HintType.Table, HintType.View, HintType.TableValuedFunction});

            List<BitSet> types = new List<BitSet>
                        {
                            new BitSet(new int[] {(int)HintType.LinkedServer}),
                            new BitSet(new int[] {(int)HintType.Database}),
                            new BitSet(new int[] {(int)HintType.Schema}),
                            new BitSet(new int[] {(int)HintType.Table, (int)HintType.View, (int)HintType.TableValuedFunction})
                        };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));

            result.Filter.Add(new FilterCondition(name, new[] { HintType.TableVariable }));

            types = new List<BitSet>
                        {
                            new BitSet(new int[] {(int)HintType.Database}),
                            new BitSet(new int[] {(int)HintType.Schema}),
                        };
            // Schema builder trace for the part "d": the part fills the database slot, so it
            // yields Schema in database d. With name null it returns unqualified Database and
            // Schema conditions.
            result.Filter.AddRange(AddFilterConditionForSchema(name, types, serverName, currentDatabase));
        }

        /// <summary>
        /// Four-level path ending in scalar functions, variables on the raw name and, when
        /// unqualified, static methods.
        /// </summary>
        internal static void ProcessInsertValues(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            var types = new List<BitSet>
                                     {
                                         new BitSet(new int[] {(int)HintType.LinkedServer}),
                                         new BitSet(new int[] {(int)HintType.Database}),
                                         new BitSet(new int[] {(int)HintType.Schema}),
                                         new BitSet(new int[] {(int)HintType.ScalarFunction}),
                                     };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
            result.Filter.Add(new FilterCondition(name, new[] { HintType.Variable }));
            ProcessStaticMethods(result, name);
        }

        /// <summary>
        /// Marks seven sub hint types as loaded and adds a path to tables and views. Also adds
        /// raw-name table variables and local aliases, and a FromDataSourceHintProcessor.
        /// </summary>
        internal static void ProcessFromDataSource(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            result.AddLoadedSubHintType(new[]{HintType.Schema, HintType.Table, HintType.View, HintType.Synonym, HintType.Database, HintType.Column, HintType.LocalAlias});

            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new int[] {(int)HintType.LinkedServer}),
                                         new BitSet(new int[] {(int)HintType.Database}),
                                         new BitSet(new int[] {(int)HintType.Schema}),
                                         new BitSet(new int[] {(int)HintType.Table, (int)HintType.View}),

                                     };
            result.Filter.AddRange(AutoCompleteHelper.AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
            result.Filter.Add(new FilterCondition(name, new[] { HintType.TableVariable }));
            result.Filter.Add(new FilterCondition(name, new[] { HintType.LocalAlias }));
            result.AddHintProcessor(new FromDataSourceHintProcessor(result));
        }

        /// <summary>
        /// Builds three paths with one list variable: a column path, a Method path and a
        /// Database.Schema.ScalarFunction object path. Then adds keywords and local aliases on the
        /// raw name.
        /// </summary>
        internal static void ProcessUpdateSet(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types = new List<BitSet>
                        {
                            new BitSet(new int[] {(int)HintType.Database}),
                            new BitSet(new int[] {(int)HintType.Schema}),
                            new BitSet(new int[] {(int)HintType.Table, (int)HintType.TableVariable, (int)HintType.View}),
                            new BitSet(new int[] {(int)HintType.Column})
                        };
            result.Filter.AddRange(AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));
            types = new List<BitSet>
                                     {
                                         new BitSet(new int[] {(int)HintType.Table, (int)HintType.TableVariable, (int)HintType.View}),
                                         new BitSet(new int[] {(int)HintType.Column, (int)HintType.Variable}),
                                         new BitSet(new int[] {(int)HintType.Method})
                                     };
            result.Filter.AddRange(AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));
            // Each builder finishes reading this list before it returns a fully built list, taking
            // only individual BitSet entries from it. Clearing and refilling the list afterwards
            // therefore does not alter conditions already added.
            types.Clear();
            types.Add(new BitSet(new int[] {(int)HintType.Database}));
            types.Add(new BitSet(new int[] {(int)HintType.Schema}));
            types.Add(new BitSet(new int[] {(int)HintType.ScalarFunction}));
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
            result.Filter.Add(new FilterCondition(name, new[] { HintType.Keyword }));
            result.Filter.Add(new FilterCondition(name, new[] { HintType.LocalAlias }));

            ProcessStaticMethods(result, name);
        }

        /// <summary>
        /// Schemas are matched on the raw name only.
        /// </summary>
        internal static void ProcessAlterSchema(Types.Filter.Filter filter, ObjectName name)
        {
            filter.Add(new FilterCondition(name, new[] { HintType.Schema }));
        }

        /// <summary>
        /// Schema-then-object path for the eight listed kinds, applied to a bare Filter.
        /// </summary>
        internal static void ProcessAlterSchemaTransfer(Types.Filter.Filter filter, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types;
            types = new List<BitSet>
                        {
                            new BitSet(new int[] {(int)HintType.Schema}),
                            new BitSet(new int[]
                                           {
                                               (int)HintType.Table,
                                               (int)HintType.View,
                                               (int)HintType.Aggregate,
                                               (int)HintType.Procedure,
                                               (int)HintType.ScalarFunction,
                                               (int)HintType.Synonym,
                                               (int)HintType.TableValuedFunction,
                                               (int)HintType.Trigger
                                           }),

                        };
            filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Database-then-Schema path through the schema builder. A single part is read as the
        /// database, and with name null both levels are offered unqualified.
        /// </summary>
        internal static void ProcessCreateTable(Types.Filter.Filter filter, string serverName, string currentDatabase, ObjectName name)
        {
            List<BitSet> types;
            types = new List<BitSet>
                        {
                            new BitSet(new int[] {(int)HintType.Database}),
                            new BitSet(new int[] {(int)HintType.Schema})
                        };
            filter.AddRange(AddFilterConditionForSchema(name, types, serverName, currentDatabase));
        }

        /// <summary>
        /// Passes Keyword and SystemAggregate as a two-level path. With name null both are offered
        /// unqualified; a single part is stored in the schema slot and paired with SystemAggregate.
        /// </summary>
        internal static void ProcessCreateTableAs(Types.Filter.Filter filter, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types;
            #region
            types = new List<BitSet>
                        {
                            new BitSet(new int[] {(int)HintType.Keyword}),
                            new BitSet(new int[] {(int)HintType.SystemAggregate}),
                        };
            #endregion
            filter.AddRange(AutoCompleteHelper.AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// One-level Schema path through the schema builder, which yields a condition only when
        /// name is null.
        /// </summary>
        internal static void ProcessCreateObj(Types.Filter.Filter filter, string serverName, string currentDatabase, ObjectName name)
        {
            List<BitSet> types;
            types = new List<BitSet>
                        {
                            new BitSet(new int[] {(int)HintType.Schema}),
                         };
            filter.AddRange(AddFilterConditionForSchema(name, types, serverName, currentDatabase));
        }

        /// <summary>
        /// Database.Schema.Table path. Unlike ProcessDropTable, no not-system list or loaded sub
        /// hint types are involved.
        /// </summary>
        internal static void ProcessAlterTable(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new int[] {(int)HintType.Database}),
                                         new BitSet(new int[] {(int)HintType.Schema}),
                                         new BitSet(new int[] {(int)HintType.Table}),
                                     };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Schema-then-DataType path on a bare Filter.
        /// </summary>
        internal static void ProcessColumnType(Types.Filter.Filter filter, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types;
            types = new List<BitSet>
                        {
                            new BitSet(new int[] {(int)HintType.Schema}),
                            new BitSet(new int[] {(int)HintType.DataType})
                        };
            filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Same Database.Schema.Table path as ProcessAlterTable, applied directly to a Filter.
        /// </summary>
        internal static void ProcessAlterTableReferencedTable(Types.Filter.Filter filter, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types = new List<BitSet>
                        {
                            new BitSet(new int[] {(int)HintType.Database}),
                            new BitSet(new int[] {(int)HintType.Schema}),
                            new BitSet(new int[] {(int)HintType.Table})
                        };
            filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        internal static void ProcessAlterTableEnableConstraint(Types.Filter.Filter filter, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types = new List<BitSet>();
            filter.AddRange(AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// One-level Trigger path, so triggers are offered only while name is null.
        /// </summary>
        internal static void ProcessAlterTableEnableTrigger(Types.Filter.Filter filter, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types = new List<BitSet>
                        {
                            new BitSet(new int[] { (int)HintType.Trigger})
                        };
            filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Runs the default-expression setup first, so a check expression gets scalar functions and
        /// static methods plus an extra Alias.Column path.
        /// </summary>
        internal static void ProcessConstraintCheckExpression(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            ProcessConstraintDefaultExpression(result, serverName, currentDatabase, defaultSchema, name);

            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new int[] {(int)HintType.LocalAlias}),
                                         new BitSet(new int[] {(int)HintType.Column}),
                                     };
            result.Filter.AddRange(AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Schema-then-ScalarFunction path, with static methods for an unqualified position.
        /// </summary>
        internal static void ProcessConstraintDefaultExpression(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            result.AddLoadedSubHintType(new []{HintType.ScalarFunction});

            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new int[] {(int)HintType.Schema}),
                                         new BitSet(new int[] {(int)HintType.ScalarFunction})
                                     };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
            ProcessStaticMethods(result, name);
        }

        /// <summary>
        /// Schema-then-XmlSchemaCollection path; nothing is marked loaded.
        /// </summary>
        internal static void ProcessAlterXmlSchemaCollection(HintCollection hintCollection, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new int[] {(int)HintType.Schema}),
                                         new BitSet(new int[] {(int)HintType.XmlSchemaCollection})
                                     };
            hintCollection.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Database.Schema path ending in tables and views, on a bare Filter.
        /// </summary>
        internal static void ProcessEnableTriggerOnObject(Types.Filter.Filter filter, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types = new List<BitSet>
                        {
                            new BitSet(new int[] {(int)HintType.Database}),
                            new BitSet(new int[] {(int)HintType.Schema}),
                            new BitSet(new int[] {(int)HintType.Table, (int)HintType.View}),
                        };
            filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Database.Schema.Table path on a bare Filter.
        /// </summary>
        internal static void ProcessTruncateTable(Types.Filter.Filter filter, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types = new List<BitSet>
                        {
                            new BitSet(new int[] {(int)HintType.Database}),
                            new BitSet(new int[] {(int)HintType.Schema}),
                            new BitSet(new int[] {(int)HintType.Table}),
                        };
            filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Two separate raw-name conditions: one for variables and one for table variables.
        /// </summary>
        internal static void ProcessVariable(Types.Filter.Filter filter, ObjectName name)
        {
            filter.Add(new FilterCondition(name, new[] { HintType.Variable }));
            filter.Add(new FilterCondition(name, new[] { HintType.TableVariable }));
        }

        /// <summary>
        /// Adds a FilterConditionUserVariables; several methods here also add one directly.
        /// </summary>
        internal static void ProcessUserVariable(Types.Filter.Filter filter)
        {
            filter.Add(new FilterConditionUserVariables());
        }

        /// <summary>
        /// One-level LinkedServer path, so linked servers are offered only while name is null.
        /// </summary>
        internal static void ProcessExecuteLinkedServerOption(Types.Filter.Filter filter, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types = new List<BitSet>
                        {
                            new BitSet(new int[] {(int)HintType.LinkedServer}),
                        };
            filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Marks thirteen kinds as loaded. Adds a five-level sub-object path whose object level
        /// holds nine kinds and whose last level is Column.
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
                                         new BitSet(new int[] {(int)HintType.LinkedServer}),
                                         new BitSet(new int[] {(int)HintType.Database}),
                                         new BitSet(new int[] {(int)HintType.Schema}),
                                         new BitSet(new int[]
                                                        {
                                                            (int)HintType.Table,
                                                            (int)HintType.View,
                                                            (int)HintType.Procedure,
                                                            (int)HintType.ScalarFunction,
                                                            (int)HintType.Aggregate,
                                                            (int)HintType.TableValuedFunction,
                                                            (int)HintType.Synonym,
                                                            (int)HintType.DataType,
                                                            (int)HintType.Queue
                                                        }),
                                         new BitSet(new int[] {(int)HintType.Column}),
                                     };
            // As in ProcessSelectList, a single part yields Column under that object, the object
            // kinds in that schema, Schema in that database and Database on that server.
            result.Filter.AddRange(AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Four-level path ending in scalar functions, variables on the raw name and static methods
        /// when unqualified. ProcessPrintExpression and ProcessReturnExpression have the same body.
        /// </summary>
        internal static void ProcessTopExpression(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            result.AddLoadedSubHintType(new[]
                                            {
                                                HintType.LinkedServer,
                                                HintType.Database,
                                                HintType.Schema,
                                                HintType.ScalarFunction,
                                                HintType.Variable, 
                                            });
            List<BitSet> types = new List<BitSet>
                        {
                            new BitSet(new int[] {(int)HintType.LinkedServer}),
                            new BitSet(new int[] {(int)HintType.Database}),
                            new BitSet(new int[] {(int)HintType.Schema}),
                            new BitSet(new int[] {(int)HintType.ScalarFunction}),
                        };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
            result.Filter.Add(new FilterCondition(name, new[] { HintType.Variable }));
            ProcessStaticMethods(result, name);
        }



        /// <summary>
        /// Same conditions as ProcessTopExpression.
        /// </summary>
        internal static void ProcessPrintExpression(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            result.AddLoadedSubHintType(new[]
                                            {
                                                HintType.LinkedServer,
                                                HintType.Database,
                                                HintType.Schema,
                                                HintType.ScalarFunction,
                                                HintType.Variable,
                                            });
            List<BitSet> types = new List<BitSet>
                        {
                            new BitSet(new int[] {(int)HintType.LinkedServer}),
                            new BitSet(new int[] {(int)HintType.Database}),
                            new BitSet(new int[] {(int)HintType.Schema}),
                            new BitSet(new int[] {(int)HintType.ScalarFunction}),
                        };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
            result.Filter.Add(new FilterCondition(name, new[] { HintType.Variable }));
            ProcessStaticMethods(result, name);
        }
        
        /// <summary>
        /// Marks two groups of sub hint types as loaded, then puts all thirteen kinds into one
        /// FilterCondition on the raw name instead of a level path. No qualifier is split and no
        /// defaults are filled in.
        /// </summary>
        internal static void ProcessRevokeGrantOnObject(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            #region
            HintType[] hints = new HintType[]
                                   {
                                       HintType.Schema,
                                       HintType.Table
                                   };
            result.AddLoadedSubHintType(hints);
            #endregion

            #region
            hints = new HintType[]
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
                                   };
            result.AddLoadedSubHintType(hints);
            #endregion
            #region
            List<HintType> hintTypes = new List<HintType>();
            hintTypes.Add(HintType.LinkedServer);
            hintTypes.Add(HintType.Database);
            hintTypes.Add(HintType.Schema);
            hintTypes.AddRange(new []
                                   {
                                       HintType.Table,
                                       HintType.View,
                                       HintType.Procedure,
                                       HintType.ScalarFunction,
                                       HintType.Aggregate,
                                       HintType.TableValuedFunction,
                                       HintType.Synonym,
                                       HintType.DataType,
                                       HintType.Queue
                                   });
            hintTypes.Add(HintType.Column);
            result.Filter.Add(new FilterCondition(name, hintTypes));
            #endregion
        }

        /// <summary>
        /// When name is non-null, MoveRight is applied to a clone of it, and that clone gets its
        /// own condition, added before the condition for name as given. Both conditions use the
        /// same list of Schema, Table, View and Column. With name null only the second condition is
        /// added.
        /// </summary>
        internal static void ProcessRevokePermissionColumn(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            ObjectName nameSchemaColumn = null;
            if (name != null)
            {
                nameSchemaColumn = name.Clone();
                nameSchemaColumn.MoveRight();
            }
            #region
            HintType[] hints = new HintType[]
                                   {
                                       HintType.Schema,
                                       HintType.View,
                                       HintType.Table,
                                       HintType.Column
                                   };
            result.AddLoadedSubHintType(hints);
            #endregion
            List<HintType> hintTypes = new List<HintType>
                                           {
                                               HintType.Schema
                                           };
            hintTypes.AddRange(new[]
                                   {
                                       HintType.Table,
                                       HintType.View
                                   });
            hintTypes.Add(HintType.Column);
            if (nameSchemaColumn != null)
            {
                result.Filter.Add(new FilterCondition(nameSchemaColumn, hintTypes));
            }
            result.Filter.Add(new FilterCondition(name, hintTypes));
        }

        /// <summary>
        /// Schema-then-given-kind path; the kind is marked loaded.
        /// </summary>
        internal static void ProcessObjectOnSchema(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name, HintType type)
        {
            List<BitSet> types = new List<BitSet>
                        {
                            new BitSet(new int[] {(int)HintType.Schema}),
                            new BitSet(new int[] {(int)type}),
                        };
            result.AddLoadedSubHintType(type);
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Same body as ProcessTopExpression.
        /// </summary>
        internal static void ProcessReturnExpression(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            result.AddLoadedSubHintType(new[]
                                            {
                                                HintType.LinkedServer,
                                                HintType.Database,
                                                HintType.Schema,
                                                HintType.ScalarFunction,
                                                HintType.Variable,
                                            });
            List<BitSet> types = new List<BitSet>
                        {
                            new BitSet(new int[] {(int)HintType.LinkedServer}),
                            new BitSet(new int[] {(int)HintType.Database}),
                            new BitSet(new int[] {(int)HintType.Schema}),
                            new BitSet(new int[] {(int)HintType.ScalarFunction}),
                        };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
            result.Filter.Add(new FilterCondition(name, new[] { HintType.Variable }));
            ProcessStaticMethods(result, name);
        }

        /// <summary>
        /// Same conditions as ProcessTopExpression, with the path list built inline.
        /// </summary>
        internal static void ProcessWhileCondition(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            result.AddLoadedSubHintType(new[]
                                            {
                                                HintType.LinkedServer,
                                                HintType.Database,
                                                HintType.Schema,
                                                HintType.ScalarFunction,
                                                HintType.Variable,
                                            });
            var filter = result.Filter;
            filter.AddRange(AddFilterConditionForObject(name, new List<BitSet>
                                                                  {
                                                                        new BitSet(new int[] {(int)HintType.LinkedServer}),
                                                                        new BitSet(new int[] {(int)HintType.Database}),
                                                                        new BitSet(new int[] {(int)HintType.Schema}),
                                                                        new BitSet(new int[] {(int)HintType.ScalarFunction}),
                                                                  }, serverName, currentDatabase, defaultSchema));
            filter.Add(new FilterCondition(name, new[] { HintType.Variable }));
            ProcessStaticMethods(result, name);
        }

        /// <summary>
        /// Three-level Database.Schema.ScalarFunction path with no LinkedServer level. Also adds
        /// variables on the raw name and static methods when unqualified.
        /// </summary>
        internal static void ProcessIfCondition(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            result.AddLoadedSubHintType(new[]{HintType.Database, HintType.Schema, HintType.ScalarFunction});
            result.Filter.AddRange(AddFilterConditionForObject(name, new List<BitSet>
                                                                          {
                                                                              new BitSet(new int[] {(int)HintType.Database}),
                                                                              new BitSet(new int[] {(int)HintType.Schema}),
                                                                              new BitSet(new int[] {(int)HintType.ScalarFunction}),
                                                                          }
                                                                      , serverName, currentDatabase, defaultSchema));
            result.Filter.Add(new FilterCondition(name, new[] { HintType.Variable }));
            ProcessStaticMethods(result, name);
        }

        /// <summary>
        /// Cursors and cursor variables, each in its own raw-name condition.
        /// </summary>
        internal static void ProcessAnyCursor(HintCollection result, ObjectName name)
        {
            result.Filter.Add(new FilterCondition(name, new[] { HintType.Cursor }));
            result.Filter.Add(new FilterCondition(name, new[] { HintType.CursorVariable }));
        }

        /// <summary>
        /// Adds user variables only.
        /// </summary>
        internal static void ProcessFetchInto(HintCollection result)
        {
            result.Filter.Add(new FilterConditionUserVariables());
        }

        internal static void ProcessCreateSequenceName(HintCollection result, ObjectName name)
        {
            // Any typed qualifier ends the method, so the Schema condition below is only ever
            // built with a null name.
            if (name != null)
            {
                return;
            }
            result.Filter.Add(new FilterCondition(name, new[] { HintType.Schema }));
        }

        /// <summary>
        /// Schema-then-DataType path with DataType marked loaded.
        /// ProcessExecuteWithResultSetsAsType and ProcessExecuteWithResultSetsColumnType add the
        /// same conditions.
        /// </summary>
        internal static void ProcessCreateSequenceAsType(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            result.AddLoadedSubHintType(new[] { HintType.DataType });
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new int[] {(int)HintType.Schema}),
                                         new BitSet(new int[] {(int)HintType.DataType}) 
                                     };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Schema-then-Sequence path with Sequence marked loaded.
        /// </summary>
        internal static void ProcessAlterSequenceName(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            result.AddLoadedSubHintType(new[] { HintType.Sequence });
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new int[] {(int)HintType.Schema}), 
                                         new BitSet(new int[] {(int)HintType.Sequence})
                                     };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Schema-then-XmlSchemaCollection path with that kind marked loaded.
        /// </summary>
        internal static void ProcessMessageTypeSchemaCollectionName(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            result.AddLoadedSubHintType(new[] { HintType.XmlSchemaCollection });
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new int[] {(int)HintType.Schema}), 
                                         new BitSet(new int[] {(int)HintType.XmlSchemaCollection})
                                     };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Adds both a sub-object path for table columns and an object path for sequences, so one
        /// qualifier can match either.
        /// </summary>
        internal static void ProcessNextValueFor(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new int[] {(int)HintType.Database}),
                                         new BitSet(new int[] {(int)HintType.Schema}),
                                         new BitSet(new int[] {(int)HintType.Table}),
                                         new BitSet(new int[] {(int)HintType.Column})
                                     };
            result.Filter.AddRange(AddFilterConditionForSubObject(name, types, serverName, currentDatabase, defaultSchema));
            result.AddLoadedSubHintType(HintType.Column);
            types = new List<BitSet>
                                     {
                                         new BitSet(new int[] {(int)HintType.Database}),
                                         new BitSet(new int[] {(int)HintType.Schema}),
                                         new BitSet(new int[] {(int)HintType.Sequence})
                                     };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Database.Schema.Table path with Schema and Table marked loaded.
        /// </summary>
        internal static void ProcessSelectInto(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            result.AddLoadedSubHintType(new[] { HintType.Schema, HintType.Table });
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new int[] {(int)HintType.Database}),
                                         new BitSet(new int[] {(int)HintType.Schema}),
                                         new BitSet(new int[] {(int)HintType.Table})
                                     };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Same conditions as ProcessCreateSequenceAsType.
        /// </summary>
        internal static void ProcessExecuteWithResultSetsAsType(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            result.AddLoadedSubHintType(new[] { HintType.DataType });
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new int[] {(int)HintType.Schema}), 
                                         new BitSet(new int[] {(int)HintType.DataType})
                                     };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Database.Schema path ending in tables, views and table-valued functions.
        /// </summary>
        internal static void ProcessExecuteWithResultSetsAsObject(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            result.AddLoadedSubHintType(new[] { HintType.Schema, HintType.Table, HintType.View, HintType.TableValuedFunction });
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new int[] {(int)HintType.Database}),
                                         new BitSet(new int[] {(int)HintType.Schema}), 
                                         new BitSet(new int[] {(int)HintType.Table, (int)HintType.View, (int)HintType.TableValuedFunction})
                                     };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        internal static void ProcessExecuteWithResultSetsColumnType(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            result.AddLoadedSubHintType(new[] { HintType.DataType });
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new int[] {(int) HintType.Schema}),
                                         new BitSet(new int[] {(int) HintType.DataType})
                                     };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Database.Schema.Queue path with Queue marked loaded.
        /// </summary>
        internal static void ProcessAlterQueue(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            result.AddLoadedSubHintType(new[] { HintType.Queue });
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new int[] {(int)HintType.Database}), 
                                         new BitSet(new int[] {(int)HintType.Schema}),
                                         new BitSet(new int[] {(int)HintType.Queue})
                                     };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        /// <summary>
        /// Database.Schema.Procedure path with Procedure marked loaded.
        /// </summary>
        internal static void ProcessAlterQueueProcedure(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            result.AddLoadedSubHintType(new[] { HintType.Procedure });
            List<BitSet> types = new List<BitSet>
                                     {
                                         new BitSet(new int[] {(int)HintType.Database}), 
                                         new BitSet(new int[] {(int)HintType.Schema}),
                                         new BitSet(new int[] {(int)HintType.Procedure})
                                     };
            result.Filter.AddRange(AddFilterConditionForObject(name, types, serverName, currentDatabase, defaultSchema));
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Turns a typed qualifier into filter conditions for a path whose last level is a
        /// sub-object, such as a column, under an object. types lists the levels outermost first.
        /// Each pass i assumes the typed parts end one slot further out: i = 0 treats the last part
        /// as the object Name, i = 1 as the schema, and so on. The rebuilt ObjectName is paired
        /// with the level counted from the end.
        /// </summary>
        internal static IEnumerable<IFilterCondition> AddFilterConditionForSubObject(ObjectName name, List<BitSet> types, string server, string database, string defaultSchema)
        {
            List<IFilterCondition> result = new List<IFilterCondition>();
            // With no name, every level is returned as an unqualified condition.
            if (name != null)
            {
                // An empty final entry is dropped, so it does not take a slot.
                List<string> splittedNames = ObjectNameHelper.SplitByNames(name, name.Inputed);
                if (splittedNames.Count > 0 && string.IsNullOrEmpty(splittedNames[splittedNames.Count - 1]))
                {
                    splittedNames.RemoveAt(splittedNames.Count - 1);
                }

                // One pass per level not already covered by the parts. When there are as many
                // parts as levels, or more, no condition is returned. With zero parts the passes
                // run, but none sets nextTypeIndex, so the result is empty.
                for (int i = 0; i < types.Count - splittedNames.Count; i++)
                {
                    // Each pass starts from a fresh ObjectName with Inputed 0, copying only
                    // HasEmpty from name.
                    ObjectName objectName = new ObjectName {Inputed = 0, HasEmpty = name.HasEmpty};
                    // prefilledCount counts the outer positions to the left of the typed parts.
                    // For five levels and one part at i = 0, it is 3.
                    int prefilledCount = types.Count - splittedNames.Count - i - 1;
                    for (int p = 0; p < prefilledCount; p++)
                    {
                        // Positions get defaults by distance from the end: types.Count - 3 gets
                        // defaultSchema, - 4 gets database, - 5 gets server. Positions further
                        // out, such as the first level of a six-level path, stay empty.
                        if (p == types.Count - 3)
                        {
                            objectName.SchemaName = defaultSchema;
                        }
                        else if (p == types.Count - 4)
                        {
                            objectName.DatabaseName = database;
                        }
                        else if (p == types.Count - 5)
                        {
                            objectName.ServerName = server;
                        }
                    }
                    int nextTypeIndex;
                    // Fills the typed parts into the slots and reports the level the rebuilt name
                    // selects, or -1 when no part reached a slot.
                    InitializeObjetName(types, server, database, defaultSchema, splittedNames, i, objectName, out nextTypeIndex);

                    // Passes that reach no slot add nothing, which is why the outer levels of
                    // paths longer than the four slots are reachable only when unqualified.
                    if (nextTypeIndex != -1)
                    {
                        result.Add(new FilterCondition(objectName, types[nextTypeIndex]));
                    }
                }
            }
            else
            {
                foreach (BitSet bitSet in types)
                {
                    result.Add(new FilterCondition(null, bitSet));
                }
            }
            return result;
        }

        internal static IEnumerable<IFilterCondition> AddFilterConditionForObject(ObjectName name, List<BitSet> types, string server, string database, string defaultSchema)
        {
            // Plain variant: an empty not-system list, so only ordinary FilterConditions are
            // produced.
            return AddFilterConditionForObject(name, types, server, database, defaultSchema, new HintType[0]);
        }

        /// <summary>
        /// Object counterpart of AddFilterConditionForSubObject. The last level is the object
        /// itself, so the innermost typed part goes to the schema slot, the one before it to
        /// database and the one before that to server. Each pass i shifts that reading one slot
        /// outward. When notSystemHintTypes is non-empty, a FilterConditionNotSystemObjects
        /// carrying that list replaces every plain condition.
        /// </summary>
        internal static IEnumerable<IFilterCondition> AddFilterConditionForObject(ObjectName name, List<BitSet> types, string server, string database, string defaultSchema, ICollection<HintType> notSystemHintTypes)
        {
            List<IFilterCondition> result = new List<IFilterCondition>();
            if (name != null)
            {
                // Same splitting and trimming of a trailing empty entry as the sub-object builder.
                List<string> splittedNames = ObjectNameHelper.SplitByNames(name, name.Inputed);
                if (splittedNames.Count > 0 && string.IsNullOrEmpty(splittedNames[splittedNames.Count - 1]))
                {
                    splittedNames.RemoveAt(splittedNames.Count - 1);
                }

                // Runs types.Count minus the part count passes. With one level and one part, or
                // with two parts on a two-level path, it does not run at all.
                for (int i = 0; i < types.Count - splittedNames.Count; i++)
                {
                    ObjectName objectName = new ObjectName {Inputed = 0, HasEmpty = name.HasEmpty};
                    // Outer positions are prefilled by distance from the end: types.Count - 2
                    // takes defaultSchema, - 3 takes database and - 4 takes server. For four
                    // levels and one part at i = 0, prefilledCount is 2, so position 0 gets server
                    // and position 1 gets database.
                    int prefilledCount = types.Count - splittedNames.Count - i - 1;
                    for (int p = 0; p < prefilledCount; p++)
                    {
                        if (p == types.Count - 2)
                        {
                            objectName.SchemaName = defaultSchema;
                        }
                        else if (p == types.Count - 3)
                        {
                            objectName.DatabaseName = database;
                        }
                        else if (p == types.Count - 4)
                        {
                            objectName.ServerName = server;
                        }
                    }

                    int nextTypeIndex = -1;
                    // Walks the parts from innermost to outermost, and p - i selects the slot. For
                    // i = 0 the last part lands in schema. For i = 1 the schema test can never
                    // hold, so the last part lands in database instead.
                    for (int p = splittedNames.Count - 1; p >= 0; p--)
                    {
                        if (p - i == splittedNames.Count - 1)
                        {
                            // An empty part falls back to defaultSchema. Inputed becomes 3 and the
                            // last level is selected; because this slot is visited first, the
                            // later branches keep both values.
                            objectName.SchemaName = string.IsNullOrEmpty(splittedNames[p]) ? defaultSchema : splittedNames[p];
                            objectName.Inputed = 3;
                            nextTypeIndex = types.Count - 1;
                        }
                        else if (p - i == splittedNames.Count - 2)
                        {
                            // An empty part falls back to database. Inputed 2 and level
                            // types.Count - 2 are taken only if no inner slot was filled.
                            objectName.DatabaseName = string.IsNullOrEmpty(splittedNames[p]) ? database : splittedNames[p];
                            if (objectName.Inputed == 0)
                            {
                                objectName.Inputed = 2;
                            }
                            if (nextTypeIndex == -1)
                            {
                                nextTypeIndex = types.Count - 2;
                            }
                        }
                        else if (p - i == splittedNames.Count - 3)
                        {
                            // Server slot: an empty part falls back to server. Inputed 1 and level
                            // types.Count - 3 are taken only when nothing inner was set.
                            objectName.ServerName = string.IsNullOrEmpty(splittedNames[p]) ? server : splittedNames[p];
                            if (objectName.Inputed == 0)
                            {
                                objectName.Inputed = 1;
                            }
                            if (nextTypeIndex == -1)
                            {
                                nextTypeIndex = types.Count - 3;
                            }
                        }
                    }
                    // Copies the linked-server flag from name onto each rebuilt name.
                    objectName.IsLinkedServer = name.IsLinkedServer;
                    if (nextTypeIndex != -1)
                    {
                        // The not-system list decides the condition class; both classes receive
                        // the rebuilt name and the chosen level.
                        if (notSystemHintTypes.Count > 0)
                        {
                            result.Add(new FilterConditionNotSystemObjects(objectName, types[nextTypeIndex], notSystemHintTypes));
                        }
                        else
                        {
                            result.Add(new FilterCondition(objectName, types[nextTypeIndex]));
                        }
                    }
                }
            }
            else
            {
                foreach (BitSet bitSet in types)
                {
                    // Unqualified case: one condition per level, with the same class choice as
                    // above.
                    result.Add(notSystemHintTypes.Count > 0 ? (IFilterCondition)new FilterConditionNotSystemObjects(null, bitSet, notSystemHintTypes) : new FilterCondition(null, bitSet));
                }
            }
            return result;
        }

        /// <summary>
        /// Schema-level builder: the last level is the schema, so the innermost typed part fills
        /// the database slot and the one before it fills the server slot. Passes, prefill and the
        /// no-slot rule follow AddFilterConditionForObject, with prefill offsets types.Count - 2
        /// for database and - 3 for server. Only plain FilterConditions are produced.
        /// </summary>
        internal static IEnumerable<IFilterCondition> AddFilterConditionForSchema(ObjectName name, List<BitSet> types, string server, string database)
        {
            List<IFilterCondition> result = new List<IFilterCondition>();
            if (name != null)
            {
                List<string> splittedNames = ObjectNameHelper.SplitByNames(name, name.Inputed);
                if (splittedNames.Count > 0 && string.IsNullOrEmpty(splittedNames[splittedNames.Count - 1]))
                {
                    splittedNames.RemoveAt(splittedNames.Count - 1);
                }

                for (int i = 0; i < types.Count - splittedNames.Count; i++)
                {
                    ObjectName objectName = new ObjectName {Inputed = 0, HasEmpty = name.HasEmpty};
                    int prefilledCount = types.Count - splittedNames.Count - i - 1;
                    for (int p = 0; p < prefilledCount; p++)
                    {
                        if (p == types.Count - 2)
                        {
                            objectName.DatabaseName = database;
                        }
                        else if (p == types.Count - 3)
                        {
                            objectName.ServerName = server;
                        }
                    }

                    int nextTypeIndex = -1;
                    for (int p = splittedNames.Count - 1; p >= 0; p--)
                    {
                        // For types [Database, Schema] and the parts ["srv","db"], the pass count
                        // is 0, so nothing is returned. With the parts ["db"], one pass sets
                        // DatabaseName db and Inputed 2 and selects Schema.
                        if (p - i == splittedNames.Count - 1)
                        {
                            objectName.DatabaseName = string.IsNullOrEmpty(splittedNames[p]) ? database : splittedNames[p];
                            objectName.Inputed = 2;
                            nextTypeIndex = types.Count - 1;
                        }
                        else if (p - i == splittedNames.Count - 2)
                        {
                            objectName.ServerName = string.IsNullOrEmpty(splittedNames[p]) ? server : splittedNames[p];
                            if (objectName.Inputed == 0)
                            {
                                objectName.Inputed = 1;
                            }
                            if (nextTypeIndex == -1)
                            {
                                nextTypeIndex = types.Count - 2;
                            }
                        }
                    }
                    if (nextTypeIndex != -1)
                    {
                        result.Add(new FilterCondition(objectName, types[nextTypeIndex]));
                    }
                }
            }
            else
            {
                // Unqualified case: each level becomes a FilterCondition with a null name. Cast
                // only widens the element type for AddRange.
                result.AddRange(types.Select(bitSet => new FilterCondition(null, bitSet)).Cast<IFilterCondition>());
            }
            return result;
        }

        /// <summary>
        /// Maps parts onto the four sub-object slots for pass typeIndex, walking from the innermost
        /// part outward. p - typeIndex picks the slot: names.Count - 1 is Name, - 2 schema, - 3
        /// database, - 4 server. A larger typeIndex pushes every part one slot outward, and parts
        /// that land beyond the server slot are ignored.
        /// </summary>
        static void InitializeObjetName(List<BitSet> types, string server, string database, string defaultSchema, List<string> names, int typeIndex, ObjectName objectName, out int nextTypeIndex)
        {
            // Stays -1 when no part lands in a slot, which tells the caller to skip the pass.
            nextTypeIndex = -1;

            for (int p = names.Count - 1; p >= 0; p--)
            {
                if (p - typeIndex == names.Count - 1)
                {
                    // The Name slot takes the part as typed, with no default substituted, and sets
                    // Inputed 4 and the last level.
                    objectName.Name = names[p];
                    objectName.Inputed = 4;
                    nextTypeIndex = types.Count - 1;
                }
                else if (p - typeIndex == names.Count - 2)
                {
                    // The schema, database and server slots replace an empty part with the
                    // matching default. The 0 and -1 guards keep Inputed and nextTypeIndex from
                    // the innermost filled slot.
                    objectName.SchemaName = string.IsNullOrEmpty(names[p]) ? defaultSchema : names[p];
                    if (objectName.Inputed == 0)
                    {
                        objectName.Inputed = 3;
                    }
                    if (nextTypeIndex == -1)
                    {
                        nextTypeIndex = types.Count - 2;
                    }
                }
                else if (p - typeIndex == names.Count - 3)
                {
                    objectName.DatabaseName = string.IsNullOrEmpty(names[p]) ? database : names[p];
                    if (objectName.Inputed == 0)
                    {
                        objectName.Inputed = 2;
                    }
                    if (nextTypeIndex == -1)
                    {
                        nextTypeIndex = types.Count - 3;
                    }
                }
                else if (p - typeIndex == names.Count - 4)
                {
                    objectName.ServerName = string.IsNullOrEmpty(names[p]) ? server : names[p];
                    if (objectName.Inputed == 0)
                    {
                        objectName.Inputed = 1;
                    }
                    if (nextTypeIndex == -1)
                    {
                        nextTypeIndex = types.Count - 4;
                    }
                }
            }
        }

        /// <summary>
        /// Casts each kind to its integer value and builds one BitSet from them, the same encoding
        /// the inline new BitSet(new int[] {(int)...}) calls use. The kinds therefore become
        /// alternatives within a single level.
        /// </summary>
        private static BitSet HintTypesToBitSet(HintType[] hintTypes)
        {
            int[] hints = new int[hintTypes.Length];
            for (int i = 0; i < hintTypes.Length; i++)
            {
                hints[i] = (int)hintTypes[i];
            }
            return new BitSet(hints);
        }
        #endregion

        /// <summary>
        /// Determines whether given hint is wildcard
        /// </summary>
        /// <param name="hint">Hint to examine</param>
        public static bool IsHintWildcard(IHint hint)
        {
            // A type test: ColumnWildcardHint or any subclass gives true, and any other hint,
            // including null, gives false.
            if (hint is ColumnWildcardHint)
            {
                return true;
            }
            return false;
        }
    }
}
