/*
 * Collects the default values declared by a routine's parameters by parsing each of its stored
 * bodies and walking the resulting token trees. Load creates the result dictionary and wraps it in
 * a DefaultValueGlobalContext. ProcessTextObject parses each body with the single parser built in
 * the constructor, and InternalProcessTextObject visits every token so the
 * DefaultValueLoadingRefactor registered by GetRefactors can add entries. A body that is missing
 * or fails to parse is reported through the error callback and makes Load return null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;
using SelsaRen.Common.Scripting;
using Resource = SelsaRen.Common.Formatting.Properties.Resource;
using static SelsaRen.Common.Formatting.Refactoring.Refactoring;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorParameter.DefaultValues
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    internal class DefaultValueLoadingHelper : IDisposable
    {
        private const int FUNCTION_PARAMETER_DECLARATION = 2268;

        private const int PROCEDURE_PARAMETER_DECLARATION = 2462;

        private readonly FormattingLogger m_logger;

        private readonly MetadataHelper m_metadataHelper;

        private readonly ProcessRefactoringError m_processError;

        private Parser m_parser;

        internal DefaultValueLoadingHelper(
            MetadataHelper metadataHelper,
            IProgressInfo progressInfo,
            FormattingLogger logger,
            ProcessRefactoringError processError)
        {
            m_metadataHelper = metadataHelper;
            m_logger = logger;
            m_processError = processError;
            // The parser is created once here and reused for every body of every Load call until
            // Dispose releases it, so Load has to be called before Dispose.
            InitializeParser(progressInfo);
        }

        public void Dispose()
        {
            if (m_parser != null)
            {
                m_parser.Dispose();
                m_parser = null;
            }

            GC.SuppressFinalize(this);
        }

        internal IDictionary<string, string> Load(SqlCommentedObject obj)
        {
            // Keys are compared by the metadata helper cast to IEqualityComparer<string>, so
            // whether @A and @a count as one parameter depends on that helper.
            Dictionary<string, string> defaultValues =
                new Dictionary<string, string>((IEqualityComparer<string>)m_metadataHelper);
            // On failure the partly filled dictionary is dropped, so callers see either the
            // defaults of all bodies or null.
            if (!ProcessTextObject(obj, GetRefactors(), new DefaultValueGlobalContext(defaultValues)))
            {
                return null;
            }

            return defaultValues;
        }

        private RefactorEntryList GetRefactors()
        {
            RefactorEntryList refactors = new RefactorEntryList();
            DefaultValueLoadingRefactor loadingRefactor = new DefaultValueLoadingRefactor(m_logger);
            // The same refactor instance is registered for both declaration symbols; its Format
            // picks the parsing path by symbol index.
            refactors.Add(new RefactorEntry(PROCEDURE_PARAMETER_DECLARATION, loadingRefactor));
            refactors.Add(new RefactorEntry(FUNCTION_PARAMETER_DECLARATION, loadingRefactor));
            return refactors;
        }

        private void InitializeParser(IProgressInfo progressInfo)
        {
            m_parser = new Parser(new Tokenizer(GrammarLoader.Grammar), progressInfo);
            // All callback actions are cleared, so this parser is used only for the RootToken and
            // Errors it leaves after Run.
            m_parser.Mode = Parser.TokenMode.TokensOnly;
            m_parser.States = Parser.OptionStates.None;
            m_parser.TokenAction = null;
            m_parser.ReductionAction = null;
            m_parser.ErrorAction = null;
            m_parser.StatementAction = null;
        }

        private static void InternalProcessTextObject(
            Token token,
            RefactorEntryList refactors,
            RefactorContext localContext,
            GlobalRefactorContext globalRefactorContext)
        {
            // Refactors run on a node before its children, a pre-order depth-first walk whose
            // recursion depth equals the tree depth.
            refactors.RunRefactors(token, localContext, globalRefactorContext);

            if (!token.IsNonterminal || token.AsNonterminal.Empty)
            {
                return;
            }

            for (int i = 0; i < token.AsNonterminal.Tokens.Length; i++)
            {
                InternalProcessTextObject(token.AsNonterminal.Tokens[i], refactors, localContext, globalRefactorContext);
            }
        }

        private void ProcessError(string format, params object[] args)
        {
            ProcessError(string.Format(CultureInfo.InvariantCulture, format, args));
        }

        private void ProcessError(string errorMessage)
        {
            // With no callback supplied, errors are silently dropped; the boolean result of
            // ProcessTextObject still reports the failure.
            m_processError?.Invoke(errorMessage);
        }

        private bool ProcessTextObject(SqlCommentedObject obj, RefactorEntryList userRefactors,
            DefaultValueGlobalContext context)
        {
            if (!RefactorTextObjectHelper.CheckTextObjectHasBody(obj, m_metadataHelper))
            {
                ProcessError(Resource.ERROROBJECTHASNOBODYORITCANNOTBEDECRYPTED, obj.Name);
                return false;
            }

            // All objects bodies definition must be valid
            foreach (SqlBody body in obj.Bodies)
            {
                // Each body is parsed as a string source; a null RootToken means the parse failed,
                // and m_parser.Errors holds the details for the message.
                m_parser.Run(body.Body, Tokenizer.DataSource.String);
                if (m_parser.RootToken == null)
                {
                    ProcessError(Resource.ERROROBJECTBODYCANNOTBEPARSED, obj.Name, m_parser.Errors);
                    return false;
                }

                // Process refactors
                InternalProcessTextObject(
                    m_parser.RootToken,
                    userRefactors,
                    new RefactorContext()
                    {
                        MetadataHelper = m_metadataHelper
                    },
                    context);
            }

            return true;
        }
    }
}
