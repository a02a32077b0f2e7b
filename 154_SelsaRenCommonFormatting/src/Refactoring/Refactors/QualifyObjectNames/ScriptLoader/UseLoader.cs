/*
 * Records a database switch. For a nonterminal token, it reads the database-name child as an
 * ObjectName and passes that name's Name, together with the statement's location, to
 * AddUseStatement.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.QualifyObjectNames.ScriptLoader
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    class UseLoader : Refactor
    {
        public UseLoader(FormattingLogger logger) : base(logger) { }

        protected override void Format(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            NonterminalToken nonTerminal = token as NonterminalToken;
            // Terminal tokens carry no database-name child, so they are ignored.
            if (nonTerminal == null)
                return;

            ObjectName objectName = ObjectName.GetObjectName(nonTerminal.FindTokenNonRecursive(ScriptGrammar.IDX_DATABASE_NAME));
            // Only the Name part of the parsed ObjectName is recorded.
            refactorContextSettings.ScriptObjectsHandler.AddUseStatement(new Location(nonTerminal.Location), objectName.Name);
        }
    }
}
