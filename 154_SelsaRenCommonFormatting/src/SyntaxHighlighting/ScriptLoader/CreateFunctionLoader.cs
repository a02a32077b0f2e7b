/*
 * Builds a script action for a procedure create or alter statement and registers it with the
 * highlighter. The statement symbol picks the action kind: alterProcedureStatement yields an
 * AlterObjectAction and createProcedureStatement yields a CreateObjectAction. The action is placed
 * past the statement's end, named through CreateTableLoader.FillObjectName and typed as
 * SqlTypes.Function. ParseFunctionDeclaration then parses the declaration into it before
 * AddScriptAction receives it.
 */
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers;
using SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptLoader
{
    internal class CreateFunctionLoader : Checker
    {
        protected override void Check(Token token, CheckerContext context)
        {
            if (token == null)
            {
                throw new System.ArgumentNullException(nameof(token));
            }

            if (context == null)
            {
                throw new System.ArgumentNullException(nameof(context));
            }

            ScriptAction action = null;

            switch (token.Symbol.Index)
            {
                case (int) SqlConstants.SqlSymbols.alterProcedureStatement:
                    action = new AlterObjectAction();
                    break;
                case (int) SqlConstants.SqlSymbols.createProcedureStatement:
                    action = new CreateObjectAction();
                    break;
            }

            // objectInfo is the same action instance seen as IScriptObject, so what
            // ParseFunctionDeclaration writes into it lands on the action.
            var objectInfo = action as IScriptObject;
            action.Location = new Location(ParsedTreeHelper.GetEndLocation(token, false));
            // NextPosition and NextColumn move the location beyond the statement's end location,
            // whereas AlterTableLoader uses that end location as it is.
            action.Location.NextPosition();
            action.Location.NextColumn();

            var fullName =
                token.AsNonterminal.FindToken((int) SqlConstants.SqlSymbols.objectFullName) as NonterminalToken;
            CreateTableLoader.FillObjectName(action, token, fullName);
            action.ObjectType = SqlTypes.Function;

            LoadScriptMetadataHelper.ParseFunctionDeclaration(token.AsNonterminal, objectInfo);

            context.Highlighter.AddScriptAction(action);
        }
    }
}
