/*
 * Turns a parsed ALTER TABLE statement into an AlterObjectAction for the highlighter's script
 * model. Check validates its arguments and passes the highlighter's AddScriptAction to Load. Load
 * places the action at the statement's end, fills in the table name, and scans the alter list for
 * its add and drop parts. Column names found in those parts are recorded on the action. The action
 * reaches the callback only when at least one column was recorded, so a statement that touches no
 * recognisable column produces nothing.
 */
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers;
using SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptLoader
{
    internal class AlterTableLoader : Checker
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

            Load(token, context.Highlighter.AddScriptAction);
        }

        /// <summary>
        /// Takes the handler as a parameter instead of a CheckerContext. The handler is invoked at
        /// most once per call, and not at all when the statement has no alterTableList or no column
        /// was found.
        /// </summary>
        internal static void Load(Token token, SyntaxHighlighter.AddScriptActionHandler addScriptActionHandler)
        {
            var action = new AlterObjectAction();
            // The action is anchored at the statement's end location. Because
            // History.RevertHistory picks actions at or before a position, the altered shape
            // applies from the end of the statement onward.
            action.Location = new Location(ParsedTreeHelper.GetEndLocation(token, false));

            var objectFullName =
                token.AsNonterminal.FindToken((int) SqlConstants.SqlSymbols.objectFullName) as NonterminalToken;
            // The name parts come from the shared CreateTableLoader helper, using the
            // objectFullName that FindToken returns for the statement.
            CreateTableLoader.FillObjectName(action, token, objectFullName);

            action.ObjectType = SqlTypes.Table;

            var alterTableList =
                token.AsNonterminal.FindTokenNonRecursive((int) SqlConstants.SqlSymbols.alterTableList) as
                    NonterminalToken;
            var actionAdded = false;
            // Without an alter list there is nothing to record, so the action built above is
            // discarded unreported.
            if (alterTableList == null)
            {
                return;
            }
            var alterTableAdd =
                alterTableList.FindTokenNonRecursive((int) SqlConstants.SqlSymbols.alterTableAdd) as NonterminalToken;
            if (alterTableAdd != null)
            {
                // The |= keeps actionAdded true once either the add part or the drop part recorded
                // a column. Both parts are parsed even when the first one already succeeded.
                actionAdded |= ParseAddColumns(action, alterTableAdd);
            }

            var alterTableDrop =
                alterTableList.FindTokenNonRecursive((int) SqlConstants.SqlSymbols.alterTableDrop) as
                    NonterminalToken;
            if (alterTableDrop != null)
            {
                actionAdded |= ParseDropColumns(action, alterTableDrop);
            }

            if (actionAdded)
            {
                addScriptActionHandler.Invoke(action);
            }
        }

        /// <summary>
        /// Returns true when at least one column name was added. Each matched token is searched for
        /// an objectFullName child, and its name is added as a column with a null type. Tokens
        /// without a name are skipped.
        /// </summary>
        private static bool ParseAddColumns(AlterObjectAction action, NonterminalToken addColumnListToken)
        {
            var tokens = addColumnListToken.FindTokens(new[]
            {
                (int) SqlConstants.SqlSymbols.column_def_table_constraint,
                (int) SqlConstants.SqlSymbols.table_constraint,
                (int) SqlConstants.SqlSymbols.column_def_opt_list
            }, new[]
            {
                (int) SqlConstants.SqlSymbols.alterTableAdd,
                (int) SqlConstants.SqlSymbols.alterTableAdd1,
                (int) SqlConstants.SqlSymbols.column_def_opt_list
            });
            var objectAdded = false;

            foreach (var token in tokens)
            {
                var name =
                    ((NonterminalToken) token).FindTokenNonRecursive((int) SqlConstants.SqlSymbols.objectFullName);
                if (name != null)
                {
                    objectAdded = true;
                    action.AddColumn(ObjectName.GetObjectName(name).Name, null);
                }
            }
            return objectAdded;
        }

        /// <summary>
        /// Only column_def_opt tokens that carry a COLUMN child count as column drops; all others
        /// are skipped. Each dropped name is appended to DeletedColumns as a ScriptColumn with no
        /// type, and the method returns true when any was appended.
        /// </summary>
        private static bool ParseDropColumns(AlterObjectAction action, NonterminalToken dropColumnListToken)
        {
            var tokens = dropColumnListToken.FindTokens(new[] {(int) SqlConstants.SqlSymbols.column_def_opt},
                new[] {(int) SqlConstants.SqlSymbols.alterTableDrop});
            var objectAdded = false;

            foreach (NonterminalToken token in tokens)
            {
                var columnNameToken = token.FindTokenNonRecursive((int) SqlConstants.SqlSymbols.COLUMN);
                if (columnNameToken == null)
                {
                    continue;
                }
                var name = token.FindTokenNonRecursive((int) SqlConstants.SqlSymbols.objectFullName);
                if (name != null)
                {
                    objectAdded = true;
                    action.DeletedColumns.Add(new ScriptColumn(ObjectName.GetObjectName(name).Name));
                }
            }
            return objectAdded;
        }
    }
}
