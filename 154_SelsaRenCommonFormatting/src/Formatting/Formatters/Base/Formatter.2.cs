using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.Formatting.Formatting.Nodes;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.Formatting.Formatting.Formatters.Parenthesis;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Base
{
    /// <summary>
    /// Abstract Base class for FormatterEntrys to extend.
    /// Implements basic methods for Formatting, Logging and checking
    /// Important properties in the tokens to store formatted properties
    /// </summary>
    internal abstract class Formatter : IFormatter
    {
        /// <summary>
        /// The logger to holds information about the format.
        /// </summary>
        internal FormattingLogger logger;

        /// <summary>
        /// Format settings shared with every formatter that is built from the same options
        /// instance.
        /// </summary>
        internal FormattingOptions options;

        /// <summary>
        /// The logger and the settings under the names that the formatters read them by.
        /// </summary>
        protected FormattingLogger m_logger => logger;

        protected FormattingOptions m_options => options;

        /// <summary>
        /// Initializes a new instance of the Formatter class.
        /// </summary>
        /// <param name="options">Format settings</param>
        protected Formatter(FormattingOptions options, FormattingLogger logger)
        {
            this.options = options;
            this.logger = logger;
        }

        /// <summary>
        /// Each subclass applies its own rule to one token, using the context for information
        /// shared across calls.
        /// </summary>
        public abstract void Format(Token token, FormattingContext formattingContext);

        /// <summary>
        /// Callers go through RunFormat so a subclass can wrap extra steps around Format.
        /// </summary>
        public virtual void RunFormat(Token token, FormattingContext formattingContext)
        {
            Format(token, formattingContext);
        }

        /// <summary>
        /// Get the class as a string
        /// </summary>
        /// <returns>The name of the formatter type</returns>
        public override string ToString()
        {
            return GetType().Name;
        }
    }
}
