/*
 * Splits a SELECT statement's terminals into child statements: one per clause keyword (select
 * list, INTO, FROM, WHERE, GROUP BY, HAVING, ORDER BY, OFFSET, COMPUTE, FOR, OPTION), one per
 * UNION, EXCEPT or INTERSECT branch, and one per SELECT that appears on a level whose select list
 * has already begun. InternalInitializeChilds walks the terminals once with a ProcessChildsState,
 * which keeps a stack of Sublevel objects, one per open parenthesis, each recording which clauses
 * it has seen. Terminals are routed to the clause named by the latest keyword accepted at the main
 * level, so subquery text stays inside its enclosing clause. Children are initialized only after
 * the walk, and GetChilds returns clauses, then union branches, then additional selects.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
	internal class SelectStatement : Statement
	{
		/// Initializes and populates all the available child properties (references to expected child statements)
		protected override void InternalInitializeChilds()
		{
			// The bottom level stands for the statement outside any parentheses; PopLevel never
			// removes it.
			var state = new ProcessChildsState();
			state.PushLevel(new Sublevel(true, false));

			for (var i = 0; i < Terminals.Count; i++)
			{
				var terminal = Terminals[i];
				if (terminal == null)
					continue;

				state.SkipTerminal = false;
				switch (terminal.Symbol.Index)
				{
					case 16: // (
						// The new level is top level only while its parent is top level and has no
						// select list yet, as in (SELECT a) UNION (SELECT b); parentheses inside a
						// select list or a later clause open a nested level instead.
						state.PushLevel(new Sublevel(state.CurrentLevel.IsTopLevel && !state.CurrentLevel.ExistingClauses[SELECT_LIST], state.CurrentLevel.IsTopUnion));
						// Parentheses that open a top-level group are not copied into any child.
						state.SkipTerminal = state.CurrentLevel.IsTopLevel;
						break;

					case 17: // )
						var select = state.CurrentLevel.AdditionalSelect;
						if (select != null)
							m_additionalSelects.Add(select);

						// Read before PopLevel, so the flag comes from the level being closed.
						state.SkipTerminal = state.CurrentLevel.IsTopLevel;
						state.PopLevel();
						break;

					case 1341: // SELECT
						// The first SELECT on a level starts its select list. A second one, as in
						// SELECT a SELECT b, starts an additional SelectStatement holding every
						// terminal from here to the end, and the rest of this level is then
						// skipped.
						if (!state.CurrentLevel.ExistingClauses[SELECT_LIST])
						{
							state.ProcessClause(SELECT_LIST);
						}
						else if (state.CurrentLevel.AdditionalSelect == null)
						{
							Statement additionalSelect = new SelectStatement(SplitByGoResult, terminal.Location);
							additionalSelect.Terminals.AddRange(Terminals.GetRange(i, Terminals.Count - i));
							state.CurrentLevel.AdditionalSelect = additionalSelect;
						}
						break;

					case 868: // INTO
						state.ProcessClause(INTO_CLAUSE);
						break;

					case 775: // FROM
						state.ProcessClause(FROM_CLAUSE);
						break;

					case 1591: // WHERE
						state.ProcessClause(WHERE_CLAUSE);
						break;

					case 800: // GROUP
						state.ProcessClause(GROUP_BY_CLAUSE);
						break;

					case 809: // HAVING
						state.ProcessClause(HAVING_CLAUSE);
						break;

					case 1111: // ORDER
						state.ProcessClause(ORDER_BY_CLAUSE);
						break;

					case 1080: // OFFSET
						state.ProcessClause(OFFSET_CLAUSE);
						break;

					case 323: // COMPUTE
						state.ProcessClause(COMPUTE_CLAUSE);
						break;

					case 754: // FOR
						// FOR opens a FOR clause only when the next terminal is one of these four
						// symbols; otherwise it stays an ordinary terminal of the current clause.
						if (i + 1 < Terminals.Count)
						{
							switch (Terminals[i + 1].Symbol.Index)
							{
								case 253:
								case 1213:
								case 1543:
								case 1610:
									state.ProcessClause(FOR_CLAUSE);
									break;
							}
						}
						break;

					case 1108: // OPTION
						state.ProcessClause(OPTION_CLAUSE);
						break;

					case 1534: // UNION
						// StartUnion clears the level's clause flags, so the next SELECT counts as
						// the branch's own select list. At top level, clearing CurrentUnion makes
						// the next kept terminal start a new branch, and the keyword itself is
						// dropped.
						state.CurrentLevel.StartUnion(true);
						if (state.CurrentLevel.IsTopLevel)
						{
							state.CurrentUnion = null;
							state.SkipTerminal = true;
						}
						break;

					case 690: // EXCEPT
          case 866: // INTERSECT
					{
						// Same as UNION, but no ALL is expected afterwards.
						state.CurrentLevel.StartUnion(false);
						if (state.CurrentLevel.IsTopLevel)
						{
							state.CurrentUnion = null;
							state.SkipTerminal = true;
						}
						break;
					}

					case 67: // ALL
						var currentLevel = state.CurrentLevel;
						// CurrentUnion is still null only when no terminal has been kept since the
						// set operator, so ALL directly follows UNION.
						if (currentLevel.IsCurrentUnion && currentLevel.IsWaitingForUnionAll
								&& state.CurrentUnion == null) // UNION(...) ALL
						{
							currentLevel.IsWaitingForUnionAll = false;
							state.SkipTerminal = state.CurrentLevel.IsTopLevel;

							// ignore parentheses and use current union for the rest of the statement
							// parentheses are actually needed only in case of chaining unions
						}
						break;
				}

				if (state.SkipTerminal)
					continue;

				// A pending additional select already owns these terminals.
				if (state.CurrentLevel.AdditionalSelect != null)
					continue;

				// ORDER BY and later clauses always go to the main clauses, because they apply to
				// the whole union; other clauses do so only outside a union branch. Example: in
				// SELECT a FROM t UNION SELECT b ORDER BY a, the second SELECT goes to a union
				// branch but ORDER BY lands in m_clauses. Terminals matching neither branch, such
				// as ones before the first SELECT, are not kept.
				if (state.MainClause >= ORDER_BY_CLAUSE
						|| (state.MainClause != -1 && !state.CurrentLevel.IsTopUnion))
				{
					//If it's not initialized, initialize it according to symbol type.
					if (m_clauses[state.MainClause] == null)
					{
						// Clause children are created on their first terminal. Four clauses get
						// their own classes; the rest get a plain Statement with a template from
						// GenerateSqlTemplateByClause.
						switch (state.MainClause)
						{
							case SELECT_LIST:
								m_clauses[state.MainClause] = new SelectListClause(SplitByGoResult, terminal.Location);
								break;
							case FROM_CLAUSE:
								m_clauses[state.MainClause] = new FromClause(SplitByGoResult, terminal.Location, FromLocation.Select);
								break;
							case WHERE_CLAUSE:
								m_clauses[state.MainClause] = new WhereClause(SplitByGoResult, terminal.Location, WhereLocation.Select);
								break;
							case COMPUTE_CLAUSE:
								m_clauses[state.MainClause] = new ComputeClause(SplitByGoResult, terminal.Location);
								break;
							case INTO_CLAUSE:
							default:
								m_clauses[state.MainClause] = new Statement(SplitByGoResult, terminal.Location, GenerateSqlTemplateByClause(state.MainClause));
								break;
						}
					}
					m_clauses[state.MainClause].Terminals.Add(Terminals[i]);
				}
				else if (state.CurrentLevel.IsTopUnion)
				{
					if (state.CurrentUnion == null)
					{
						// Each branch after a set operator becomes its own SelectStatement in
						// m_unions.
						state.CurrentUnion = new SelectStatement(SplitByGoResult, terminal.Location);
						m_unions.Add(state.CurrentUnion);
					}
					state.CurrentUnion.Terminals.Add(Terminals[i]);
				}
			}

			// An additional select on the bottom level has no closing parenthesis to register it,
			// so it is added here.
			var lastBlock = state.CurrentLevel.AdditionalSelect;
			if (lastBlock != null)
				m_additionalSelects.Add(lastBlock);

			// Children initialize only after every terminal is distributed; null clause slots are
			// clauses that never occurred.
			foreach (var select in m_additionalSelects)
				select.InitializeChilds();

			foreach (var clause in m_clauses)
				clause?.InitializeChilds();
		}

		/// <summary>
		/// Walk state for InternalInitializeChilds: the parenthesis level stack, the clause
		/// receiving terminals, the union branch being filled, and a skip flag reset for each
		/// terminal.
		/// </summary>
		private class ProcessChildsState
		{
			private readonly List<Sublevel> m_levels = new List<Sublevel>();

			public Sublevel CurrentLevel => m_levels[m_levels.Count - 1];

			public int MainClause { get; private set; } = -1;

			public Statement CurrentUnion { get; set; }

			/// <summary>
			/// True before any main level exists, or while the innermost level is the main one;
			/// clause keywords in deeper levels therefore never change MainClause.
			/// </summary>
			public bool IsMainStatement
			{
				get
				{
					var mainLevelIndex = GetMainLevelIndex();
					return mainLevelIndex < 0 || mainLevelIndex == m_levels.Count - 1;
				}
			}

			public bool SkipTerminal { get; set; }


			public void PopLevel()
			{
				// Keeping the bottom level means CurrentLevel stays valid after an unmatched
				// closing parenthesis.
				if (m_levels.Count > 1)
					m_levels.RemoveAt(m_levels.Count - 1);
			}

			public void ProcessClause(int clause)
			{
				// The first SELECT outside a union branch marks its level as the main level, once
				// per statement.
				if (clause == SELECT_LIST && !m_isMainLevelFound && !CurrentLevel.IsCurrentUnion)
				{
					m_isMainLevelFound = true;
					CurrentLevel.IsMainLevel = true;
				}

				// ORDER BY inside a union branch closes inner levels down to the main level, since
				// it sorts the whole union. Any other keyword closes inner levels until one
				// accepts the clause.
				if ((clause == ORDER_BY_CLAUSE) && (CurrentLevel.IsCurrentUnion || (clause >= OFFSET_CLAUSE)))
					RollbackToMainLevel();
				else
					RollbackToAllowedClause(clause);

				if (IsMainStatement && CurrentLevel.IsAllowedClause(clause))
					MainClause = clause;

				CurrentLevel.ProcessClause(clause);
			}

			public void PushLevel(Sublevel sublevel)
			{
				m_levels.Add(sublevel);
			}

			private int GetMainLevelIndex()
			{
				for (var i = m_levels.Count - 1; i >= 0; --i)
				{
					if (m_levels[i].IsMainLevel)
						return i;
				}
				return -1;
			}

			private bool m_isMainLevelFound = false;

			/// <summary>
			/// Searches from the innermost level outward; if no level accepts the clause, the stack
			/// is left unchanged.
			/// </summary>
			private void RollbackToAllowedClause(int clause)
			{
				for (var i = m_levels.Count - 1; i >= 0; --i)
				{
					if (m_levels[i].IsAllowedClause(clause))
					{
						RollbackToLevel(i);
						return;
					}
				}
			}

			private void RollbackToLevel(int level)
			{
				if (level < m_levels.Count - 1)
					m_levels.RemoveRange(level + 1, m_levels.Count - level - 1);
			}

			private void RollbackToMainLevel()
			{
				var mainLevelIndex = GetMainLevelIndex();
				if (mainLevelIndex >= 0)
					RollbackToLevel(mainLevelIndex);
			}
		}

		/// <summary>
		/// One parenthesis level; ExistingClauses has a slot for each clause constant from 0
		/// through 10.
		/// </summary>
		private class Sublevel
		{
			private readonly bool m_isParentTopUnion;

			public bool[] ExistingClauses { get; private set; } = new bool[9 + 2];

			public Sublevel(bool isTopLevel, bool isParentTopUnion)
			{
				IsTopLevel = isTopLevel;
				m_isParentTopUnion = isParentTopUnion;
			}

			public Statement AdditionalSelect { get; set; }

			public bool IsCurrentUnion { get; private set; }

			public bool IsMainLevel { get; set; }

			public bool IsTopLevel { get; }

			/// <summary>
			/// Inner levels inherit union membership from a parent that is a top union.
			/// </summary>
			public bool IsTopUnion => m_isParentTopUnion || (IsTopLevel && IsCurrentUnion);

			public bool IsWaitingForUnionAll { get; set; }

			public bool IsAllowedClause(int clause)
			{
				// Clauses 1 to 5 need a select list first, and a clause is refused once it or any
				// later clause has appeared, which enforces SQL clause order. Example: after WHERE
				// (3), FROM (2) is refused because ExistingClauses[3] is true.
				if (clause > SELECT_LIST && clause < ORDER_BY_CLAUSE && !ExistingClauses[SELECT_LIST])
					return false;

				for (var i = clause; i < ExistingClauses.Length; ++i)
				{
					if (ExistingClauses[i])
						return false;
				}

				return true;
			}

			public void ProcessClause(int clause)
			{
				// UNKNOWN (-1) marks nothing; StartUnion relies on this.
				if (clause != UNKNOWN)
					ExistingClauses[clause] = true;
			}

			public void StartUnion(bool waitForUnionAll)
			{
				ExistingClauses = new bool[9 + 2];
				IsCurrentUnion = true;
				IsWaitingForUnionAll = waitForUnionAll;
				ProcessClause(UNKNOWN);
			}
		}

		private const int COMPUTE_CLAUSE = 8;
		private const int FOR_CLAUSE = 9;

		private const int FROM_CLAUSE = 2;

		private const int GROUP_BY_CLAUSE = 4;

		private const int HAVING_CLAUSE = 5;

		private const int INTO_CLAUSE = 1;

		private const int OFFSET_CLAUSE = 7;
		private const int OPTION_CLAUSE = 10;

		private const int ORDER_BY_CLAUSE = 6;

		private const int SELECT_LIST = 0;

		private const int UNKNOWN = -1;

		private const int WHERE_CLAUSE = 3;

		private readonly List<Statement> m_additionalSelects = new List<Statement>();

		/// <summary>
		/// Slots are indexed by clause constants 0 through 10 and filled lazily.
		/// </summary>
		private readonly Statement[] m_clauses = new Statement[ORDER_BY_CLAUSE + 5];

		private readonly List<Statement> m_unions = new List<Statement>();

		internal SelectStatement(SplitByGoResult splitByGoResult, Location location)
			: base(splitByGoResult, location, "{0}")
		{
		}

		internal SelectStatement(Statement statement)
			: base(statement, true)
		{
		}

		public Statement FromClause => m_clauses[FROM_CLAUSE];

		public Statement IntoClause => m_clauses[INTO_CLAUSE];

		public override bool IsStatement => true;

		public Statement SelectList => m_clauses[SELECT_LIST];

		/// <summary>
		/// Each template puts the clause text, at {0}, behind the SELECT keywords that must precede
		/// it; OFFSET gets ORDER BY 1 because OFFSET follows ORDER BY.
		/// </summary>
		private static string GenerateSqlTemplateByClause(int clause)
		{
			switch (clause)
			{
				case SELECT_LIST:
					return "SELECT {0}";

				case INTO_CLAUSE:
				case FROM_CLAUSE:
					return "SELECT * {0}";

				case WHERE_CLAUSE:
				case GROUP_BY_CLAUSE:
				case HAVING_CLAUSE:
				case ORDER_BY_CLAUSE:
					return "SELECT * FROM * {0}";

				case OFFSET_CLAUSE:
					return "SELECT * FROM * ORDER BY 1 {0}";

				case COMPUTE_CLAUSE:
				case FOR_CLAUSE:
				case OPTION_CLAUSE:
					return "SELECT * FROM * {0}";

				default:
					return "{0}";
			}
		}

		public override IEnumerable<Statement> GetChilds()
		{
			// The array itself is returned, null slots included; otherwise the list holds clauses
			// first, then union branches, then additional selects.
			if (m_unions.Count == 0 && m_additionalSelects.Count == 0)
				return m_clauses;

			var childs = new List<Statement>(m_clauses);
			childs.AddRange(m_unions);
			childs.AddRange(m_additionalSelects);
			return childs;
		}

		public bool IsUnion(Statement child)
		{
			return m_unions.Contains(child);
		}
	}
}
