using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers
{
	/// <summary>
	/// Class that represents generic syntax highlighting checker
	/// </summary>
	/// <typeparam name="T">The type of syntax highlighting generator</typeparam>
	internal abstract class BaseChecker<T> where T : class
	{
		/// <summary>
		/// Returns a <see cref="System.String"/> that represents this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String"/> that represents this instance.
		/// </returns>
		public override string ToString()
		{
			return GetType().Name;
		}

		/// <summary>
		/// Checks the specified token.
		/// </summary>
		/// <param name="token">The token.</param>
		/// <param name="context">The context.</param>
		protected abstract void Check(Token token, T context);

		/// <summary>
		/// Runs the check.
		/// </summary>
		/// <param name="token">The token.</param>
		/// <param name="context">The context.</param>
		internal void RunCheck(Token token, T context)
		{
			// This is the only entry point into Check, so callers outside the hierarchy go through
			// RunCheck.
			Check(token, context);
		}
	}
}
