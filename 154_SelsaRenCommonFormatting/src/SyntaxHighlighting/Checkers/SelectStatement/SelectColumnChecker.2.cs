/*
 * Queues a SelectColumnCheck for a select-column node unless the node lies under any of seven
 * listed ancestor symbols. FindDefaultSchema is also used by ExistSelectChecker. It climbs to an
 * enclosing INSERT, UPDATE, DELETE or MERGE node and returns the SchemaName of that node's direct
 * ObjectName child, or null when either is absent. CreateMetadataCheck is virtual, so a subclass
 * can supply its own check type. The data-source list holds the context's trigger data source when
 * one is set and is otherwise empty.
 */
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata;
using SelsaRen.Common.GrammarParser.Grammars;
using SelsaRen.Common.GrammarParser.Tokens;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement
{
	/// <summary>
	/// Default implementation of select column checker
	/// </summary>
	internal class SelectColumnChecker : Checker
	{
		/// <summary>
		/// Returns default schema if it is explicitly mentioned in DML
		/// </summary>
		/// <returns>String containing default schema, null otherwise</returns>
		internal static string FindDefaultSchema(Token token)
		{
			// Every statement kind whose target name can supply the schema.
			int[] findParent =
			{
				(int) SqlGrammar.Nonterminal.InsertStatement,
				(int) SqlGrammar.Nonterminal.DeleteStatementSearched,
				(int) SqlGrammar.Nonterminal.DeleteStatementPositioned,
				(int) SqlGrammar.Nonterminal.UpdateStatementPositioned,
				(int) SqlGrammar.Nonterminal.UpdateStatementSearched,
				(int) SqlGrammar.Nonterminal.MergeStatement,
				(int) SqlGrammar.Nonterminal.DeleteStatement,
				(int) SqlGrammar.Nonterminal.UpdateStatement
			};

			Token dmlStatementToken = ParsedTreeHelper.FindParent(token, findParent);

			if (null == dmlStatementToken)
				return null;

			// Only a direct ObjectName child is used. A name nested deeper yields null.
			Token objName = dmlStatementToken.AsNonterminal.FindTokenNonRecursive((int)SqlGrammar.Nonterminal.ObjectName);
			if (null == objName)
				return null;

			return ObjectName.GetObjectName(objName).SchemaName;
		}

		internal virtual SelectColumnCheck CreateMetadataCheck(Token token, Location baseLocation, List<DataSource> dataSources)
		{
			return new SelectColumnCheck(token, baseLocation, dataSources);
		}

		protected override void Check(Token token, CheckerContext context)
		{
			if (token == null)
			{
				throw new System.ArgumentNullException("token");
			}

			if (context == null)
			{
				throw new System.ArgumentNullException("context");
			}

			// A match on any one ancestor symbol suppresses the check entirely.
			if (null != ParsedTreeHelper.FindParent(token,
				2741,
				2569,
				2568,
				2330,
				2131,
				2713,
				2370
				))
			{
				return;
			}

			// A new list is built on each call, so checks never share a data-source list.
			List<DataSource> dataSources = new List<DataSource>();
			if (context.TriggerAdditionalDs != null)
				dataSources.Add(context.TriggerAdditionalDs);

			context.Highlighter.AddMetadataCheck(CreateMetadataCheck(token, context.Highlighter.ChangesTracker.BaseLocation, dataSources));
		}
	}
}
