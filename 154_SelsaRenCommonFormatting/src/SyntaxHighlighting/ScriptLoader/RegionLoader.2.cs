using System;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptLoader
{
	/// <summary>
	/// Checks if query text is regions code
	/// </summary>
	class RegionLoader : Checker
	{
		/// <summary>
		/// Checks the specified token.
		/// </summary>
		/// <param name="token">The token.</param>
		/// <param name="context">The context.</param>
		/// <exception cref="System.ArgumentNullException">token</exception>
		protected override void Check(Token token, CheckerContext context)
		{
			if (token == null)
			{
				throw new ArgumentNullException("token");
			}

			if (context == null)
			{
				throw new ArgumentNullException("context");
			}

			// The region spans the token from its first to its last location.
			Location beginLocation = new Location(ParsedTreeHelper.GetBeginLocation(token));
			Location endLocation = new Location(ParsedTreeHelper.GetEndLocation(token, false));
			context.Highlighter.AddScriptRegion(beginLocation, endLocation);
		}
	}
}
