/*
 * Moves the first item of a list onto a new line and indents it, following the list options for
 * the ListType given at construction. Format first picks a primary token. For the symbols in
 * s_specTokens and for group, insert-defaults and order-by clauses, it is a matching direct child,
 * and the call returns quietly when there is none; otherwise it is the token itself. From the
 * primary token it takes the leftmost terminal and skips it when CheckIsColumn rejects it.
 * Otherwise it shifts that terminal to a new line, tags it with an indent chosen by
 * FirstItemIndentType, and adds a decrement tag after the primary token. A FOR clause takes a
 * separate path that only puts a newline before its directive.
 */
using System;
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Lists
{
    /// <summary>
    /// SqlFormatterFirstColumnPlacement
    /// </summary>
    internal class SqlFormatterFirstColumnPlacement : Formatter
    {
        /// <summary>
        /// Selects which entry of m_options.ListOptions supplies the indent type and size; it is
        /// fixed per instance.
        /// </summary>
        private readonly ListType m_listType;
        /// <summary>
        /// Kept sorted so that Array.BinarySearch in Format can test membership.
        /// </summary>
        private static readonly int[] s_specTokens = CreateSpecTokens();
        private static readonly int[] s_groupChildNames = CreateGroupChildNames();
        /// <summary>
        /// Symbols that, when found by CheckIsColumn, mean the terminal is a statement keyword
        /// rather than a list item.
        /// </summary>
        private static readonly BitSet s_checkColumnTokenList = new BitSet(new[] { TSqlSymbols.SELECT, TSqlSymbols.UPDATE });
        
        /// <inheritdoc />
        public SqlFormatterFirstColumnPlacement(FormattingOptions options, 
            FormattingLogger logger, 
            ListType listType)
            : base(options, logger)
        {
            m_listType = listType;
        }

        /// <inheritdoc />
        public override void Format(Token token, FormattingContext formattingContext)
        {
            Token primaryToken;

			// BinarySearch returns a non-negative index only on a match, which depends on the sort
			// done in CreateSpecTokens.
			if (Array.BinarySearch(s_specTokens, token.Symbol.Index) >= 0)
			{
				// Only direct children are searched, so a column name nested deeper is not found
				// and the token is left unformatted.
				primaryToken = token.AsNonterminal.FindTokenNonRecursive(TSqlSymbols.column_name, TSqlSymbols.ddl_column_definition);

				if (primaryToken == null)
				{
					return;
				}
			}
			else
			{
                switch (token.Symbol.Index)
                {
                    case TSqlSymbols.group_clause:
                        { 
                            // Takes the first direct child whose symbol is any of the grouping
                            // item kinds in s_groupChildNames.
                            primaryToken = token.AsNonterminal.FindTokenNonRecursive(s_groupChildNames);
							if (primaryToken == null)
							{
								return;
							}

							break;
                        }
                    case TSqlSymbols.insert_defaults_set_clause:
                        {
                            primaryToken = token.AsNonterminal.FindTokenNonRecursive(TSqlSymbols.expression);
							if (primaryToken == null)
							{
								return;
							}

							break;
                        }
                    case TSqlSymbols.order_by_clause:
                        {
                            primaryToken = token.AsNonterminal.FindTokenNonRecursive(TSqlSymbols.order_by_expression);
							if (primaryToken == null)
							{
								return;
							}

							break;
                        }
                    case TSqlSymbols.query_expression:
                        // A query expression directly under a query_expression_margin is left
                        // alone; every other query expression is its own primary token.
                        if ((token.Parent != null) && (token.Parent.Symbol.Index == 
                                                       TSqlSymbols.query_expression_margin))
                        {
                            return;
                        }

                        primaryToken = token;
                        break;
                    default:
						// Any other symbol is formatted as a whole, so a terminal arriving here
						// reaches the exception below.
						primaryToken = token;
                        break;
                }
			}

			if (primaryToken.IsNonterminal)
			{
				// Skips a node whose parent has the same symbol, so in a chain of same-symbol
				// nodes only the outermost one gets the new line and indent.
				if (primaryToken.Parent.Symbol.Index != primaryToken.Symbol.Index)
				{
					// column name or query expression or order by clause
					if (primaryToken.Symbol.Index == TSqlSymbols.for_clause)
					{
						ProcessForClause(primaryToken.AsNonterminal);
						return;
					}

					// next is the first real code terminal of the item; nextPrev is what precedes
					// it outside the item, such as a keyword or a comma.
					TerminalToken next = primaryToken.AsNonterminal.LeftmostTerminalNonComment;
					TerminalToken nextPrev = next.PreviousTerminalNonComment;

					// alias token, on left parenthesis go further
					if ((nextPrev != null) &&
						(nextPrev.Symbol.Index == TSqlSymbols.LPAREN))
					{
						// With a '(' before the item, LeftmostTerminal may be a comment, so a
						// leading comment moves to the new line together with the item.
						next = primaryToken.AsNonterminal.LeftmostTerminal;
					}

					// Stops when next or the token before an option hint is SELECT or UPDATE, so
					// no newline or indent tags are added at all.
					if (!CheckIsColumn(next))
					{
						return;
					}

					SqlFormatterHelper.ShiftTokenOnNewLineSaveGarbage(next);

					// Fixed indents by FirstItemIndentSize relative to the parent statement,
					// AlignWithKeyword picks a keyword level by symbol, and any other type aligns
					// with the parent statement at offset 0.
					switch (m_options.ListOptions[m_listType].FirstItemIndentType)
					{
						case ItemListIndentType.Fixed:
							{
								SqlFormatterHelper.SetIndentTag(next,
									new RelativeIndentTag(token.GetParentStatement(),
										m_options.ListOptions[m_listType].FirstItemIndentSize, m_options,
										IndentApplyType.Before));

								break;
							}
						case ItemListIndentType.AlignWithKeyword:
							{
								switch (token.Symbol.Index)
								{
									// Symbols 2126 and 2648 are matched by raw index: the first
									// gets keyword level 0, the second level 1, the same level as
									// the default branch.
									case 2126:
										{
											KeywordIndentTag indentTag = new KeywordIndentTag(0, IndentApplyType.Before);
											SqlFormatterHelper.SetIndentTag(next, indentTag);
                                            break;
										}
									case 2648:
										{
											KeywordIndentTag indentTag = new KeywordIndentTag(1, IndentApplyType.Before);
											SqlFormatterHelper.SetIndentTag(next, indentTag);
                                            break;
										}
									case TSqlSymbols.binary_operator_expression:
										{
											// The tag goes on token itself, not on next, and is
											// offset from the OR in the grandparent by its text
											// length plus one: "OR" gives 3 columns.
											Token parentToken = token.Parent.Parent.FindToken(TSqlSymbols.OR);
											SqlFormatterHelper.SetIndentTag(token,
												new RelativeIndentTag(parentToken,
													parentToken.Text.Length + 1, m_options, IndentApplyType.Before));

											break;
										}
									case TSqlSymbols.equal_condition_expression:
										{
											// Same as the OR case but anchored on AND: "AND" has
											// length 3, giving an offset of 4.
											Token parentToken = token.Parent.Parent.FindToken(TSqlSymbols.AND);
											SqlFormatterHelper.SetIndentTag(token,
												new RelativeIndentTag(parentToken,
													parentToken.Text.Length + 1, m_options, IndentApplyType.Before));

											break;
										}
									default:
										{
											KeywordIndentTag indentTag = new KeywordIndentTag(1, IndentApplyType.Before);
											SqlFormatterHelper.SetIndentTag(next, indentTag);
											
											break;
										}
								}

								break;
							}
						default:
							{
								SqlFormatterHelper.SetIndentTag(next, new RelativeIndentTag(token.GetParentStatement(), 0, 
									m_options, IndentApplyType.Before));
								break;
							}
					}

					// to decrement always since first item is always indent when formatting
					SqlFormatterHelper.SetIndentTag(primaryToken,
						new DecrementIndentTag(IndentApplyType.After));
				}
			}
			else
			{
				// Reached only when the primary token is a terminal; the resource message is
				// tagged with the class name plus "1".
				throw new InvalidArgumentException(
					Resource.WRONGTOKEN, token, GetType().Name + "1");
			}
		}

        /// <summary>
        /// Returns true when there is no token to check, for example an option hint with nothing
        /// before it.
        /// </summary>
        private static bool CheckIsColumn(TerminalToken token)
        {
			bool isColumn = true;
			
			TerminalToken checkToken = token;
            if (token.Symbol.Index == TSqlSymbols.option_hint)
            {
                // For an option hint the decision rests on the token before it, not on the hint
                // itself.
                checkToken = checkToken.PreviousTerminalNonComment;
            }
            
            if (checkToken != null)
            {
	            isColumn = !s_checkColumnTokenList.GetBit(checkToken.Symbol.Index);
            }

            return isColumn;
        }
        
        /// <summary>
        /// Built once for the static field and sorted in the same way as s_specTokens.
        /// </summary>
        private static int[] CreateGroupChildNames()
        {
            int[] helpS = { TSqlSymbols.expression, TSqlSymbols.cube_spec, TSqlSymbols.grouping_sets_spec,
                TSqlSymbols.grouping_sets_item_list_plural, TSqlSymbols.grouping_sets_item_list_singular,
                TSqlSymbols.full_group_by_item };
            Array.Sort(helpS);

            return helpS;
        }

        private static int[] CreateSpecTokens()
        {
            int[] specTokens = { TSqlSymbols.create_table_as_select_statement, TSqlSymbols.create_table_statement, 
                TSqlSymbols.full_snapshot_option };
            Array.Sort(specTokens);
            
            return specTokens;
        }

		/// <summary>
		/// Puts a newline before the first directive found directly under the FOR clause; the
		/// clause gets no indent or decrement tags.
		/// </summary>
		private static void ProcessForClause(NonterminalToken forClause)
        {
            Token token = forClause.FindTokenNonRecursive(TSqlSymbols.xml_common_directives, 253);
			// When neither symbol is a direct child, the clause is left unchanged.
			token?.PrecedingGarbage.Initialize(Environment.NewLine);
        }
    }
}
