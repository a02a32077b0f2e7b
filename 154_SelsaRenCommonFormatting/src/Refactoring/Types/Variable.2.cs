using System;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Helpers;

namespace SelsaRen.Common.Formatting.Refactoring.Types
{
    /// <summary>
    /// Represents an instance for variable
    /// </summary>
    internal class Variable
    {
        /// <summary>
        /// Get and set variable name
        /// </summary>
        protected string name;
        /// <summary>
        /// This is null when the variable is built from a name only.
        /// </summary>
        private readonly TerminalToken m_terminal;

        /// <summary>
        /// Gets or sets name of variable
        /// </summary>
        /// <value>
        /// Name of variable
        /// </value>
        public string Name
        {
            get { return name; }
            protected set { name = value; }
        }

        internal TerminalToken Terminal
        {
            get { return m_terminal; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Variable"/> class with specified name
        /// </summary>
        /// <param name="name">This is value for new instance of <see cref="Variable"/></param>
        internal Variable(string name)
        {
            this.Name = name;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Variable"/> class with specified terminal
        /// </summary>
        /// <param name="terminal">Specified terminal</param>
        internal Variable(TerminalToken terminal)
        {
            m_terminal = terminal;
            // The name is the raw token text with no trimming or case change.
            Name = terminal.Text;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// <seealso cref="M:System.Object.GetHashCode"/>
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // This throws when Name is null. Variables built from a null name cannot be hashed.
            return Name.GetHashCode();
        }

        /// <summary>
        /// Creates a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// <seealso cref="M:System.Object.ToString"/>
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            return Name;
        }
    }
}
