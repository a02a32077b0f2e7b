/*
 * Detects DDL trigger event lists that name the same event twice, either directly or through an
 * event group whose members overlap another entry. The static constructor builds two read-only
 * tables: eventGroups maps a group symbol index to the event indexes it covers, with larger groups
 * assembled from smaller ones, and eventsNames maps an event index to the text shown in the error.
 * Check hands two symbol indexes to CheckActions, which collects the matching action tokens, reads
 * each one's first terminal symbol and passes it to ProcessActions together with one shared list
 * of indexes already seen. ProcessActions either expands a group or handles a single event, and
 * the first reported duplicate adds one error and ends the scan.
 */
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Tokens;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Trigger.ActionList
{
	/// <summary>
	///     Represent checker which verify duplication of DDL trigger database and server events
	/// </summary>
	class DdlTriggerActionDuplicationChecker : Checker
	{
		/// <summary>
		///     Represent dictionary contain DDL trigger database and server events used in checking
		/// </summary>
		static readonly IDictionary<int, int[]> eventGroups;
		/// <summary>
		///     Represent dictionary contain DDL trigger database an server events names used in checking
		/// </summary>
		static readonly IDictionary<int, String> eventsNames;

		/// <summary>
		///     Initializes the <see cref="DdlTriggerActionDuplicationChecker" /> class.
		/// </summary>
		static DdlTriggerActionDuplicationChecker()
		{
			// Both tables are filled once, in this static constructor, and are only read
			// afterwards by the processing methods.
			eventGroups = new Dictionary<int, int[]>();
			eventsNames = new Dictionary<int, string>();

			// For database
			eventGroups[471] = new[] { 355, 84, 590 };
			eventGroups[470] = new[] { 354, 83, 589 };
			eventGroups[472] = new[] { 356, 85, 591 };
			eventGroups[473] = new[] { 87 };
			eventGroups[477] = new[] { 359, 91, 594 };
			eventGroups[480] = new[] { 55, 640, 56, 641 };
			eventGroups[482] = new[] { 364, 95, 600 };
			eventGroups[483] = new[] { 365, 96, 601 };
			eventGroups[497] = new[] { 797, 561, 1285 };
			eventGroups[503] = new[] { 380, 108, 617 };
			eventGroups[516] = new[] { 392, 120, 628, 53, 629 };
			eventGroups[519] = new[] { 395, 122, 632 };
			eventGroups[530] = new[] { 131, 404, 643 };
			eventGroups[536] = new[] { 409, 134, 648 };
			// Group 486 is the union of thirteen groups, so every one of them must already be
			// assigned above; reading a key that is not yet in the dictionary throws
			// KeyNotFoundException. ConcatArrays copies the current contents, so reassigning one
			// of those entries later would not change 486.
			eventGroups[486] = ConcatArrays(eventGroups[470], eventGroups[472], eventGroups[473], eventGroups[477], eventGroups[480], eventGroups[482], eventGroups[483],
											eventGroups[497], eventGroups[503], eventGroups[516], eventGroups[519], eventGroups[530], eventGroups[536]);

			eventGroups[487] = new[] { 366, 602, 238, 1528 };
			eventGroups[489] = new[] { 368, 604 };
			eventGroups[493] = new[] { 371, 99, 608 };
			eventGroups[494] = new[] { 372, 100, 609 };
			eventGroups[495] = new[] { 374, 102, 611 };
			eventGroups[496] = new[] { 375, 103, 612 };
			eventGroups[507] = new[] { 384, 111, 620 };
			eventGroups[508] = new[] { 385, 112, 621 };
			// Composite group: 506 covers the three members of 507 followed by the three members
			// of 508, six indexes in all.
			eventGroups[506] = ConcatArrays(eventGroups[507], eventGroups[508]);
			eventGroups[509] = new[] { 386, 113, 622 };
			eventGroups[510] = new[] { 387, 114, 623 };
			eventGroups[518] = new[] { 394, 631, 239, 1529 };
			eventGroups[520] = new[] { 396, 123, 633 };
			eventGroups[521] = new[] { 397, 124, 634 };
			eventGroups[476] = new[] { 358, 90, 593 };
			eventGroups[478] = new[] { 360, 595 };
			eventGroups[505] = new[] { 382, 110, 619 };
			eventGroups[511] = new[] { 388, 115, 624 };
			eventGroups[513] = new[] { 390, 117, 626 };
			eventGroups[517] = new[] { 393, 121, 630 };
			eventGroups[526] = new[] { 401, 129, 639 };
			// Composite of seven groups assigned just above; it depends on the same ordering rule
			// as 486.
			eventGroups[528] = ConcatArrays(eventGroups[476], eventGroups[478], eventGroups[505], eventGroups[511], eventGroups[513], eventGroups[517], eventGroups[526]);
			eventGroups[531] = new[] { 405, 644 };
			eventGroups[499] = new[] { 376, 104, 613, 412, 402, 373, 101, 610 };
			eventGroups[529] = new[] { 403, 1544, 642 };
			eventGroups[532] = new[] { 406, 132, 645 };
			eventGroups[537] = new[] { 410, 135, 649 };
			// Composite of four groups. Group 499 already holds eight indexes on its own.
			eventGroups[533] = ConcatArrays(eventGroups[499], eventGroups[529], eventGroups[532], eventGroups[537]);
			eventGroups[534] = new[] { 407, 133, 646 };
			eventGroups[535] = new[] { 408, 647 };
			eventGroups[539] = new[] { 413, 137, 651 };

			// Group 485 combines event 1249 with group 471 and the other database-level groups,
			// including the composites 486, 506, 528 and 533. It therefore has to be built after
			// all of them.
			eventGroups[485] = ConcatArrays(new[] { 1249 }, eventGroups[471], eventGroups[486], eventGroups[487],
				eventGroups[489], eventGroups[493], eventGroups[494], eventGroups[495], eventGroups[496], eventGroups[506],
				eventGroups[509],
				eventGroups[510], eventGroups[518], eventGroups[520], eventGroups[521], eventGroups[528], eventGroups[531], eventGroups[533],
				eventGroups[534], eventGroups[535], eventGroups[539]);

			// For server
			eventGroups[475] = new[] { 357, 89, 592 };
			eventGroups[484] = new[] { 363, 94, 599 };
			eventGroups[488] = new[] { 367, 97, 603 };
			eventGroups[490] = new[] { 369, 98, 605 };
			eventGroups[492] = new[] { 370, 607 };
			eventGroups[501] = new[] { 378, 615 };
			// Group 500 is three events of its own followed by the two members of group 501.
			// Because of this, listing 500 after 501 reports a duplicate.
			eventGroups[500] = ConcatArrays(new[] { 377, 106, 614 }, eventGroups[501]);
			eventGroups[504] = new[] { 381, 109, 618 };
			eventGroups[512] = new[] { 389, 116, 625 };
			eventGroups[515] = new[] { 391, 119, 627 };
			eventGroups[538] = new[] { 411, 136, 650 };
			// Group 514 is event 118 followed by the members of groups 515 and 538.
			eventGroups[514] = ConcatArrays(new[] { 118 }, eventGroups[515], eventGroups[538]);
			eventGroups[474] = new[] { 88 };
			eventGroups[479] = new[] { 361, 92, 597 };
			eventGroups[481] = new[] { 362, 93, 598 };
			eventGroups[498] = new[] { 798, 562, 1286 };
			eventGroups[502] = new[] { 379, 107, 616 };
			eventGroups[522] = new[] { 398, 125, 635 };
			eventGroups[523] = new[] { 399, 126, 636 };
			eventGroups[527] = new[] { 130 };
			// Group 525 is five events of its own followed by eight smaller server groups, two of
			// which (474 and 527) hold a single event each.
			eventGroups[525] = ConcatArrays(new[] { 400, 128, 637, 54, 638 }, eventGroups[474], eventGroups[479], eventGroups[481],
				eventGroups[498], eventGroups[502], eventGroups[522], eventGroups[523], eventGroups[527]);
			// Group 524 is event 105 plus ten server groups, including the composites 500, 514 and
			// 525. It is built after all of them for the same reason as 485.
			eventGroups[524] = ConcatArrays(new[] { 105 }, eventGroups[475], eventGroups[484], eventGroups[488], eventGroups[490],
				eventGroups[492],
				eventGroups[500], eventGroups[504], eventGroups[512], eventGroups[514], eventGroups[525]);

			// Group 491 is the server group 524 followed by the database group 485. Listing it
			// together with any event or group that falls inside either of them is reported as a
			// duplicate.
			eventGroups[491] = ConcatArrays(eventGroups[524], eventGroups[485]);

			//Database events
			eventsNames[84] = "ALTER_ASSEMBLY";
			eventsNames[355] = "CREATE_ASSEMBLY";
			eventsNames[590] = "DROP_ASSEMBLY";
			eventsNames[83] = "ALTER_APPLICATION_ROLE";
			eventsNames[354] = "CREATE_APPLICATION_ROLE";
			eventsNames[589] = "DROP_APPLICATION_ROLE";
			eventsNames[85] = "ALTER_ASYMMETRIC_KEY";
			eventsNames[356] = "CREATE_ASYMMETRIC_KEY";
			eventsNames[591] = "DROP_ASYMMETRIC_KEY";
			eventsNames[87] = "ALTER_AUTHORIZATION_DATABASE";
			eventsNames[91] = "ALTER_CERTIFICATE";
			eventsNames[359] = "CREATE_CERTIFICATE";
			eventsNames[594] = "DROP_CERTIFICATE";
			eventsNames[55] = "ADD_SIGNATURE";
			eventsNames[56] = "ADD_SIGNATURE_SCHEMA_OBJECT";
			eventsNames[640] = "DROP_SIGNATURE";
			eventsNames[641] = "DROP_SIGNATURE_SCHEMA_OBJECT";
			eventsNames[95] = "ALTER_DATABASE_AUDIT_SPECIFICATION";
			eventsNames[364] = "CREATE_DATABASE_AUDIT_SPECIFICATION";
			eventsNames[600] = "DROP_DATABASE_AUDIT_SPECIFICATION";
			eventsNames[96] = "ALTER_DATABASE_ENCRYPTION_KEY";
			eventsNames[365] = "CREATE_DATABASE_ENCRYPTION_KEY";
			eventsNames[601] = "DROP_DATABASE_ENCRYPTION_KEY";
			eventsNames[561] = "DENY_DATABASE";
			eventsNames[797] = "GRANT_DATABASE";
			eventsNames[1285] = "REVOKE_DATABASE";
			eventsNames[108] = "ALTER_MASTER_KEY";
			eventsNames[380] = "CREATE_MASTER_KEY";
			eventsNames[617] = "DROP_MASTER_KEY";
			eventsNames[53] = "ADD_ROLE_MEMBER";
			eventsNames[120] = "ALTER_ROLE";
			eventsNames[392] = "CREATE_ROLE";
			eventsNames[628] = "DROP_ROLE";
			eventsNames[629] = "DROP_ROLE_MEMBER";
			eventsNames[122] = "ALTER_SCHEMA";
			eventsNames[395] = "CREATE_SCHEMA";
			eventsNames[632] = "DROP_SCHEMA";
			eventsNames[131] = "ALTER_SYMMETRIC_KEY";
			eventsNames[404] = "CREATE_SYMMETRIC_KEY";
			eventsNames[643] = "DROP_SYMMETRIC_KEY";
			eventsNames[134] = "ALTER_USER";
			eventsNames[409] = "CREATE_USER";
			eventsNames[648] = "DROP_USER";
			eventsNames[238] = "BIND_DEFAULT";
			eventsNames[366] = "CREATE_DEFAULT";
			eventsNames[602] = "DROP_DEFAULT";
			eventsNames[1528] = "UNBIND_DEFAULT";
			eventsNames[368] = "CREATE_EVENT_NOTIFICATION";
			eventsNames[604] = "DROP_EVENT_NOTIFICATION";
			eventsNames[99] = "ALTER_EXTENDED_PROPERTY";
			eventsNames[371] = "CREATE_EXTENDED_PROPERTY";
			eventsNames[608] = "DROP_EXTENDED_PROPERTY";
			eventsNames[100] = "ALTER_FULLTEXT_CATALOG";
			eventsNames[372] = "CREATE_FULLTEXT_CATALOG";
			eventsNames[609] = "DROP_FULLTEXT_CATALOG";
			eventsNames[102] = "ALTER_FULLTEXT_STOPLIST";
			eventsNames[374] = "CREATE_FULLTEXT_STOPLIST";
			eventsNames[611] = "DROP_FULLTEXT_STOPLIST";
			eventsNames[103] = "ALTER_FUNCTION";
			eventsNames[375] = "CREATE_FUNCTION";
			eventsNames[612] = "DROP_FUNCTION";
			eventsNames[111] = "ALTER_PARTITION_FUNCTION";
			eventsNames[384] = "CREATE_PARTITION_FUNCTION";
			eventsNames[620] = "DROP_PARTITION_FUNCTION";
			eventsNames[112] = "ALTER_PARTITION_SCHEME";
			eventsNames[385] = "CREATE_PARTITION_SCHEME";
			eventsNames[621] = "DROP_PARTITION_SCHEME";
			eventsNames[113] = "ALTER_PLAN_GUIDE";
			eventsNames[386] = "CREATE_PLAN_GUIDE";
			eventsNames[622] = "DROP_PLAN_GUIDE";
			eventsNames[114] = "ALTER_PROCEDURE";
			eventsNames[387] = "CREATE_PROCEDURE";
			eventsNames[623] = "DROP_PROCEDURE";
			eventsNames[239] = "BIND_RULE";
			eventsNames[394] = "CREATE_RULE";
			eventsNames[631] = "DROP_RULE";
			eventsNames[1529] = "UNBIND_RULE";
			eventsNames[123] = "ALTER_SEARCH_PROPERTY_LIST";
			eventsNames[396] = "CREATE_SEARCH_PROPERTY_LIST";
			eventsNames[633] = "DROP_SEARCH_PROPERTY_LIST";
			eventsNames[124] = "ALTER_SEQUENCE";
			eventsNames[397] = "CREATE_SEQUENCE";
			eventsNames[634] = "DROP_SEQUENCE";
			eventsNames[90] = "ALTER_BROKER_PRIORITY";
			eventsNames[358] = "CREATE_BROKER_PRIORITY";
			eventsNames[593] = "DROP_BROKER_PRIORITY";
			eventsNames[360] = "CREATE_CONTRACT";
			eventsNames[595] = "DROP_CONTRACT";
			eventsNames[110] = "ALTER_MESSAGE_TYPE";
			eventsNames[382] = "CREATE_MESSAGE_TYPE";
			eventsNames[619] = "DROP_MESSAGE_TYPE";
			eventsNames[115] = "ALTER_QUEUE";
			eventsNames[388] = "CREATE_QUEUE";
			eventsNames[624] = "DROP_QUEUE";
			eventsNames[117] = "ALTER_REMOTE_SERVICE_BINDING";
			eventsNames[390] = "CREATE_REMOTE_SERVICE_BINDING";
			eventsNames[626] = "DROP_REMOTE_SERVICE_BINDING";
			eventsNames[121] = "ALTER_ROUTE";
			eventsNames[393] = "CREATE_ROUTE";
			eventsNames[630] = "DROP_ROUTE";
			eventsNames[129] = "ALTER_SERVICE";
			eventsNames[401] = "CREATE_SERVICE";
			eventsNames[639] = "DROP_SERVICE";
			eventsNames[405] = "CREATE_SYNONYM";
			eventsNames[644] = "DROP_SYNONYM";
			eventsNames[101] = "ALTER_FULLTEXT_INDEX";
			eventsNames[104] = "ALTER_INDEX";
			eventsNames[373] = "CREATE_FULLTEXT_INDEX";
			eventsNames[376] = "CREATE_INDEX";
			eventsNames[402] = "CREATE_SPATIAL_INDEX";
			eventsNames[412] = "CREATE_XML_INDEX";
			eventsNames[610] = "DROP_FULLTEXT_INDEX";
			eventsNames[613] = "DROP_INDEX";
			eventsNames[403] = "CREATE_STATISTICS";
			eventsNames[642] = "DROP_STATISTICS";
			eventsNames[1544] = "UPDATE_STATISTICS";
			eventsNames[132] = "ALTER_TABLE";
			eventsNames[406] = "CREATE_TABLE";
			eventsNames[645] = "DROP_TABLE";
			eventsNames[135] = "ALTER_VIEW";
			eventsNames[410] = "CREATE_VIEW";
			eventsNames[649] = "DROP_VIEW";
			eventsNames[133] = "ALTER_TRIGGER";
			eventsNames[407] = "CREATE_TRIGGER";
			eventsNames[646] = "DROP_TRIGGER";
			eventsNames[408] = "CREATE_TYPE";
			eventsNames[647] = "DROP_TYPE";
			eventsNames[137] = "ALTER_XML_SCHEMA_COLLECTION";
			eventsNames[413] = "CREATE_XML_SCHEMA_COLLECTION";
			eventsNames[651] = "DROP_XML_SCHEMA_COLLECTION";
			eventsNames[1249] = "RENAME";

			// Server events
			eventsNames[105] = "ALTER_INSTANCE";
			eventsNames[89] = "ALTER_AVAILABILITY_GROUP";
			eventsNames[357] = "CREATE_AVAILABILITY_GROUP";
			eventsNames[592] = "DROP_AVAILABILITY_GROUP";
			eventsNames[94] = "ALTER_DATABASE";
			eventsNames[363] = "CREATE_DATABASE";
			eventsNames[599] = "DROP_DATABASE";
			eventsNames[97] = "ALTER_ENDPOINT";
			eventsNames[367] = "CREATE_ENDPOINT";
			eventsNames[603] = "DROP_ENDPOINT";
			eventsNames[98] = "ALTER_EVENT_SESSION";
			eventsNames[369] = "CREATE_EVENT_SESSION";
			eventsNames[605] = "DROP_EVENT_SESSION";
			eventsNames[370] = "CREATE_EXTENDED_PROCEDURE";
			eventsNames[607] = "DROP_EXTENDED_PROCEDURE";
			eventsNames[106] = "ALTER_LINKED_SERVER";
			eventsNames[377] = "CREATE_LINKED_SERVER";

			eventsNames[378] = "CREATE_LINKED_SERVER_LOGIN";
			eventsNames[615] = "DROP_LINKED_SERVER_LOGIN";
			eventsNames[379] = "CREATE_LOGIN";


			eventsNames[614] = "DROP_LINKED_SERVER";
			eventsNames[109] = "ALTER_MESSAGE";
			eventsNames[381] = "CREATE_MESSAGE";
			eventsNames[618] = "DROP_MESSAGE";
			eventsNames[116] = "ALTER_REMOTE_SERVER";
			eventsNames[389] = "CREATE_REMOTE_SERVER";
			eventsNames[625] = "DROP_REMOTE_SERVER";
			eventsNames[118] = "ALTER_RESOURCE_GOVERNOR_CONFIG";
			eventsNames[119] = "ALTER_RESOURCE_POOL";
			eventsNames[391] = "CREATE_RESOURCE_POOL";
			eventsNames[627] = "DROP_RESOURCE_POOL";
			eventsNames[136] = "ALTER_WORKLOAD_GROUP";
			eventsNames[411] = "CREATE_WORKLOAD_GROUP";
			eventsNames[650] = "DROP_WORKLOAD_GROUP";


			eventsNames[127] = "ALTER_SERVER_CONFIGURATION";
			eventsNames[54] = "ADD_SERVER_ROLE_MEMBER";
			eventsNames[128] = "ALTER_SERVER_ROLE";
			eventsNames[400] = "CREATE_SERVER_ROLE";
			eventsNames[88] = "ALTER_AUTHORIZATION_SERVER";
			eventsNames[92] = "ALTER_CREDENTIAL";
			eventsNames[361] = "CREATE_CREDENTIAL";
			eventsNames[597] = "DROP_CREDENTIAL";
			eventsNames[93] = "ALTER_CRYPTOGRAPHIC_PROVIDER";
			eventsNames[362] = "CREATE_CRYPTOGRAPHIC_PROVIDER";
			eventsNames[598] = "DROP_CRYPTOGRAPHIC_PROVIDER";
			eventsNames[562] = "DENY_SERVER";
			eventsNames[798] = "GRANT_SERVER";
			eventsNames[1286] = "REVOKE_SERVER";
			eventsNames[107] = "ALTER_LOGIN";
			eventsNames[616] = "DROP_LOGIN";
			eventsNames[125] = "ALTER_SERVER_AUDIT";
			eventsNames[398] = "CREATE_SERVER_AUDIT";
			eventsNames[635] = "DROP_SERVER_AUDIT";
			eventsNames[126] = "ALTER_SERVER_AUDIT_SPECIFICATION";
			eventsNames[399] = "CREATE_SERVER_AUDIT_SPECIFICATION";
			eventsNames[636] = "DROP_SERVER_AUDIT_SPECIFICATION";
			eventsNames[130] = "ALTER_SERVICE_MASTER_KEY";
			eventsNames[637] = "DROP_SERVER_ROLE";
			eventsNames[638] = "DROP_SERVER_ROLE_MEMBER";
		}

		/// <summary>
		///     Adds the action to the list if it doesn't exist
		/// </summary>
		/// <param name="precedingActions">List of processed actions</param>
		/// <param name="actionKey">Action to be added</param>
		/// <returns></returns>
		protected static bool AddPrecedingAction(ICollection<int> precedingActions, int actionKey)
		{
			// Returns false and leaves the collection unchanged when the key is already present;
			// otherwise it adds the key and returns true. Contains on a List is a linear search,
			// so each call costs time proportional to the number of indexes seen so far.
			if (precedingActions.Contains(actionKey))
				return false;

			precedingActions.Add(actionKey);
			return true;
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

			// These are the same two indexes that DdlTriggerEventChecker uses for database events
			// and server events. Both kinds are checked here in one pass.
			CheckActions(token, context, new[] { 2192, 2186 });
		}


		/// <summary>
		///     Iterates the collection of DDL database/server trigger actions and process them
		/// </summary>
		/// <param name="token">Syntax token</param>
		/// <param name="context">Checker context</param>
		/// <param name="actionsIndexes">Tokens indexes base on trigger action type</param>
		protected void CheckActions(Token token, CheckerContext context, int[] actionsIndexes)
		{
			List<Token> triggerActions;
			List<int> precedingActions;
			int actionKey;

			TerminalToken triggerActionTerminalToken;

			// Collects the action tokens of this trigger that match either index, in the order
			// they are returned; that order decides which entry is blamed for a duplicate.
			triggerActions = token.AsNonterminal.FindTokensNonRecursive(actionsIndexes);
			// One list is shared by every action in this call, so duplicates are caught across
			// single events, groups, and database and server entries alike. Group keys themselves
			// are never added to it, only their member events.
			precedingActions = new List<int>();

			// Iterate list of DDL database events
			foreach (Token t in triggerActions)
			{
				// The event or group is identified by the symbol index of the action token's first
				// child, read as a terminal, and not by the action token's own index.
				triggerActionTerminalToken = t.AsNonterminal.Tokens[0].AsTerminal;
				actionKey = triggerActionTerminalToken.Symbol.Index;

				// A false result means an error was just added. Returning here limits each Check
				// call to at most one error.
				if (!ProcessActions(t, actionKey, precedingActions, context))
					return;
			}
		}

		/// <summary>
		///     Checks whether the action is evet or events group.
		///     Process event or event group and log if error is found
		/// </summary>
		/// <param name="actionToken">Token which represent action</param>
		/// <param name="actionKey">Index of action</param>
		/// <param name="precedingActions">List of processed actions</param>
		/// <param name="context">Checker context</param>
		/// <returns></returns>
		protected virtual bool ProcessActions(Token actionToken, int actionKey,
			ICollection<int> precedingActions, CheckerContext context)
		{
			// A key found in eventGroups is expanded member by member; any other key is treated as
			// a single event and named through eventsNames. The method is virtual, so a derived
			// checker can route keys differently.
			return eventGroups.ContainsKey(actionKey) ? ProcessEventGroup(actionToken, actionKey, precedingActions, context) : ProcessEvent(actionToken, actionKey, precedingActions, context, eventsNames );
		}

		/// <summary>
		///     Processes the event
		/// </summary>
		/// <param name="triggerAction">Token which represent action</param>
		/// <param name="actionKey">Event index</param>
		/// <param name="precedingActions">List of processed actions</param>
		/// <param name="context">Checker context</param>
		/// <param name="events">Event names by index</param>
		/// <returns></returns>
		protected static bool ProcessEvent(Token triggerAction, int actionKey,
			ICollection<int> precedingActions, CheckerContext context, IDictionary<int, string> events)
		{
			// A false result means this event index was already recorded, by an earlier single
			// event or by a group expansion.
			if (!AddPrecedingAction(precedingActions, actionKey))
			{
				// The index must have a name to be reported, because the message text comes from
				// this dictionary.
				if (events.ContainsKey(actionKey))
				{
					context.Highlighter.AddError(new SyntaxError(Resource.ERRORDUPLICATEDDLTRIGGERACTION,
																 events[actionKey],
																 triggerAction));
					// False tells CheckActions to stop after this first error.
					return false;
				}
			}
			// True is returned for a newly recorded event, and also for a repeated index that has
			// no name.
			return true;
		}

		/// <summary>
		///     Represent list of arrays which will be concatenated in one array
		/// </summary>
		private static int[] ConcatArrays(params IEnumerable<int>[] arrays)
		{
			// Builds a new array by appending each input in argument order. Values repeated across
			// inputs are kept, not merged.
			List<int> output = new List<int>();

			foreach (IEnumerable<int> a in arrays)
				output.AddRange(a);

			return output.ToArray();
		}


		/// <summary>
		///     Process the event group
		/// </summary>
		/// <param name="triggerAction">Token which represent action</param>
		/// <param name="actionKey">Event group index</param>
		/// <param name="precedingActions">List of processed actions</param>
		/// <param name="context">Checker context</param>
		/// <returns></returns>
		private static bool ProcessEventGroup(Token triggerAction, int actionKey,
			ICollection<int> precedingActions, CheckerContext context)
		{
			// Each member of the group is recorded in turn, and the first member already seen is
			// reported. For example, CREATE_TABLE (406) listed first records 406. Group 532 then
			// expands to 406, 132, 645; 406 fails to be added, so the error names CREATE_TABLE but
			// is attached to the group's token. Listing the same group twice fails on its first
			// member.
			for (int i = 0; i < eventGroups[actionKey]. Length; i++)
				{
					int key = eventGroups[actionKey][i];
					// Members recorded before a duplicate is found stay in the list. This does not
					// matter, because the scan stops once the error is added.
					if (!AddPrecedingAction(precedingActions, key))
					{
						// A repeated member without a name is skipped, and expansion continues
						// with the next member.
						if (eventsNames.ContainsKey(key))
						{
							context.Highlighter.AddError(new SyntaxError(
								Resource.ERRORDUPLICATEDDLTRIGGERACTION,
								eventsNames[key],
								triggerAction));
							// Stopping at the first named duplicate means a group that overlaps
							// several earlier entries still yields only one error.
							return false;
						}
					}
				}
			// True is returned when every member was new or had no name, so CheckActions moves on
			// to the next action.
			return true;
		}
	}
}
