/*
 * Splits a WHILE statement's tokens into a condition and a body. TerminalsHelper.SkipCondition
 * gives the index where the condition ends. Tokens before that index become a plain Statement with
 * the template "{0} BEGIN END", and the rest become a BodyStatement starting at that token.
 * GetChilds can return a null BodyStatement when there is no body.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser;
namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
    internal class WhileStatement : Statement
    {
        public WhileStatement(Statement statement)
            :base(statement, true)
        {
        }

        internal WhileStatement(SplitByGoResult splitByGoResult, Location beginLocation)
            : base(splitByGoResult, beginLocation, "{0}")
        {            
        }

        internal WhileStatement(SplitByGoResult splitByGoResult, SyntaxHighlighting.Location beginLocation)
            : base(splitByGoResult, beginLocation, "{0}")
        {            
        }

        private Statement whileCondition;
        public BodyStatement BodyStatement { get; private set; }

        public override bool IsStatement
        {
            get
            {
                return true;
            }
        }

        public override IEnumerable<Statement> GetChilds()
        {
            return new Statement[] { whileCondition, BodyStatement };
        }

        protected override void InternalInitializeChilds()
        {
            // A result of 0 is handled as having no split point: every token becomes condition and
            // conditionIndex is set to Count, so no body is built. With 5 tokens and a result of
            // 3, tokens 0 to 2 form the condition, and tokens 3 and 4 form the body, located at
            // token 3.
            int conditionIndex = TerminalsHelper.SkipCondition(Terminals, 0);

            if (conditionIndex == 0)
            {
                whileCondition = new Statement(SplitByGoResult, new Location(), "{0} BEGIN END");
                for (int i = 0; i < Terminals.Count; i++)
                    whileCondition.Terminals.Add(Terminals[i]);

                conditionIndex = Terminals.Count;
            }
            else
            {
                whileCondition = new Statement(SplitByGoResult, new Location(), "{0} BEGIN END");
                for (int i = 0; i < conditionIndex; i++)
                    whileCondition.Terminals.Add(Terminals[i]);
            }

            // An index at or past the end means nothing is left for a body, so BodyStatement stays
            // unset.
            if (conditionIndex >= Terminals.Count)
            {
                return;
            }
            BodyStatement = new BodyStatement(SplitByGoResult, Terminals[conditionIndex].Location, "{0}");
            for (int i = conditionIndex; i < Terminals.Count; i++)
                BodyStatement.Terminals.Add(Terminals[i]);
        }
    }
}
