/*
 * Finds calls to the SQL Server procedures sp_addextendedproperty and sp_dropextendedproperty in a
 * parsed statement and hands their level type and level name arguments to a callback. Format gets
 * the called object's name and accepts it only when its schema is empty, dbo or sys. It then picks
 * the positional indices for that procedure and collects the execute parameters.
 * ProcessExPropertyParameters resolves each of the six level arguments by name first and by
 * position second, and ORs the callback's result into the shared context's Modified flag.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;
using ObjectName = SelsaRen.Common.Formatting.Refactoring.Types.ObjectName;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.SmartRename
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    internal class RenameExPropertyRefactor : Refactor
    {
        /// <summary>
        /// Grammar symbol indices that tokens are matched against: ObjectName locates the called
        /// procedure's name, and the others locate the execute body, its parameters, and each
        /// parameter's name and value.
        /// </summary>
        private const int ObjectNameSymbol = 2398;
        private const int ExecuteBodySymbol = 2202;
        private const int ParameterSymbol = 2201;
        private const int ParameterNameSymbol = 1570;
        private const int ParameterValueSymbol = 1651;

        /// <summary>
        /// Callback supplied by the creator; it receives the six resolved level tokens, any of
        /// which may be null, and returns true when it changed the text.
        /// </summary>
        private readonly ExPropertyFoundDelegate onExPropertyFound;
        private RefactorTextObjectGlobalContext context;
        /// <summary>
        /// Zero-based positions of each level argument in the parameter list, set by
        /// InitializeLevelIndices for the current call and read by ProcessExPropertyParameters.
        /// </summary>
        private int level0NameIndex;
        private int level0TypeIndex;
        private int level1NameIndex;
        private int level1TypeIndex;
        private int level2NameIndex;
        private int level2TypeIndex;
        private MetadataHelper m_metadataHelper;

        public RenameExPropertyRefactor(FormattingLogger logger, ExPropertyFoundDelegate onExPropertyFound)
            : base(logger)
        {
            this.onExPropertyFound = onExPropertyFound;
        }

        protected override void Format(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            context = globalRefactorContext as RefactorTextObjectGlobalContext;
            if (context == null)
                return;
            // The metadata helper must be taken before the schema and procedure checks below,
            // since both compare names through it.
            m_metadataHelper = refactorContextSettings.MetadataHelper;

            var exDescExecStatement = token.AsNonterminal.FindTokenNonRecursive(ObjectNameSymbol);
            if (exDescExecStatement == null)
                return;

            var objectName = ObjectName.GetObjectName(exDescExecStatement);

            if (objectName == null)
                return;

            if (!IsValidExPropertySchema(objectName.SchemaName))
                return;

            // This also rejects any procedure other than the two extended-property procedures, so
            // other EXEC statements leave the context untouched.
            if (!InitializeLevelIndices(objectName.Name))
                return;
            var exProperties = token.AsNonterminal
                .FindTokenNonRecursive(ExecuteBodySymbol).AsNonterminal
                .FindTokensNonRecursive(ParameterSymbol);

            ProcessExPropertyParameters(exProperties);
        }

        /// <summary>
        /// Returns the value token of the parameter named name, comparing through the metadata
        /// helper after trimming whitespace; a named match wins even if it sits at another
        /// position. Failing that, the parameter at index is used positionally, but only when it
        /// carries no name of its own, because a named argument there belongs to some other
        /// parameter. The result is null when neither applies, for example index 6 with only four
        /// arguments.
        /// </summary>
        private Token GetParameterByNameOrIndex(IList<Token> parameters, string name, int index)
        {
            Token value = null;
            foreach (NonterminalToken parameter in parameters)
            {
                Token id = ParsedTreeHelper.FindToken(parameter, ParameterNameSymbol, false);
                if (id != null)
                {
                    string identifier = StringHelper.TrimWhiteSpace(id.Text);
                    if (m_metadataHelper.EqualsString(identifier, name))
                    {
                        value = ParsedTreeHelper.FindToken(parameter, ParameterValueSymbol, false);
                        break;
                    }
                }
            }

            // Example: EXEC sp_dropextendedproperty 'p', 'SCHEMA', 'dbo' with a level0type index
            // of 1 yields the 'SCHEMA' value token.
            if (value == null && parameters.Count > index)
            {
                value = ParsedTreeHelper.FindToken((NonterminalToken)parameters[index], ParameterValueSymbol, false);
                if (ParsedTreeHelper.FindToken((NonterminalToken)parameters[index], ParameterNameSymbol, false) != null)
                    value = null;
            }

            return value;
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

        /// <summary>
        /// A null or empty schema, as in an unqualified call, passes, as do dbo and sys; any other
        /// schema means the call is not treated as the system procedure.
        /// </summary>
        private bool IsValidExPropertySchema(string schema)
        {
            return string.IsNullOrEmpty(schema)
                   || m_metadataHelper.EqualsString(schema, "dbo")
                   || m_metadataHelper.EqualsString(schema, "sys");
        }

        /// <summary>
        /// A missing callback counts as no change.
        /// </summary>
        private bool OnExPropertyFound(Token level0Type, Token level0Name, Token level1Type, Token level1Name,
            Token level2Type, Token level2Name)
        {
            return onExPropertyFound != null && onExPropertyFound(level0Type, level0Name, level1Type, level1Name,
                                                   level2Type, level2Name);
        }

        private void ProcessExPropertyParameters(IList<Token> parameters)
        {
            Token level0Type = GetParameterByNameOrIndex(parameters, "@level0type", level0TypeIndex);
            Token level0Name = GetParameterByNameOrIndex(parameters, "@level0name", level0NameIndex);

            Token level1Type = GetParameterByNameOrIndex(parameters, "@level1type", level1TypeIndex);
            Token level1Name = GetParameterByNameOrIndex(parameters, "@level1name", level1NameIndex);

            Token level2Type = GetParameterByNameOrIndex(parameters, "@level2type", level2TypeIndex);
            Token level2Name = GetParameterByNameOrIndex(parameters, "@level2name", level2NameIndex);

            // The OR keeps an earlier true, so a statement that reports no change cannot clear a
            // modification made by another.
            context.Modified |=
                OnExPropertyFound(level0Type, level0Name, level1Type, level1Name, level2Type, level2Name);
        }

        #region Nested type: ExPropertyFoundDelegate

        internal delegate bool ExPropertyFoundDelegate(Token level0Type, Token level0Name, Token level1Type, Token level1Name,
            Token level2Type, Token level2Name);

        #endregion
    }
}
