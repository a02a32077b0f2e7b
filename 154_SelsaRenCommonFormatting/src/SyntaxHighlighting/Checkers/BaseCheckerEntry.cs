using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers
{
	/// <summary>
	/// Class that represents pair of token checker and handler
	/// </summary>
	internal class BaseCheckerEntry<T> where T : class
	{
		/// <summary>
		/// Token index
		/// </summary>
		private readonly int m_tokenIndex;

		/// <summary>
		/// The generator
		/// </summary>
		private readonly BaseChecker<T> m_generator;

		/// <summary>
		/// Initializes a new instance of the <see cref="BaseCheckerEntry&lt;T&gt;"/> class.
		/// </summary>
		/// <param name="tokenIndex">Index of the token.</param>
		/// <param name="generator">The generator.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
		internal BaseCheckerEntry(int tokenIndex, BaseChecker<T> generator)
		{
			// The checker is stored without a null check; a null checker would fail later when the
			// list runs it.
			m_tokenIndex = tokenIndex;
			m_generator = generator;
		}

		/// <summary>
		/// Gets the index of the token.
		/// </summary>
		/// <value>The index of the token.</value>
		internal int TokenIndex
		{
			get
			{
				return m_tokenIndex;
			}
		}

		/// <summary>
		/// Gets the generator.
		/// </summary>
		/// <value>The generator.</value>
		internal BaseChecker<T> Generator
		{
			get
			{
				return m_generator;
			}
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String"/> that represents this instance.
		/// </returns>
		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "[{0}] applied to token [{1}]", m_generator, m_tokenIndex);
		}
	}
}
