/*
 * Base variable carrying a name and, when built from a parsed terminal, that terminal; hashing
 * follows Name.
 */
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Refactoring.Types
{
    internal class Variable
    {
        protected string name;

        internal Variable(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Name is the terminal's Text as written; Terminal stays null for variables built from a
        /// string.
        /// </summary>
        internal Variable(TerminalToken terminal)
        {
            Terminal = terminal;
            Name = terminal.Text;
        }

        public string Name
        {
            get => name;
            protected set => name = value;
        }

        internal TerminalToken Terminal { get; }

        public override int GetHashCode()
        {
            return Name.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
