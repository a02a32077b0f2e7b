/*
 * Finds EXECUTE calls to sp_addextendedproperty or sp_dropextendedproperty and reports their
 * level-0 to level-2 type and name argument tokens to a callback. The callback's result is ORed
 * into the global context's Modified flag. Format accepts only a RefactorTextObjectGlobalContext.
 * It resolves the executed name, requires an empty, dbo or sys schema, sets positional indices for
 * the matched procedure, and collects the EXECUTE parameters. ProcessExPropertyParameters then
 * fetches each of the six arguments by name or by position. The context, metadata helper and
 * indices are kept in fields that each Format call overwrites before the helpers read them.
 */
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.SmartRename
{
    internal class RenameExPropertyRefactor : Refactor
    {
        /// <summary>
        /// Receives the value tokens of the six arguments, and any of them may be null when the
        /// argument is absent. Returning true marks the context as modified.
        /// </summary>
        internal delegate bool ExPropertyFoundDelegate(Token level0Type, Token level0Name,
                                                         Token level1Type, Token level1Name,
                                                         Token level2Type, Token level2Name);

        private readonly ExPropertyFoundDelegate onExPropertyFound;

        private RefactorTextObjectGlobalContext context;
        private MetadataHelper m_metadataHelper;

        /// <summary>
        /// Zero-based positions into the EXECUTE parameter list, set only by InitializeLevelIndices
        /// before they are read.
        /// </summary>
        private int level0TypeIndex;
        private int level0NameIndex;
        private int level1TypeIndex;
        private int level1NameIndex;
        private int level2TypeIndex;
        private int level2NameIndex;

        public RenameExPropertyRefactor(FormattingLogger logger, ExPropertyFoundDelegate onExPropertyFound)
            : base(logger)
        {
            this.onExPropertyFound = onExPropertyFound;
        }

        protected override void Format(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            // Any other kind of global context makes this refactor a no-op.
            context = globalRefactorContext as RefactorTextObjectGlobalContext;

            if (context == null)
            {
                return;
            }

            m_metadataHelper = refactorContextSettings.MetadataHelper;

            Token primitiveElementToken = token.AsNonterminal.FindTokenNonRecursive((int) SqlTokenConstants.NONTERMINAL_OBJECT_NAME);

            if (primitiveElementToken == null)
            {
                return;
            }

            ObjectName executeObjectName = ObjectName.GetObjectName(primitiveElementToken);

            if (executeObjectName == null)
            {
                return;
            }

            // The schema is checked first. A name other than the two procedures returns without
            // reading any parameters.
            if (!IsValidExPropertySchema(executeObjectName.SchemaName) || !InitializeLevelIndices(executeObjectName.Name))
            {
                return;
            }

            var parameters = token.AsNonterminal.FindTokenNonRecursive((int)SqlTokenConstants.NONTERMINAL_EXECUTE_PARAMETERS).AsNonterminal
                .FindTokensNonRecursive((int) SqlTokenConstants.NONTERMINAL_EXECUTE_PARAMETER);

            ProcessExPropertyParameters(parameters);
        }

        private bool IsValidExPropertySchema(string schema)
        {
            // Uses the metadata helper's string comparison, so the match follows its rules rather
            // than ordinal equality.
            return string.IsNullOrEmpty(schema) || m_metadataHelper.EqualsString(schema, "dbo") ||
                   m_metadataHelper.EqualsString(schema, "sys");
        }
        private void ProcessExPropertyParameters(IList<Token> parameters)
        {
            Token level0Type = GetParameterByNameOrIndex(parameters, "@level0type", level0TypeIndex);
            Token level0Name = GetParameterByNameOrIndex(parameters, "@level0name", level0NameIndex);
            Token level1Type = GetParameterByNameOrIndex(parameters, "@level1type", level1TypeIndex);
            Token level1Name = GetParameterByNameOrIndex(parameters, "@level1name", level1NameIndex);
            Token level2Type = GetParameterByNameOrIndex(parameters, "@level2type", level2TypeIndex);
            Token level2Name = GetParameterByNameOrIndex(parameters, "@level2name", level2NameIndex);

            // OR-ing keeps an earlier true. A false result never clears Modified.
            context.Modified |= OnExPropertyFound(level0Type, level0Name, level1Type, level1Name, level2Type, level2Name);
        }

        private bool InitializeLevelIndices(string procName)
        {
            if (m_metadataHelper.EqualsString(procName, "sp_addextendedproperty"))
            {
                level0TypeIndex = 2;
                level0NameIndex = 3;
                level1TypeIndex = 4;
                level1NameIndex = 5;
                level2TypeIndex = 6;
                level2NameIndex = 7;

                return true;
            }
            
            if (m_metadataHelper.EqualsString(procName, "sp_dropextendedproperty"))
            {
                level0TypeIndex = 1;
                level0NameIndex = 2;
                level1TypeIndex = 3;
                level1NameIndex = 4;
                level2TypeIndex = 5;
                level2NameIndex = 6;

                return true;
            }

            return false;
        }

        private bool OnExPropertyFound(Token level0Type, Token level0Name,
                                     Token level1Type, Token level1Name,
                                     Token level2Type, Token level2Name)
        {
            // Without a callback nothing is reported, and the result is false.
            return onExPropertyFound != null && onExPropertyFound(level0Type, level0Name, level1Type, level1Name, level2Type, level2Name);
        }

        private Token GetParameterByNameOrIndex(IList<Token> parameters, string name, int index)
        {
            Token parameter = null;
            foreach (NonterminalToken parameterToken in parameters)
            {
                Token parameterNameToken = ParsedTreeHelper.FindToken(parameterToken, (int)SqlTokenConstants.IDENTIFIER, false);
                if (parameterNameToken != null)
                {
                    // Whitespace is trimmed before comparing, so spacing around the name does not
                    // block a match.
                    string text = StringHelper.TrimWhiteSpace(parameterNameToken.Text);
                    if (m_metadataHelper.EqualsString(text, name))
                    {
                        parameter = ParsedTreeHelper.FindToken(parameterToken, (int)SqlTokenConstants.NONTERMINAL_EXECUTE_PARAMETER_VALUE, false);
                        break;
                    }
                }
            }

            if (parameter == null && parameters.Count > index)
            {
                parameter = ParsedTreeHelper.FindToken(parameters[index].AsNonterminal, (int) SqlTokenConstants.NONTERMINAL_EXECUTE_PARAMETER_VALUE, false);
                if (ParsedTreeHelper.FindToken(parameters[index].AsNonterminal, (int) SqlTokenConstants.IDENTIFIER, false) != null)
                {
                    parameter = null;
                }
            }

            return parameter;
        }
    }
}
