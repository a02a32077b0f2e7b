namespace SelsaRen.Common.Formatting.Formatting.Formatters.Base
{
	#region

	using SelsaRen.Common.GrammarParser.Tokens;
	using SelsaRen.Common.Formatting.Exceptions;

	#endregion

	/// <summary>
	/// Base for all formatters; RunFormat is the entry point the formatter lists call, and by
	/// default it just forwards to Format so subclasses can wrap extra work around it.
	/// </summary>
	internal abstract class Formatter : IFormatter
	{
		protected FormattingLogger m_logger;
		protected FormattingOptions m_options;

		protected Formatter(FormattingOptions options, FormattingLogger logger)
		{
			this.m_options = options;
			this.m_logger = logger;
		}

		public virtual void RunFormat(Token token, FormattingContext formattingContext)
		{
			this.Format(token, formattingContext);
		}

		public abstract void Format(Token token, FormattingContext formattingContext);

		/// <summary>
		///     Returns a string that represents the current object.
		/// </summary>
		/// <returns>
		///     A string that represents the current object.
		/// </returns>
		public override string ToString()
		{
			// The type name is what FormatterEntryList.ToString prints for each registered
			// formatter.
			return this.GetType().Name;
		}
	}


	/// <summary>
	///     This class identifies the dependency of a token (tokenId) to the formatter specified during instance
	///     creation, as well as the originating grammar.
	/// </summary>
	internal class FormatterEntry
	{
		/// <summary>
		///     Initializes a new instance of the <see cref="FormatterEntry" /> class.
		/// </summary>
		/// <param name="formatter">Reference to the formatter object.</param>
		/// <param name="grammar">Reference to the grammar. We need this to access the SymbolTable (to identify tokenIndex by symbol name).</param>
		internal FormatterEntry(IFormatter formatter, SelsaRen.Common.GrammarParser.Grammar grammar) : this(0, formatter, grammar)
		{
		}

		/// <summary>
		///     Initializes a new instance of the <see cref="FormatterEntry" /> class.
		/// </summary>
		/// <param name="tokenIndex">The tokenIndex associated with this formatter.</param>
		/// <param name="formatter">Reference to the formatter object.</param>
		/// <param name="grammar">Reference to the grammar. We need this to access the SymbolTable (to identify tokenIndex by symbol name).</param>
		internal FormatterEntry(int tokenIndex, IFormatter formatter, SelsaRen.Common.GrammarParser.Grammar grammar)
		{
			this.TokenIndex = tokenIndex;
			this.Formatter = formatter;
			this.grammar = grammar;
		}

		/// <summary>
		///     Gets formatter which need to be applied to a token (with TokenId=tokenId)
		/// </summary>
		internal IFormatter Formatter { get; }

		/// <summary>
		///     Gets tokenIndex related to the formatter.
		/// </summary>
		internal int TokenIndex { get; }

		/// <summary>
		///     Returns a string that represents the current object.
		/// </summary>
		/// <returns>
		///     A string that represents the current object.
		/// </returns>
		public override string ToString()
		{
			// Indexes the grammar's symbol table with TokenIndex, so an entry built with the
			// two-argument constructor reports symbol 0.
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "[{0}] applied to token [{1}] [{2}]", this.Formatter, this.TokenIndex,
				this.grammar.GetSymbolTable()[this.TokenIndex]);
		}

		// Holds grammar's Symbol table in order to retrieve symbol names
		private readonly SelsaRen.Common.GrammarParser.Grammar grammar;
	}
}
