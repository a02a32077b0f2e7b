/*
 * Splits an IF statement into three children: the condition, the IF body and the ELSE body. A
 * single pass keeps a nesting depth in stack, raised by IF, CASE and a block-starting BEGIN, and
 * lowered by ELSE and a block-ending END. The first ELSE met at depth zero starts the ELSE body.
 * case_when counts open CASE expressions so that their ELSE does not lower the depth, and after
 * the split every non-null child is initialized.
 */
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
    /// <summary>
    /// Represents with IF..ELSE statement
    /// </summary>
    internal class IfElseStatement : Statement
    {
        private BodyStatement m_elseOperator;
        private Statement m_ifCondition;
        private BodyStatement m_ifOperator;

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="statement">Part of statement</param>
        public IfElseStatement(Statement statement)
            : base(statement, true)
        { }

        /// <summary>
        /// Overriden property
        /// </summary>
        public override bool IsStatement
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets the childs statements childs
        /// </summary>
        /// <returns>the childs</returns>
        public override IEnumerable<Statement> GetChilds()
        {
            return new Statement[] { m_ifCondition, m_ifOperator, m_elseOperator };
        }

        /// <summary>
        /// Overriden method called after the first Terminals are added
        /// </summary>
        protected override void InternalInitializeChilds()
        {
            int stack = 0;
            int case_when = 0;
            // Depth before each open CASE or BEGIN block, restored when its END is reached.
            Stack<int> blocks = new Stack<int>();

            Statement currentChild = null;
            int count = Terminals.Count;

            for (int i = 0; i < count; i++)
            {
                bool initialized = false;

                switch (Terminals[i].Symbol.Index)
                {
                    case (int)SelsaRenMssqlTSqlConstants.Symbols.If:

                        // The post-increment tests the depth before raising it, so only the first
                        // IF opens the condition, while nested IFs raise the depth that their ELSE
                        // later lowers.
                        if (stack++ == 0 && m_ifCondition == null)
                        {
                            int oldCounter = i;
                            i = TerminalsHelper.SkipCondition(Terminals, i);

                            // SkipCondition returning the same index means no condition was read;
                            // the IF token alone goes into the condition, and the template
                            // supplies a placeholder comparison.
                            if (oldCounter == i)
                            {
                                i++;
                                m_ifCondition = new Statement(SplitByGoResult, new SelsaRen.Common.GrammarParser.Location(), "{0} (1 > 2) BEGIN END");
                            }
                            else
                            {
                                m_ifCondition = new Statement(SplitByGoResult, new SelsaRen.Common.GrammarParser.Location(), "{0} BEGIN END");
                            }

                            // Condition tokens run from the IF up to, but not including, the index
                            // SkipCondition returned.
                            for (int j = oldCounter; j < i; j++)
                            {
                                m_ifCondition.Terminals.Add(Terminals[j]);
                            }

                            m_ifOperator = new BodyStatement(SplitByGoResult, new SelsaRen.Common.GrammarParser.Location(), "{0}");
                            currentChild = m_ifOperator;
                            initialized = true;
                        }

                        break;
                    case (int)SelsaRenMssqlTSqlConstants.Symbols.Else:

                        if (stack > 0 && case_when <= 0)
                        {
                            stack--;
                        }

                        // Example: in 'IF a SELECT 1 ELSE SELECT 2', IF raises the depth to 1 and
                        // ELSE lowers it to 0, so the ELSE body starts; the ELSE token itself
                        // joins no child.
                        if (stack == 0 && m_elseOperator == null)
                        {
                            m_elseOperator = new BodyStatement(SplitByGoResult, new SelsaRen.Common.GrammarParser.Location(), "{0}");
                            currentChild = m_elseOperator;
                            continue;
                        }

                        break;
                    case (int)SelsaRenMssqlTSqlConstants.Symbols.Case:
                        // CASE saves the depth and raises it; its END restores the saved value and
                        // lowers the CASE count.
                        blocks.Push(stack);
                        stack++;
                        case_when++;
                        break;
                    case (int)SelsaRenMssqlTSqlConstants.Symbols.Begin:
                        if (BeginEndStatement.IsBeginOfBeginStatement(Terminals, i) > 0)
                        {
                            blocks.Push(stack);
                            stack++;
                        }
                        break;
                    case (int)SelsaRenMssqlTSqlConstants.Symbols.End:
                        if (BeginEndStatement.IsEndOfBeginStatement(Terminals, i) > 0)
                        {
                            // Restores the depth saved by the matching CASE or BEGIN; with nothing
                            // saved, it just lowers the depth by one.
                            stack = blocks.Count > 0 ? blocks.Pop() : stack - 1;

                            if (case_when > 0)
                            {
                                case_when--;
                            }
                        }
                        break;
                }

                // The i < count test covers SkipCondition moving i to the end of the list.
                if (currentChild != null && i < count && !initialized)
                {
                    currentChild.Terminals.Add(Terminals[i]);
                }

                if (initialized)
                {
                    // Stepping back makes the loop process the first body token again, so a BEGIN
                    // that opens the IF body also goes through the switch and is added.
                    i--;
                }
            }

            foreach (Statement child in GetChilds())
            {
                child?.InitializeChilds();
            }
        }
    }
}
