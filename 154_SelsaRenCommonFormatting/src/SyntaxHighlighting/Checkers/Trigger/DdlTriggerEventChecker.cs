using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Tokens;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Trigger
{
	/// <summary>
	///     Represent checker which verify validity of database events for DDL trigger
	/// </summary>
	class DdlTriggerEventChecker : Checker
	{
		/// <summary>
		///     Represent list of available symbol indexes for database events
		/// </summary>
		private static readonly List<int> s_databaseEvents = new List<int> {
			485, 471, 84, 355, 590, 486, 470, 83, 354, 589, 472, 85, 356, 591, 473, 87, 477, 91, 359, 594, 480,
			55, 56, 640, 641, 482, 95, 364, 600, 483, 96, 365, 601, 497, 561, 797, 1285, 503, 108, 380, 617, 516,
			53, 120, 392, 628, 629, 519, 122, 395, 632, 530, 131, 404, 643, 536, 134, 409, 648, 487, 238, 366,
			602, 1528, 489, 368, 604, 493, 99, 371, 608, 494, 100, 372, 609, 495, 102, 374, 611, 496, 103, 375,
			612, 506, 507, 111, 384, 620, 508, 112, 385, 621, 509, 113, 386, 622, 510, 114, 387, 623, 518, 239,
			394, 631, 1529, 520, 123, 396, 633, 521, 124, 397, 634, 528, 476, 90, 358, 593, 478, 360, 595, 505,
			110, 382, 619, 511, 115, 388, 624, 513, 117, 390, 626, 517, 121, 393, 630, 526, 129, 401, 639, 531,
			405, 644, 533, 499, 101, 104, 373, 376, 402, 412, 610, 613, 529, 403, 642, 1544, 532, 132, 406, 645,
			537, 135, 410, 649, 534, 133, 407, 646, 535, 408, 647, 539, 137, 413, 651, 1249
		};

		/// <summary>
		///     Initializes the <see cref="DdlTriggerEventChecker" /> class.
		/// </summary>
		static DdlTriggerEventChecker()
		{
			// BinarySearch in CheckTriggerEvents needs ascending order, so the list is sorted once
			// here and must stay sorted if entries are added later.
			s_databaseEvents.Sort();
		}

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

			Token triggerTriggerType;

			// The first child matching 434 or 1350 decides the trigger kind; only 434 is checked
			// further, so a missing match or 1350 ends the check.
			triggerTriggerType = token.AsNonterminal.FindTokenNonRecursive(new[] { 434, 1350 });

			// Only for DDL trigger
			if (triggerTriggerType == null || triggerTriggerType.Symbol.Index != 434)
				return;


			List<Token> triggerDatabaseEvents;
			List<Token> triggerServerEvents;

			// Database and server event lists are both gathered recursively and checked against
			// the same table, so a server event index absent from s_databaseEvents is reported as
			// invalid.
			triggerDatabaseEvents = token.AsNonterminal.FindTokens(new[] { 2192 });
			triggerServerEvents = token.AsNonterminal.FindTokens(new[] { 2186 });


			// Each list stops at its own first invalid event, so one trigger can get at most two
			// errors, one per list.
			CheckTriggerEvents(context, triggerDatabaseEvents);
			CheckTriggerEvents(context, triggerServerEvents);
		}

		/// <summary>
		///     Checks the list of events for errors
		///     Add token to error list if event is not valid
		/// </summary>
		/// <param name="context">Checker context</param>
		/// <param name="triggerEvents">List of database events</param>
		private static void CheckTriggerEvents(CheckerContext context, IEnumerable<Token> triggerEvents)
		{
			TerminalToken triggerEventTerminalToken;

			foreach (Token t in triggerEvents)
			{
				// The event's symbol is taken from the first child, which assumes every event
				// nonterminal has at least one child and that it is a terminal.
				triggerEventTerminalToken = t.AsNonterminal.Tokens[0].AsTerminal;
				if (s_databaseEvents.BinarySearch(triggerEventTerminalToken.Symbol.Index) < 0)
				{
					context.Highlighter.AddError(new SyntaxError(Resource.ERRORTRIGGEREVENTTYPE, t));
					// Only the first invalid event in the list is reported; later ones are not
					// marked until this one is corrected.
					return;
				}
			}
		}
	}
}
