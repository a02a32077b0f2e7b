/*
 * Reads the default values of a SQL object's parameters by parsing its body text. The constructor
 * creates a single parser, and Load reuses it for every body of the object. Load walks each parse
 * tree depth-first and offers every token to one refactor registered for the procedure-parameter
 * and function-parameter symbols. That refactor fills a dictionary through a
 * DefaultValueGlobalContext. Errors go to an optional callback and make Load return null, and
 * Dispose releases the parser.
 */
namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorParameter.DefaultValues
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using Common.GrammarParser;
    using Common.GrammarParser.Tokens;
    using Common.Refactoring.Refactors;
    using Formatting;
    using Helpers;
    using Properties;
    using RefactorTextObject;
    using Scripting;
    using GrammarLoader = SelsaRen.Common.Formatting.Helpers.GrammarLoader;

    internal class DefaultValueLoadingHelper : IDisposable
    {
        private readonly MetadataHelper m_metadataHelper;
        private readonly FormattingLogger m_logger;
        private readonly ProcessRefactoringError m_processError;
        /// <summary>
        /// Created once in the constructor and set to null by Dispose; Load must not be called
        /// after disposal.
        /// </summary>
        private Parser m_parser;

        internal DefaultValueLoadingHelper(MetadataHelper metadataHelper, IProgressInfo progressInfo, FormattingLogger logger, ProcessRefactoringError processError)
        {
            m_metadataHelper = metadataHelper;
            m_logger = logger;
            m_processError = processError;

            InitializeParser(progressInfo);
        }

        internal IDictionary<string, string> Load(SqlCommentedObject obj)
        {
            // A new dictionary for each call, so results from different objects never mix; the
            // refactor fills it with Add, which throws on a parameter name repeated under the
            // dictionary's key comparison.
            Dictionary<string, string> result = new Dictionary<string, string>(m_metadataHelper);
            // Returns null instead of partial results when any body lacks text or fails to parse.
            if (!ProcessTextObject(obj, GetRefactors(), new DefaultValueGlobalContext(result)))
            {
                return null;
            }

            return result;
        }

        /// <summary>
        /// Pre-order recursion: the refactors see a node before its children, so every token in the
        /// tree is offered to them once, and the stack depth grows with the depth of the parse
        /// tree.
        /// </summary>
        private static void InternalProcessTextObject(Token token, RefactorEntryList refactors, RefactorContext localContext, GlobalRefactorContext globalRefactorContext)
        {
            refactors.RunRefactors(token, localContext, globalRefactorContext);

            // Terminals and empty nonterminals have no children to visit.
            if (!token.IsNonterminal || token.AsNonterminal.Empty)
            {
                return;
            }

            for (int i = 0; i < token.AsNonterminal.Tokens.Length; i++)
            {
                InternalProcessTextObject(token.AsNonterminal.Tokens[i], refactors, localContext, globalRefactorContext);
            }
        }

        private bool ProcessTextObject(SqlCommentedObject obj, RefactorEntryList userRefactors, DefaultValueGlobalContext context)
        {
            // Stops before parsing when the object has no body text that can be read.
            if (!RefactorTextObjectHelper.CheckTextObjectHasBody(obj, m_metadataHelper))
            {
                ProcessError(Resource.ERROROBJECTHASNOBODYORITCANNOTBEDECRYPTED, obj.Name);
                return false;
            }

            // Each body is parsed on its own; all bodies add to the same dictionary, so a failure
            // on a later body also discards what earlier bodies collected.
            foreach (SqlBody sqlBody in obj.Bodies)
            {
                m_parser.Run(sqlBody.Body, Tokenizer.DataSource.Batch);
                // A null root after Run is treated as a parse failure, and the parser's errors are
                // passed along to the message.
                if (m_parser.RootToken == null)
                {
                    ProcessError(Resource.ERROROBJECTBODYCANNOTBEPARSED, obj.Name, m_parser.Errors);
                    return false;
                }

                // A new local context for each body holds the metadata helper; the global context
                // is shared across bodies.
                RefactorContext localContext = new RefactorContext { MetadataHelper = m_metadataHelper };
                InternalProcessTextObject(m_parser.RootToken, userRefactors, localContext, context);
            }

            return true;
        }

        private RefactorEntryList GetRefactors()
        {
            RefactorEntryList refactors = new RefactorEntryList();
            // One refactor instance serves both symbols, because its Format chooses the work by
            // the token's symbol index.
            DefaultValueLoadingRefactor refactor = new DefaultValueLoadingRefactor(m_logger);
            refactors.Add(new RefactorEntry(DefaultValueLoadingRefactor.ProcedureParameterSymbol, refactor));
            refactors.Add(new RefactorEntry(DefaultValueLoadingRefactor.FunctionParameterSymbol, refactor));
            return refactors;
        }

        private void InitializeParser(IProgressInfo progressInfo)
        {
            m_parser = new Parser(new Tokenizer(GrammarLoader.Grammar), progressInfo);
            // Sets the token mode and parser options once; every later Run reuses these settings.
            m_parser.Mode = Parser.TokenMode.Compatibility;
            m_parser.States = Parser.OptionStates.Neither
                              | Parser.OptionStates.NestedOpenComments;
            // No parser callbacks are attached; results are examined only afterwards, through
            // RootToken.
            m_parser.TokenAction = null;
            m_parser.ReductionAction = null;
            m_parser.ErrorAction = null;
            m_parser.StatementAction = null;
        }

        private void ProcessError(string format, params object[] args)
        {
            // Builds the message with the invariant culture, so the formatting does not change
            // with the machine's locale.
            ProcessError(string.Format(CultureInfo.InvariantCulture, format, args));
        }

        private void ProcessError(string errorMessage)
        {
            // Without a callback the error is dropped, and the caller sees only the null returned
            // by Load.
            if (m_processError != null)
            {
                m_processError(errorMessage);
            }
        }

        public void Dispose()
        {
            // The null check and the reset make a second Dispose call do nothing.
            if (m_parser != null)
            {
                m_parser.Dispose();
                m_parser = null;
            }
            GC.SuppressFinalize(this);
        }
    }
}
