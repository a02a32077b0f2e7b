/*
 * Splits an UPDATE statement's tokens into fixed clause slots held in an array indexed by the
 * constants below. InternalInitializeChilds walks the tokens once, tracking parenthesis depth and
 * whether each open bracket level has seen a SELECT. The first UPDATE fixes the main level, clause
 * keywords may switch the current slot through ProcessClause, and each token is appended to the
 * current slot's Statement, which is created on first use. After the walk, a TOP clause is split
 * off the front of the destination, and every non-null slot is initialized.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Symbols;
using SelsaRen.Common.GrammarParser.Tokens;
using SymbolType = SelsaRen.Common.Formatting.GrammarSymbols.SymbolType;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
    internal class UpdateStatement : Statement
    {
        /// <summary>
        /// Bundles the mutable scan state so that ProcessClause can read and change it during the
        /// token walk.
        /// </summary>
        private class ProcessClauseParams
        {
            //Stack for indicate if exist select at current level
            public Stack<bool> ExistSelect { get; } = new Stack<bool>();
            //Current recognized clause
            public int CurrentClause { get; set; } = UNKNOWN;
            //Level where are placed clauses(depend of presence of with statement)
            public int MainLevel { get; set; } = UNKNOWN;
            //Current level
            public int CurrentLevel { get; set; } = 0;
            //Next clause to recognize
            public int TargetClause { get; set; } = UNKNOWN;
        }

        /// <summary>
        /// These constants are both slot indexes into clauses and the clause order; ProcessClause
        /// relies on that order when it checks whether a later slot already exists. Indexes 0 to 6
        /// match the array size of 7.
        /// </summary>
        private const int DESTINATION = 1;
        private const int FROM_CLAUSE = 4;
        private const int OPTION_CLAUSE = 6;
        private const int OUTPUT_CLAUSE = 3;
        private const int SET_CLAUSE = 2;
        private const int TOP_CLAUSE = 0;
        private const int UNKNOWN = -1;
        private const int WHERE_CLAUSE = 5;

        /// <summary>
        /// GetChilds returns this array itself, so callers see null entries for clauses that are
        /// absent.
        /// </summary>
        private readonly Statement[] clauses = new Statement[7];

        internal UpdateStatement(Statement statement)
            : base(statement, true)
        {
        }

        /// <summary>
        /// Holds the tokens between the first UPDATE and the first accepted clause keyword, without
        /// the UPDATE token itself. A leading TOP part is moved out of it by InitializeTopClause.
        /// </summary>
        public Statement Destination
        {
            get { return clauses[DESTINATION]; }
        }

        public Statement FromClause
        {
            get { return clauses[FROM_CLAUSE]; }
        }

        public override bool IsStatement
        {
            get { return true; }
        }

        public override IEnumerable<Statement> GetChilds()
        {
            return clauses;
        }

        protected override void InternalInitializeChilds()
        {
            IEnumerator<TerminalToken> iterator = Terminals.GetEnumerator();
            iterator.Reset();

            ProcessClauseParams processClauseParams = new ProcessClauseParams();

            while (iterator.MoveNext())
            {
                if (iterator.Current != null)
                {
                    var current = iterator.Current;
                    switch (((int) current.Symbol.Index))
                    {
                        // Every open bracket pushes a false flag and every counted close pops one,
                        // so the stack size follows CurrentLevel. A close at depth zero is
                        // ignored, so the stack is never popped while empty.
                        case ((int) SymbolType.OC_PAREN):
                            processClauseParams.CurrentLevel++;
                            //Open new level, at begin no select statement
                            processClauseParams.ExistSelect.Push(false);
                            break;
                        case ((int) SymbolType.CC_PAREN):
                            if (processClauseParams.CurrentLevel > 0)
                            {
                                processClauseParams.CurrentLevel--;
                                //Close current level and clear flag
                                processClauseParams.ExistSelect.Pop();
                            }
                            break;
                        // A SELECT inside brackets marks the innermost level as a subquery, so
                        // clause keywords there stay in the current slot. At depth zero nothing is
                        // recorded.
                        case ((int) SymbolType.SELECT):
                            if (processClauseParams.CurrentLevel > 0)
                            {
                                //If select is present, mean that clauses are not in main statement
                                processClauseParams.ExistSelect.Pop();
                                processClauseParams.ExistSelect.Push(true);
                            }
                            break;
                        // Only the first UPDATE sets MainLevel, to the depth at which it appears.
                        // continue keeps that UPDATE token out of every slot, while later UPDATE
                        // tokens go to the current slot.
                        case ((int) SymbolType.UPDATE):
                            if (processClauseParams.MainLevel == UNKNOWN)
                            {
                                processClauseParams.MainLevel = processClauseParams.CurrentLevel;
                                processClauseParams.CurrentClause = DESTINATION;
                                continue;
                            }
                            break;
                        // After ProcessClause, the keyword token falls through and is added to the
                        // possibly new slot. For UPDATE t SET a = 1 WHERE b = 2, Destination is
                        // [t], SET is [SET, a, =, 1] and WHERE is [WHERE, b, =, 2].
                        case ((int) SymbolType.SET):
                            processClauseParams.TargetClause = SET_CLAUSE;
                            ProcessClause(processClauseParams);
                            break;
                        case ((int) SymbolType.OUTPUT):
                            processClauseParams.TargetClause = OUTPUT_CLAUSE;
                            ProcessClause(processClauseParams);
                            break;
                        case ((int) SymbolType.FROM):
                            processClauseParams.TargetClause = FROM_CLAUSE;
                            ProcessClause(processClauseParams);
                            break;
                        case ((int) SymbolType.WHERE):
                            processClauseParams.TargetClause = WHERE_CLAUSE;
                            ProcessClause(processClauseParams);
                            break;
                        case ((int) SymbolType.OPTION):
                            processClauseParams.TargetClause = OPTION_CLAUSE;
                            ProcessClause(processClauseParams);
                            break;
                    }

                    // Tokens before the first UPDATE are dropped, because CurrentClause stays
                    // UNKNOWN until then. A slot is created at the location of its first token,
                    // which is the clause keyword for every slot except the destination.
                    if (processClauseParams.CurrentClause != UNKNOWN)
                    {
                        if (clauses[processClauseParams.CurrentClause] == null)
                        {
                            // FROM, WHERE and SET get dedicated types that are told they sit in an
                            // UPDATE. The destination, OUTPUT and OPTION become plain Statements
                            // with templates from GenerateSqlTemplateByClause.
                            switch (processClauseParams.CurrentClause)
                            {
                                case FROM_CLAUSE:
                                    clauses[processClauseParams.CurrentClause] = new FromClause(SplitByGoResult,
                                                                                                current.Location, FromLocation.Update);
                                    break;
                                case WHERE_CLAUSE:
                                    clauses[processClauseParams.CurrentClause] = new WhereClause(SplitByGoResult,
                                                                                                 current.Location, WhereLocation.Update);
                                    break;
                                case SET_CLAUSE:
                                    clauses[processClauseParams.CurrentClause] = new SetClause(SplitByGoResult,
                                                                                               new Location(current.Location));
                                    break;
                                default:
                                    clauses[processClauseParams.CurrentClause] = new Statement(SplitByGoResult,
                                                                                               new Location(current.Location), GenerateSqlTemplateByClause(processClauseParams.CurrentClause));
                                    break;
                            }
                        }
                        clauses[processClauseParams.CurrentClause].Terminals.Add(current);
                    }

                }
            }

            //Destination of update is top clause
            clauses[TOP_CLAUSE] = StatementsHelper.InitializeTopClause(Destination, "UPDATE {0}");

            // The TOP slot is filled just before this loop, so it is initialized along with the
            // others. It stays null when there is no destination or the destination does not start
            // with TOP.
            foreach (var item in clauses)
            {
                if (item != null)
                    item.InitializeChilds();
            }
        }

        /// <summary>
        /// Each template gives a clause's tokens a minimal UPDATE prefix around {0}. TOP and the
        /// destination share "UPDATE {0}", and any other value gives the bare "{0}".
        /// </summary>
        private static string GenerateSqlTemplateByClause(int clause)
        {
            switch (clause)
            {
                case (TOP_CLAUSE):
                    return "UPDATE {0}";
                case (DESTINATION):
                    return "UPDATE {0}";
                case (SET_CLAUSE):
                    return "UPDATE * {0}";
                case (OUTPUT_CLAUSE):
                    return "UPDATE [*] SET [*] = 0 {0}";
                case (FROM_CLAUSE):
                    return "UPDATE * SET * =0 {0}";
                case (WHERE_CLAUSE):
                    return "UPDATE * SET * =0 {0}";
                case (OPTION_CLAUSE):
                    return "UPDATE * SET * =0 {0}";
            }
            return "{0}";
        }

        /// <summary>
        /// At the main level, the target always becomes the current clause. Deeper, the switch
        /// happens only when the innermost level has no SELECT and no slot from the target onward
        /// exists yet; all deeper levels are then popped back to the main level. In UPDATE t SET a
        /// = (1 WHERE x = 1, the WHERE at depth 1 pops one level and starts the WHERE slot. Inside
        /// (SELECT ... WHERE ...), or when a WHERE or OPTION slot already exists, the keyword stays
        /// in the current slot.
        /// </summary>
        private void ProcessClause(ProcessClauseParams processClauseParams)
        {
            if (processClauseParams.CurrentLevel == processClauseParams.MainLevel)
            {
                processClauseParams.CurrentClause = processClauseParams.TargetClause;
                return;
            }

            if (!processClauseParams.ExistSelect.Peek())
            {
                bool isLastStatement = true;
                for (var i = processClauseParams.TargetClause; i < clauses.Length; i++)
                {
                    if (clauses[i] != null)
                    {
                        isLastStatement = false;
                        break;
                    }
                }
                if (isLastStatement)
                {
                    //If select statement not exist, close all levels up to main level
                    for (var i = processClauseParams.CurrentLevel; i > processClauseParams.MainLevel; i--)
                    {
                        processClauseParams.ExistSelect.Pop();
                    }

                    processClauseParams.CurrentLevel = processClauseParams.MainLevel;
                    processClauseParams.CurrentClause = processClauseParams.TargetClause;
                }
            }
        }
    }
}
