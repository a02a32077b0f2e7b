using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Trigger.ActionList
{
	/// <summary>
	///     Represent checker which verify duplication of DML trigger action
	/// </summary>
	class TriggerActionDuplicationChecker : Checker
	{
		/// <summary>
		///     Checks the syntax tree for errors
		/// </summary>
		/// <param name="token">Syntax token</param>
		/// <param name="context">Checker context</param>
		/// 
		/// <exception cref="ArgumentNullException">
		///     token
		///     or
		///     context
		/// </exception>
		protected override void Check(Token token, CheckerContext context)
		{
			if (token == null)
				throw new ArgumentNullException("token");
			if (context == null)
				throw new ArgumentNullException("context");

			// Without a known server version the duplication check is skipped entirely.
			if (context.MetadataHelper.ServerVersion == SelsaRen.Common.Formatting.Refactoring.Enums.ServerVersion.Unknown)
				return;

			List<Token> triggerActions;
			List<int> precedingActions;

			triggerActions = token.AsNonterminal.FindTokensNonRecursive(new[] { 861, 1543, 557 });
			precedingActions = new List<int>();

			// Iterate list of triggers events
			foreach (Token t in triggerActions)
			{
				// Check delete or insert event
				if (precedingActions.Contains(t.Symbol.Index))
				{
					context.Highlighter.AddError(new SyntaxError(Resource.ERRORDUPLICATETRIGGERACTION, ObjectName.GetObjectName(t).Name, t));
					// Only the first repeated action is reported.
					return;
				}

				precedingActions.Add(t.Symbol.Index);
			}
		}
	}
}
