using System;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.GrammarParser
{
    /// <summary>
    /// Parsed statement
    /// </summary>
    public class ParsedStatement
    {
        /// <summary>
        /// Arguments are stored as given, with no checks, so root and errorStatement may be null.
        /// The location is kept by reference, so later changes to that object show here.
        /// </summary>
        public ParsedStatement(Location location, NonterminalToken root, String errorStatement)
        {
            this.Root = root;
            this.ErrorStatement = errorStatement;
            this.Location = location;
        }

        /// <summary>
        /// Gets error sql statement text
        /// </summary>
        public String ErrorStatement { get; private set; }

        /// <summary>
        /// Gets statement location
        /// </summary>
        public Location Location { get; private set; }

        /// <summary>
        /// Gets root token
        /// </summary>
        public NonterminalToken Root { get; private set; }
    }
}
