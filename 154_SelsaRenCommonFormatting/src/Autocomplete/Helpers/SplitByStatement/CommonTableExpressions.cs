using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
    /// <summary>
    /// Represents with common table expressions clause of Common table expressions
    /// </summary>
    internal class CommonTableExpressions : Statement
    {
        /// <summary>
        /// Holds childs which are of type CommonTable
        /// </summary>
        private readonly List<CommonTableExpression> m_commonTableExpressions = new List<CommonTableExpression>();

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="splitByGoResult">Owner</param>
        /// <param name="beginLocation">Location where the statement starts</param>
        internal CommonTableExpressions(SplitByGoResult splitByGoResult, SelsaRen.Common.GrammarParser.Location beginLocation)
            : base(splitByGoResult, beginLocation, "WITH {0} ")
        { }

        /// <summary>
        /// Overriden property
        /// </summary>
        public override bool IsStatement
        {
            // The WITH clause only groups its expressions and is not analysed as a statement of
            // its own.
            get { return false; }
        }

        /// <summary>
        /// Gets the childs statements childs
        /// </summary>
        /// <returns>the childs</returns>
        public override IEnumerable<Statement> GetChilds()
        {
            // The list is rebuilt on every call, so callers may change it without touching the
            // stored children.
            List<Statement> statements = new List<Statement>();

            foreach (CommonTableExpression commonTableExpression in m_commonTableExpressions)
            {
                statements.Add(commonTableExpression);
            }

            return statements;
        }

        /// <summary>
        /// Overriden method called after the first Terminals are added
        /// </summary>
        protected override void InternalInitializeChilds()
        {
            // Each comma-separated piece becomes one common table expression; an empty piece, such
            // as one left by a trailing comma, yields no child.
            List<List<TerminalToken>> terminalsChildsCollection = TerminalsHelper.SplitByComma1(Terminals);

            foreach (List<TerminalToken> terminalsChildCollection in terminalsChildsCollection)
            {
                if (terminalsChildCollection.Count > 0)
                {
                    CommonTableExpression commonTableExpression = new CommonTableExpression(SplitByGoResult, terminalsChildCollection[0].Location);
                    commonTableExpression.Terminals.AddRange(terminalsChildCollection);
                    m_commonTableExpressions.Add(commonTableExpression);
                }
            }

            // All children are created before any is initialized, so a child's initialization
            // never runs while the list is still being filled.
            foreach (CommonTableExpression commonTableExpression in m_commonTableExpressions)
            {
                commonTableExpression.InitializeChilds();
            }
        }
    }
}
