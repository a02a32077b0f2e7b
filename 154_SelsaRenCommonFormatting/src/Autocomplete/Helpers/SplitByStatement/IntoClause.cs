/*
 * Splits the target part of a MERGE statement into a target-table clause and an optional alias
 * clause. The first pass routes tokens to the target-table slot while tracking bracket depth. It
 * skips top-level AS and INTO, and stops collecting entirely at a top-level WITH, so the table
 * hints that follow are dropped. The second pass looks at the last collected target token and also
 * places it in an alias clause when it does not follow "." or "..". Both children are then
 * initialized.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
    /// <summary>
    /// Represents Into clause statement.
    /// </summary>
    internal class IntoClause : Statement
    {
        /// <summary>
        /// Represents the enumeration of subclauses types.
        /// </summary>
        private enum ClauseType
        {
            /// <summary>
            /// Represents target table.
            /// </summary>
            TargetTable,

            /// <summary>
            /// Represents table alias.
            /// </summary>
            TableAlias,
        }

        #region Fields

        /// <summary>
        /// One slot per ClauseType member, indexed by the enum's integer value.
        /// </summary>
        private readonly Statement[] m_clauses = new Statement[Enum.GetValues(typeof(ClauseType)).Length];

        #endregion

        #region C'tor

        /// <summary>
        /// The given template becomes SqlTemplate, which GenerateSqlTemplateByClauseType builds on
        /// for each child.
        /// </summary>
        public IntoClause(SplitByGoResult splitByGoResult, Location beginLocation, string sqlTemplate)
            : base(splitByGoResult, beginLocation, sqlTemplate)
        {
        }

        #endregion

        #region Properties

        public override bool IsStatement { get { return false; } }

        /// <summary>
        /// Gets a table alias clause.
        /// </summary>
        public Statement TableAliasClause
        {
            get { return m_clauses[(int)ClauseType.TableAlias]; }
        }

        /// <summary>
        /// Gets a target table clause.
        /// </summary>
        public Statement TargetTableClause
        {
            get { return m_clauses[(int)ClauseType.TargetTable]; }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Returns the slot array itself, null entries included.
        /// </summary>
        public override IEnumerable<Statement> GetChilds()
        {
            return m_clauses;
        }

        #endregion

        #region Protected methods

        protected override void InternalInitializeChilds()
        {
            // Depth separates top-level keywords from those inside brackets; a null clauseType
            // means tokens are no longer collected.
            var countOpenBrackets = 0;
            var clauseType = (ClauseType?)ClauseType.TargetTable;

            foreach (var token in this.Terminals)
            {
                if (token != null)
                {
                    var symbolIndex = token.Symbol.Index;
                    switch (symbolIndex)
                    {
                        case Symbols.LParenthesis:
                            countOpenBrackets++;
                            break;
                        case Symbols.RParenthesis:
                            countOpenBrackets--;
                            break;
                        // The continue skips the append below, so a top-level AS or INTO never
                        // reaches the target tokens. For "INTO dbo.t AS x", the target becomes
                        // [dbo, ., t, x].
                        case Keywords.AS:
                        case Keywords.INTO:
                            if (countOpenBrackets == 0)
                            {
                                continue;
                            }
                            break;
                        case Keywords.WITH:
                            if (countOpenBrackets == 0)
                            {
                                // From a top-level WITH on, no token, the WITH included, is stored
                                // in any clause.
                                clauseType = null;
                            }
                            break;
                    }

                    if (clauseType != null)
                    {
                        if (m_clauses[(int)clauseType] == null)
                        {
                            m_clauses[(int)clauseType] = new Statement(SplitByGoResult,
                                new Location(token.Location),
                                GenerateSqlTemplateByClauseType(clauseType.Value));
                        }

                        m_clauses[(int)clauseType].Terminals.Add(token);
                    }
                }
            }

            // countOpenBrackets keeps its final value from the first pass. The check does not use
            // the loop token except for its location when the alias clause is created, so with
            // balanced brackets the alias decision happens on the first non-null token.
            foreach (var token in this.Terminals)
            {
                if (token != null
                    && countOpenBrackets == 0)
                {
                    // The last target token is treated as an alias unless it follows "." or "..", so
                    // in "s.t" or "db..t" the token t stays part of the table name.
                    if (TargetTableClause?.Terminals.Count > 1)
                    {
                        var terminalTokens = TargetTableClause.Terminals;
                        var underLyingTable = terminalTokens[terminalTokens.Count - 1];

                        var previousSymbolIndex = terminalTokens[terminalTokens.IndexOf(underLyingTable) - 1].Symbol.Index;
                        if (previousSymbolIndex != Symbols.DoubleDot
                            && previousSymbolIndex != Misc.GrammarSymbolsIndexes.DOT)
                        {
                            // The last token is added to the alias clause but also stays in
                            // TargetTableClause. For [dbo, ., t, x], the alias clause gets [x];
                            // for [dbo, ., t], nothing changes because t follows a dot.
                            clauseType = ClauseType.TableAlias;
                            if (m_clauses[(int)clauseType] == null)
                            {
                                m_clauses[(int)clauseType] = new Statement(SplitByGoResult,
                                    new Location(token.Location),
                                    GenerateSqlTemplateByClauseType(clauseType.Value));
                            }
                            m_clauses[(int)clauseType].Terminals.Add(underLyingTable);
                            break;
                        }
                    }
                }
            }

            foreach (var clause in m_clauses)
            {
                clause?.InitializeChilds();
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// The alias template nests "a {0}" inside this clause's own template; for example, "MERGE
        /// {0}" becomes "MERGE a {0}". A SqlTemplate with malformed braces makes string.Format
        /// throw FormatException.
        /// </summary>
        private string GenerateSqlTemplateByClauseType(ClauseType clauseType)
        {
            if (clauseType == ClauseType.TableAlias)
            {
                return string.Format(CultureInfo.InvariantCulture, SqlTemplate, "a {0}");
            }
            return SqlTemplate;
        }

        #endregion
    }
}
