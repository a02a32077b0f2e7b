/*
 * Connects a parser's per-statement events to the ProcessStatement event and lets subclasses
 * decide what to forward. The constructor subscribes to StatementAction and Finish unsubscribes,
 * so Finish is called once parsing ends. Subclasses flush any pending statements before calling
 * the base Finish. NullStatementCombiner forwards each statement or error as it arrives.
 */
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting
{
    abstract internal class StatementCombiner
    {
        private readonly Parser parser;

        protected StatementCombiner(Parser parser)
        {
            this.parser = parser;
            this.parser.StatementAction += OnStatementActionHandler;
        }

        virtual public void Finish()
        {
            this.parser.StatementAction -= OnStatementActionHandler;
        }

        abstract protected void OnStatementActionHandler(ParserState action, Location location,
            NonterminalToken statementRoot, string errorStatement);

        public delegate void ProcessStatementHandler(NonterminalToken statementRoot, string errorStatement);

        public event ProcessStatementHandler ProcessStatement;

        protected void DoProcessStatement(NonterminalToken statementRoot, string errorStatement)
        {
            // With no subscriber, statements are dropped.
            if (ProcessStatement != null)
                ProcessStatement(statementRoot, errorStatement);
        }
    }

    internal class NullStatementCombiner : StatementCombiner
    {
        public NullStatementCombiner(Parser parser)
            : base(parser)
        {
        }

        protected override void OnStatementActionHandler(ParserState action, Location location,
            NonterminalToken statementRoot, string errorStatement)
        {
            // When a root is present, the error text is passed on as null.
            if (statementRoot != null)
                DoProcessStatement(statementRoot, null);
            else
                DoProcessStatement(null, errorStatement);
        }
    }
}
