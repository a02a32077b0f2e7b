/*
 * Queues a SelectColumnCheck for a token unless the token has an ancestor with one of seven listed
 * symbols. When the context carries a trigger data source, that source is the only entry in the
 * check's data sources; otherwise the list is empty. FindDefaultSchema is shared with
 * ExistSelectChecker: it finds an ancestor with one of eight symbols and returns the schema part
 * of that ancestor's 2398 name child.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement
{
	internal class SelectColumnChecker : Checker
	{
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
			int[] searching_parent_token_indexes = new int[7] { 2741, 2569, 2568, 2330, 2131, 2713, 2370 };
			// A token inside any of the listed ancestors is left to other checks, and nothing is
			// queued for it here.
			if (ParsedTreeHelper.FindParent(token, searching_parent_token_indexes) == null)
			{
				List<DataSource> dataSources = new List<DataSource>();
				if (context.TriggerAdditionalDs != null)
				{
					dataSources.Add(context.TriggerAdditionalDs);
				}
				SelectColumnCheck check = CreateMetadataCheck(token, context.Highlighter.ChangesTracker.BaseLocation, dataSources);
				context.Highlighter.AddMetadataCheck(check);
			}
		}

		/// <summary>
		/// Overriding this changes which check object Check queues; the arguments are passed
		/// through unchanged.
		/// </summary>
		internal virtual SelectColumnCheck CreateMetadataCheck(Token token, Location baseLocation, List<DataSource> dataSources)
		{
			return new SelectColumnCheck(token, baseLocation, dataSources);
		}

		internal static string FindDefaultSchema(Token token)
		{
			int[] searching_parent_token_indexes = new int[8] { 1957, 1695, 2005, 1743, 1974, 1704, 1942, 1681 };
			Token nameToken = ParsedTreeHelper.FindParent(token, searching_parent_token_indexes)?.AsNonterminal.FindTokenNonRecursive(2398);
			// Null is returned both when no listed ancestor exists and when that ancestor has no
			// 2398 child.
			if (nameToken == null)
			{
				return null;
			}
			return ObjectName.GetObjectName(nameToken).SchemaName;
		}
	}
}
