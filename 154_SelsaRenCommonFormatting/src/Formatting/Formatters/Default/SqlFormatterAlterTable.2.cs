/*
 * Sets indent tags on an ALTER TABLE statement so that the table name, the ADD and DROP keywords,
 * the added options and the table constraints line up under the statement. Format looks for the
 * optional schema-qualified name and the alter clause among the statement's direct children. It
 * hands the clause to ProcessAlterTableClause, which passes any option list on to
 * ProcessAddOptionList, and the mainAlign value worked out in Format flows down both calls. The
 * alignSet flag is shared by reference: the name's relative indent sets it, a DROP keyword clears
 * it, and Format reads it at the end to decide whether to close the indent.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
    /// <summary>
    /// MSSQL formatter: rule that provide Alter Table rule implementation
    /// </summary>
    internal class SqlFormatterAlterTable : Base.Formatter
    {
        /// <summary>
        /// Grammar symbol indexes matched against Symbol.Index during tree searches; they must
        /// agree with the grammar's symbol table.
        /// </summary>
        private const int DROP_SYMBOL_INDEX = 51;
        private const int ALTER_TABLE_SCHEMA_NAME_OPTIONAL_SYMBOL_INDEX = 1470;
        private const int ADD_SYMBOL_INDEX = 1594;
        private const int ADD_OPTION_SYMBOL_INDEX = 1734;
        private const int ADD_OPTION_LIST_SYMBOL_INDEX = 1735;
        private const int ALTER_TABLE_CLAUSE_SYMBOL_INDEX = 1736;
        private const int TABLE_ELEMENT_SYMBOL_INDEX = 2647;
        private const int TABLE_CONSTRAINT_SYMBOL_INDEX = 2653;

        /// <summary>
        /// Constructor that call base class constructor and set some local variables
        /// </summary>
        /// <param name="options">Formatting options to use</param>
        /// <param name="logger">Formatting logger</param>
        public SqlFormatterAlterTable(FormattingOptions options, FormattingLogger logger)
            : base(options, logger)
        {
        }

        /// <summary>
        /// Main format method of current formatter class. Applied tag is differ from token symbol.
        /// </summary>
        /// <param name="token">Token to be formatted</param>
        /// <param name="formattingContext">Formatting context</param>
        public override void Format(Token token, Base.FormattingContext formattingContext)
        {
            // mainAlign stays 0 when the statement has no table name, so the Increment tags later
            // added to options and constraints shift nothing.
            int mainAlign = 0;
            bool alignSet = false;
            var tableName = token.AsNonterminal.FindTokenNonRecursive(ALTER_TABLE_SCHEMA_NAME_OPTIONAL_SYMBOL_INDEX);
            if (tableName != null)
            {
                // With GeneralIndentSpacesCount = 4, the name sits 4 spaces right of the statement
                // start, and each added option is later incremented by the same 4.
                mainAlign = options.GeneralIndentSpacesCount;
                SqlFormatterHelper.SetIndentTag(tableName, new RelativeIndentTag(token, mainAlign, options, IndentApplyType.Before));
                alignSet = true;
            }

            var alterTableClause = token.AsNonterminal.FindTokenNonRecursive(ALTER_TABLE_CLAUSE_SYMBOL_INDEX);
            if (alterTableClause != null)
            {
                // alignSet goes by reference so that a DROP keyword can cancel the closing
                // decrement Format would otherwise add.
                ProcessAlterTableClause(alterTableClause, mainAlign, ref alignSet);
            }
            if (alignSet)
            {
                // This closes the relative indent opened for the table name. It is skipped when
                // there was no name, or when DROP already closed that indent with its own
                // decrement, so the indent is never decremented twice.
                SqlFormatterHelper.SetIndentTag(token, new DecrementIndentTag(IndentApplyType.After));
            }
        }

        private void ProcessAlterTableClause(Token alterTableClause, int mainAlign, ref bool isIndentSet)
        {
            var dropToken = alterTableClause.AsNonterminal.FindTokenNonRecursive(DROP_SYMBOL_INDEX);
            if (dropToken != null)
            {
                // A decrement before DROP ends the name's indent at this point, so the flag is
                // cleared to stop Format from adding a second decrement after the statement.
                SqlFormatterHelper.SetIndentTag(dropToken, new DecrementIndentTag(IndentApplyType.Before));
                isIndentSet = false;
            }
            var addToken = alterTableClause.AsNonterminal.FindTokenNonRecursive(ADD_SYMBOL_INDEX);
            if (addToken != null)
            {
                // The increment before ADD and the decrement right after it cancel out, so only
                // the keyword itself is shifted and the following tokens keep the current level.
                SqlFormatterHelper.SetIndentTag(addToken, new IncrementIndentTag(options.GeneralIndentSpacesCount, IndentApplyType.Before));
                SqlFormatterHelper.SetIndentTag(addToken, new DecrementIndentTag(IndentApplyType.After));
            }
            var addOptionList = alterTableClause.AsNonterminal.FindTokenNonRecursive(ADD_OPTION_LIST_SYMBOL_INDEX);
            if (addOptionList != null)
            {
                ProcessAddOptionList(addOptionList, mainAlign);
            }
        }

        private void ProcessAddOptionList(Token optionListToken, int mainAlign)
        {
            // Unlike the non-recursive lookups above, FindTokens collects every add option
            // anywhere in the list.
            var addOptions = optionListToken.AsNonterminal.FindTokens(ADD_OPTION_SYMBOL_INDEX);
            foreach (var addOption in addOptions)
            {
                // Tagging the leftmost non-comment terminal keeps leading comments from taking the
                // option's indent.
                var term = addOption.AsNonterminal.LeftmostTerminalNonComment;
                SqlFormatterHelper.SetIndentTag(term, new IncrementIndentTag(mainAlign, IndentApplyType.Before));
                SqlFormatterHelper.SetIndentTag(term, new DecrementIndentTag(IndentApplyType.After));
            }
            var constraints = optionListToken.AsNonterminal.FindTokens(TABLE_CONSTRAINT_SYMBOL_INDEX);
            foreach (var tableConstraint in constraints)
            {
                // A constraint nested in a table element aligns at offset 0 with that element's
                // first terminal. When no such element exists, prev stays null and the constraint
                // is incremented by mainAlign instead.
                var prev = tableConstraint.FindParent(TABLE_ELEMENT_SYMBOL_INDEX);
                prev = prev?.AsNonterminal.LeftmostTerminalNonComment;
                if (prev == null)
                {
                    SqlFormatterHelper.SetIndentTag(tableConstraint, new IncrementIndentTag(mainAlign, IndentApplyType.Before));
                }
                else
                {
                    SqlFormatterHelper.SetIndentTag(tableConstraint, new RelativeIndentTag(prev, 0, options, IndentApplyType.Before));
                }
                // The constraint and its first terminal get the same kind of indent, and the two
                // decrements below close them in reverse order: first the terminal, then the
                // constraint.
                var term = tableConstraint.AsNonterminal.LeftmostTerminalNonComment;
                if (prev == null)
                {
                    SqlFormatterHelper.SetIndentTag(term, new IncrementIndentTag(mainAlign, IndentApplyType.Before));
                }
                else
                {
                    SqlFormatterHelper.SetIndentTag(term, new RelativeIndentTag(prev, 0, options, IndentApplyType.Before));
                }
                SqlFormatterHelper.SetIndentTag(term, new DecrementIndentTag(IndentApplyType.After));
                SqlFormatterHelper.SetIndentTag(tableConstraint, new DecrementIndentTag(IndentApplyType.After));
            }
        }
    }
}
