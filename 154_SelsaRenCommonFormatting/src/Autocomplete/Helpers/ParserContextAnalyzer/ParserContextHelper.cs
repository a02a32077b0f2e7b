/*
 * Builds and serves the lookup table that autocomplete uses to tell which SQL context a statement
 * is in. The AddTemplate methods turn template scripts into entries of s_headers. Each script is
 * parsed into a grammar-parser stack. A context group splits the stack's state ids into a head,
 * which is stored with the header stack analyzer, and a tail, which is stored under that head with
 * the tail stack analyzer. Loading runs on a background thread started by StartInitializeContext,
 * and readers go through the Headers property, which starts the load if needed and then waits on
 * the loading event. The helper overloads expand prefixes, suffixes, extender lists and dotted
 * names into many scripts before they reach this pipeline.
 */
namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer
{
    #region Using directives

    using System;
    using System.Threading;
    using System.Globalization;
    using System.Collections.Generic;

    using SelsaRen.Common.Formatting.Autocomplete.Types;
    using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.Extenders;
    using SelsaRen.Common.Formatting.Intellisense.Context;
    using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.HeaderStackAnalyzers;
    using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.TailStackAnalyzers;

    using SelsaRen.Common.GrammarParser.Context;
    using SelsaRen.Common.GrammarParser.Tokens;
    using SelsaRen.Common.GrammarParser.Context.StackAnalyzers;

    using SelsaRen.Common.Formatting.Formatting.Formatters;
    using SelsaRen.Common.GrammarParser.Tokens.Keywords;
    using SelsaRen.Common.Formatting.Autocomplete.Helpers;

    #endregion

    /// <summary>
    /// Helper class which exports members for retrieving parser context by statement
    /// </summary>
    public static partial class ParserContextHelper
    {
        #region Fields

        /// <summary>
        /// The same data file name is combined below with a relative path and with a dotted
        /// namespace prefix, giving two ways to name one file.
        /// </summary>
        private const string HEADERS_FILE_NAME = "headers.dat.gz";
        private const string HEADERS_RESOURCE_FILE_NAME = @"..\..\Projects\SelsaRen.Common.Formatting\Autocomplete\Helpers\ParserContextAnalyzer\" + HEADERS_FILE_NAME;
        private const string HEADERS_RESOURCE_FULL_NAME = "SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer." + HEADERS_FILE_NAME;

        #endregion

        #region Private fields

        /// <summary>
        /// Maps a head (an array of parser state ids) to the HeaderItem holding its header analyzer
        /// and its tails. It is written only through AddToHeaders and AddToTails, and cleared by
        /// DisposeContexts.
        /// </summary>
        private static HeadersHash s_headers;
        /// <summary>
        /// A non-null value means a load has already been started, so StartInitializeContext will
        /// not start a second one.
        /// </summary>
        private static Thread s_loadingThread;

        #endregion

        #region Properties

        /// <summary>
        /// Headers
        /// </summary>
        private static HeadersHash Headers
        {
            get
            {
                // If a load is already running, s_headers may still be null while s_loadingThread
                // is set. In that case StartInitializeContext does nothing and the wait below
                // covers the running load.
                if (s_headers == null) { StartInitializeContext(); }
                // Every read blocks until the loading event is signalled, so callers never see the
                // table before the loading thread has signalled it.
                s_headerLoadingEvent.WaitOne();
                return s_headers;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets context by sql
        /// </summary>
        /// <param name="sql">Sql</param>
        /// <returns>Context by sql</returns>
        public static ParserContextDefinition GetContext(string sql)
        {
            // The outputs other than the context definition are discarded. Passing a null token
            // list tells the four-argument overload that tokens need not be collected.
            ParserStack parserStack;
            ParserContextDefinition parserContextDefinition;
            GetContext(sql, out parserStack, out parserContextDefinition, (IList<TerminalToken>)null);
            return parserContextDefinition;
        }

        /// <summary>
        /// Disposes contexts
        /// </summary>
        internal static void DisposeContexts()
        {
            // Clearing both fields lets the next Headers read or StartInitializeContext call begin
            // a fresh load, instead of finding an old thread and skipping the load.
            s_headers = null;
            s_loadingThread = null;
            GC.Collect();
        }

        /// <summary>
        /// Gets context by sql
        /// </summary>
        /// <param name="sql">Sql</param>
        /// <param name="parserStack">Parser stack</param>
        /// <param name="parserContextDefinition">Context for sql</param>
        /// <param name="tokens">All tokens in sql</param>
        internal static void GetContext(string sql, out ParserStack parserStack, out ParserContextDefinition parserContextDefinition, out IList<TerminalToken> tokens)
        {
            // A fresh list is created on each call and handed to the shared overload, which fills
            // it. The caller receives the same list instance through the out parameter.
            tokens = new List<TerminalToken>();
            GetContext(sql, out parserStack, out parserContextDefinition, tokens);
        }

        /// <summary>
        /// Maps a parser context to the kind of database object that should be offered as a hint.
        /// For example, DropUser and AlterRemoteServiceBindingUser both give HintType.User. Any
        /// context not listed falls to HintType.None.
        /// </summary>
        internal static HintType GetHintTypeByContext(ParserContext context)
        {
            switch (context)
            {
                case ParserContext.DropApplicationRole:
                case ParserContext.AlterApplicationRole:
                    return HintType.ApplicationRole;

                case ParserContext.DropCertificate:
                case ParserContext.AlterCertificate:
                case ParserContext.CreateUserForCertificate:
                    return HintType.Certificate;

                case ParserContext.DropContract:
                    return HintType.Contract;

                case ParserContext.DropCredential:
                    return HintType.Credential;

                case ParserContext.DropDefault:
                    return HintType.Default;

                case ParserContext.DropEndpoint:
                    return HintType.Endpoint;

                case ParserContext.DropLogin:
                    return HintType.Login;

                case ParserContext.DropMasterKey:
                    return HintType.MasterKey;

                case ParserContext.AlterMessageType:
                case ParserContext.DropMessageType:
                    return HintType.MessageType;

                case ParserContext.DropRemoteServiceBinding:
                    return HintType.RemoteServiceBinding;

                case ParserContext.DropRole:
                case ParserContext.AlterRole:
                    return HintType.Role;

                case ParserContext.DropRoute:
                    return HintType.Route;

                case ParserContext.DropService:
                case ParserContext.AlterService:
                    return HintType.Service;

                case ParserContext.DropStatistics:
                    return HintType.Statistics;

                case ParserContext.DropUser:
                case ParserContext.AlterRemoteServiceBindingUser:
                    return HintType.User;

                case ParserContext.DropRule:
                    return HintType.Rule;

                case ParserContext.AlterAssembly:
                    return HintType.Assembly;

                case ParserContext.AlterFulltextCatalog:
                    return HintType.FulltextCatalog;

                case ParserContext.AlterRoute:
                    return HintType.Route;

                case ParserContext.AlterPartitionFunction:
                    return HintType.PartitionFunction;

                case ParserContext.AlterPartitionScheme:
                    return HintType.PartitionScheme;

                case ParserContext.AlterPartitionSchemeFilegroup:
                    return HintType.Filegroup;

                case ParserContext.AlterRemoteServiceBinding:
                    return HintType.RemoteServiceBinding;

                case ParserContext.AlterFulltextIndexSearchPropertyList:
                    return HintType.SearchPropertyList;

                default:
                    return HintType.None;
            }
        }

        /// <summary>
        /// Starts initializing context
        /// </summary>
        internal static void StartInitializeContext()
        {
            if (s_loadingThread == null)
            {
                // The event is reset before the thread starts, so a Headers read that arrives
                // after this point waits for the new load instead of passing a signal left over
                // from an earlier one.
                s_headerLoadingEvent.Reset();

                // InitializeContexts runs at below-normal priority so that building the table
                // competes less with foreground work.
                s_loadingThread = new Thread(InitializeContexts) { Priority = ThreadPriority.BelowNormal, Name = "Loading context thread" };
                s_loadingThread.Start();
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Single-script form. The script is wrapped in a one-element array so that it follows the
        /// same group-building path as the list form.
        /// </summary>
        private static void AddTemplate(string sql, IContextExtender extender, IHeaderStackAnalyzer headerAnalyzer)
        {
            AddTemplate(new[] { sql }, extender, headerAnalyzer);
        }

        /// <summary>
        /// Without an extender, all scripts form one common group, each taking the header
        /// analyzer's context and no sub-context. With an extender, the extender decides how the
        /// scripts are grouped and what context each template gets.
        /// </summary>
        private static void AddTemplate(IEnumerable<string> scripts, IContextExtender extender, IHeaderStackAnalyzer headerAnalyzer)
        {
            IEnumerable<ContextGroupDefinition> groupDefinition;

            if (extender == null)
            {
                var templatesDefinition = new List<TemplateDefinition>();
                foreach (var script in scripts)
                {
                    templatesDefinition.Add(new TemplateDefinition(script, headerAnalyzer.Context, ParserSubContext.None));
                }
                groupDefinition = new ContextGroupDefinition[]
                {
                    new ContextGroupDefinition(templatesDefinition, ContextGroupDefinition.HeadType.Common,
                        ContextGroupDefinition.TailType.Common)
                };
            }
            else
            {
                groupDefinition = extender.GetContext(scripts, headerAnalyzer.Context);
            }


            // Each group runs in two passes. The first parses every template and records its
            // states in the group. The second computes heads and tails, so that each one is taken
            // only after the whole group's states have been registered.
            foreach (var def in groupDefinition)
            {
                var tempItems = new List<TempItem>();

                //dispose states
                def.ClearStates();

                //generate states
                foreach (var template in def.Data)
                {
                    var parserStack = GrammarParserHelper.GetStack(template.Sql, null);
                    // A script that does not parse is skipped. It contributes neither states nor a
                    // head or tail, and tempItems holds only parsed templates.
                    if (parserStack == null) { continue; }
                    var item = new TempItem();
                    item.States = parserStack.GetStateIds();
                    item.HeaderAnalyzer = headerAnalyzer;
                    item.TailAnalyzer = template.TailStackAnalyzer;

                    tempItems.Add(item);

                    def.AddStates(template.Context, template.SubContext, parserStack.GetStateIds());
                }

                //generate headers and tails
                var tempDef = def.Data.GetEnumerator();
                tempDef.Reset();
                foreach (var tempItem in tempItems)
                {
                    tempDef.MoveNext();

                    // The head and the tail come from the same state list. The head is registered
                    // first, because AddToTails only attaches a tail to a head that is already
                    // present in s_headers.
                    var head = def.GetHead(tempItem.Context, tempItem.SubContext, tempItem.States);

                    AddToHeaders(head, tempItem.HeaderAnalyzer);
                    AddToTails(head, def.GetTail(tempItem.Context, tempItem.SubContext, tempItem.States), tempItem.TailAnalyzer);
                }
            }
        }

        private static void AddTemplates(IEnumerable<string> sqls,
            IEnumerable<IContextExtender> contextExtenders, IHeaderStackAnalyzer headerStackAnalyzer)
        {
            // Empty prefix and suffix leave each script unchanged.
            AddTemplates(sqls, string.Empty, string.Empty, contextExtenders, headerStackAnalyzer);
        }

        private static void AddTemplates(IEnumerable<string> sqls, string sqlsPrefix, string sqlsSuffix,
            IEnumerable<IContextExtender> contextExtenders, IHeaderStackAnalyzer headerStackAnalyzer)
        {
            sqlsPrefix = sqlsPrefix ?? string.Empty;
            sqlsSuffix = sqlsSuffix ?? string.Empty;
            // A null extender list becomes a single null extender, which makes AddTemplate build
            // the default common group. Every extender is crossed with every script. For example,
            // prefix "EXEC ", script "p" and suffix " x" give "EXEC p x" once for each extender.
            foreach (var contextExtender in contextExtenders ?? new IContextExtender[] { null })
            {
                foreach (var sql in sqls)
                {
                    AddTemplate(sqlsPrefix + sql + sqlsSuffix, contextExtender, headerStackAnalyzer);
                }
            }
        }

        private static void AddTemplatesForCompoundObjectName(IEnumerable<string> templatesBases, uint namePartCount, IContextExtender contextExtender, IHeaderStackAnalyzer headerStackAnalyzer)
        {
            AddTemplatesForCompoundObjectName(templatesBases, null, namePartCount, contextExtender, headerStackAnalyzer);
        }

        private static void AddTemplatesForCompoundObjectName(IEnumerable<string> templatesBases, string templatesEnding, uint namePartCount, IContextExtender contextExtender, IHeaderStackAnalyzer headerStackAnalyzer)
        {
            foreach (var templatesBase in templatesBases)
            {
                AddTemplatesForCompoundObjectName(templatesBase, templatesEnding, namePartCount, contextExtender, headerStackAnalyzer);
            }
        }

        private static void AddTemplatesForCompoundObjectName(string templatesBase, uint namePartCount, IContextExtender contextExtender, IHeaderStackAnalyzer headerStackAnalyzer)
        {
            AddTemplatesForCompoundObjectName(templatesBase, null, namePartCount, contextExtender, headerStackAnalyzer);
        }

        /// <summary>
        /// Builds dotted object names of growing length. With base "DROP TABLE", no ending and a
        /// count of 2, it adds "DROP TABLE a ", "DROP TABLE a", "DROP TABLE a.a " and "DROP TABLE
        /// a.a". A count of 0 adds nothing.
        /// </summary>
        private static void AddTemplatesForCompoundObjectName(string templatesBase, string templatesEnding, uint namePartCount, IContextExtender contextExtender, IHeaderStackAnalyzer headerStackAnalyzer)
        {
            // A non-null base gets one trailing space and a non-null ending gets spaces on both
            // sides. A null value contributes nothing.
            templatesBase = templatesBase != null ? string.Format(CultureInfo.InvariantCulture, "{0} ", templatesBase) : String.Empty;
            templatesEnding = templatesEnding != null ? string.Format(CultureInfo.InvariantCulture, " {0} ", templatesEnding) : String.Empty;

            string namePart = "a";

            for (uint i = 0; i < namePartCount; i++)
            {
                var templateWithoutEnding = string.Format(CultureInfo.InvariantCulture, "{0}{1} ", templatesBase, namePart);
                var templateWithEnding = string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}", templatesBase, namePart, templatesEnding);

                AddTemplate(templateWithoutEnding, contextExtender, headerStackAnalyzer);
                AddTemplate(templateWithEnding, contextExtender, headerStackAnalyzer);

                namePart += ".a";
            }
        }

        /// <summary>
        /// Each option string is used as a suffix on both sets of execute bases, with and without
        /// an "EXEC " prefix, which gives four AddTemplates calls per option. The execute-analyzer
        /// bases use ExecuteStatementStackAnalyzer and the simple bases use SimpleStackAnalyzer,
        /// both with the given parser context. A null list adds nothing.
        /// </summary>
        private static void AddTemplatesForExecuteWithOption(IEnumerable<string> executeOptionSqls,
            IContextExtender contextExtender, ParserContext parserContext)
        {
            if (executeOptionSqls == null) { return; }
            foreach (var executeOptionBase in executeOptionSqls)
            {
                AddTemplates(s_executeOptionSqlBasesForExecuteStackAnalyzer, string.Empty, executeOptionBase, new IContextExtender[] { contextExtender },
                    new ExecuteStatementStackAnalyzer(parserContext));
                AddTemplates(s_executeOptionSqlBasesForExecuteStackAnalyzer, "EXEC ", executeOptionBase, new IContextExtender[] { contextExtender },
                    new ExecuteStatementStackAnalyzer(parserContext));

                AddTemplates(s_executeOptionSqlBasesForSimpleStackAnalyzer, string.Empty, executeOptionBase, new IContextExtender[] { contextExtender }, new SimpleStackAnalyzer(parserContext));
                AddTemplates(s_executeOptionSqlBasesForSimpleStackAnalyzer, "EXEC ", executeOptionBase, new IContextExtender[] { contextExtender }, new SimpleStackAnalyzer(parserContext));
            }
        }

        /// <summary>
        /// This follows the same four-way expansion as AddTemplatesForExecuteWithOption. Here each
        /// script also gets the default group and a SqlTypeContextExtender, because true is passed
        /// for default generation.
        /// </summary>
        private static void AddTemplatesForExecuteWithOptionWithSqlTypeContextExtenders(IEnumerable<string> executeOptionSqls, ParserContext parserContext)
        {
            if (executeOptionSqls == null) { return; }
            foreach (var executeOptionBase in executeOptionSqls)
            {
                AddTemplatesWithSqlTypeContextExtenders(s_executeOptionSqlBasesForExecuteStackAnalyzer, string.Empty, executeOptionBase, true, new ExecuteStatementStackAnalyzer(parserContext));
                AddTemplatesWithSqlTypeContextExtenders(s_executeOptionSqlBasesForExecuteStackAnalyzer, "EXEC ", executeOptionBase, true, new ExecuteStatementStackAnalyzer(parserContext));

                AddTemplatesWithSqlTypeContextExtenders(s_executeOptionSqlBasesForSimpleStackAnalyzer, string.Empty, executeOptionBase, true, new SimpleStackAnalyzer(parserContext));
                AddTemplatesWithSqlTypeContextExtenders(s_executeOptionSqlBasesForSimpleStackAnalyzer, "EXEC ", executeOptionBase, true, new SimpleStackAnalyzer(parserContext));
            }
        }

        /// <summary>
        /// The base script alone is registered as TableTypeDefinitionList. Then two column prefixes
        /// are tried: one with nothing and one with a preceding "a INT," column. Each gives a
        /// script ending in a column name "a ".
        /// </summary>
        private static void AddTemplatesForTableTypeDefinitionList(string baseScript)
        {
            AddTemplate(baseScript, null, new SimpleStackAnalyzer(ParserContext.TableTypeDefinitionList));
            foreach (var additionDefinition in new[] { String.Empty, "a INT," })
            {
                var additionalSql = string.Format(CultureInfo.InvariantCulture, "{0} {1} a ",
                    baseScript, additionDefinition);
                // Each script is registered as TableTypeDefinitionColumnType twice: once through
                // the default group and once through an ObjectNameContextExtender that is given
                // the same script followed by "INT".
                AddTemplates(new string[] { additionalSql },
                            new IContextExtender[] {
                                null,
                                new ObjectNameContextExtender(2, string.Format(CultureInfo.InvariantCulture, "{0}INT",additionalSql))
                            },
                            new SimpleStackAnalyzer(ParserContext.TableTypeDefinitionColumnType));
                // Dotted names of one and two parts placed after the column name are registered as
                // OnlyKeywords. That gives four templates for each prefix variant.
                AddTemplatesForCompoundObjectName(additionalSql, 2, null, new SimpleStackAnalyzer(ParserContext.OnlyKeywords));
            }
        }

        private static void AddTemplatesWithSqlTypeContextExtenders(IEnumerable<string> sqls, string sqlsPrefix, string sqlsSuffix,
            bool generateDefaultSqlsForSqlTypeContextExtenders, IHeaderStackAnalyzer headerStackAnalyzer)
        {
            sqlsPrefix = sqlsPrefix ?? string.Empty;
            sqlsSuffix = sqlsSuffix ?? string.Empty;
            foreach (var sql in sqls)
            {
                var s = sqlsPrefix + sql + sqlsSuffix;
                // When default generation is off, only a plain SqlTypeContextExtender is used.
                // When it is on, the script also goes through the default group (null extender)
                // and through an extender given the script plus " int". For example, "EXEC p"
                // yields an extender built with "EXEC p int".
                foreach (
                    var contextExtender in
                        !generateDefaultSqlsForSqlTypeContextExtenders
                            ? new IContextExtender[] { new SqlTypeContextExtender() }
                            : new IContextExtender[]
                            {
                                null,
                                new SqlTypeContextExtender(string.Format(CultureInfo.InvariantCulture, "{0} int", s))
                            })
                {
                    AddTemplate(s, contextExtender, headerStackAnalyzer);
                }
            }
        }

        /// <summary>
        /// The first analyzer registered for a head is kept, and later templates that produce the
        /// same head are ignored. A null head adds nothing. The method uses the field directly, not
        /// the Headers property, which waits on the loading event.
        /// </summary>
        private static void AddToHeaders(int[] head, IHeaderStackAnalyzer headerAnalyzer)
        {
            if (head == null) { return; }
            if (!s_headers.ContainsKey(head))
            {
                s_headers.Add(head, new HeaderItem(headerAnalyzer));
            }
        }

        /// <summary>
        /// A tail is stored only if it is non-empty, its analyzer has a sub-context other than
        /// None, and its head is already registered with a non-null item. The first analyzer stored
        /// for a given tail under a head is kept.
        /// </summary>
        private static void AddToTails(int[] head, int[] tail, ITailStackAnalyzer tailStackAnalyzer)
        {
            if (tail == null || head == null) { return; }
            HeaderItem headerItem;
            if (tail.Length != 0 && tailStackAnalyzer.SubContext != ParserSubContext.None
                && s_headers.TryGetValue(head, out headerItem) && headerItem != null && !headerItem.Tails.ContainsKey(tail))
            {
                headerItem.Tails.Add(tail, tailStackAnalyzer);
            }
        }

        /// <summary>
        /// Each string is registered with the SelectList context, and CaseFunctionContextExtender
        /// supplies the CASE-related grouping and sub-contexts.
        /// </summary>
        private static void GenerateCaseSubcontext(IEnumerable<String> strings)
        {
            foreach (var str in strings)
            {
                AddTemplate(InvariantFormat("{0}", str), new CaseFunctionContextExtender(), new SimpleStackAnalyzer(ParserContext.SelectList));
            }
        }

        #endregion
    }
}
