/*
 * Queues three kinds of metadata check. The target view or table must exist, the listed columns
 * must exist in it, and the index name is checked with ERROR_INDEX_ALREADY_EXISTS. The target name
 * is read first because CheckColumns passes it to ColumnExistCheck to say whose columns to look
 * up.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata;
using SelsaRen.Common.Refactoring.Enums;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ObjectExistence.CreateStatements
{
	internal class CreateIndexExistenceChecker : Checker
	{
		protected override void Check(Token token, CheckerContext context)
		{
			ThrowIfArgumentNull(token, "token");
			ThrowIfArgumentNull(context, "context");

			//Check source
			Token source = ParsedTreeHelper.FindToken(token.AsNonterminal, 1090).NextNonComment();
			ObjectName sourceName = ObjectName.GetObjectName(source);

			context.Highlighter.AddMetadataCheck(new ObjectNotExistCheck(
				new SyntaxError(Resource.ERROR_OBJECT_DOESNT_EXIST,
						SqlTypesHelper.ToString(SqlTypes.View | SqlTypes.Table), sourceName.ToString(), source),
					context.Highlighter.ChangesTracker.BaseLocation, sourceName, SqlTypes.View | SqlTypes.Table));

			CheckColumns(token, context, sourceName);
			CheckIndexes(token, context);
		}

		private static void CheckColumns(Token token, CheckerContext context, ObjectName objectName)
		{
			// Node 1876 is searched only among direct children. Identifiers under it are then
			// collected, with 1875 passed as the second filter array, and all of them go to a
			// single ColumnExistCheck together with the column node.
			Token columns = token.AsNonterminal.FindTokenNonRecursive(1876);

			List<Token> nameTokens = columns.AsNonterminal.FindTokens(
				new[] { (int)SqlTerminalConstants.SelsaRen_ID_TAB_SYMBOLS.ID_ID }, new[] { 1875 }, null);

			context.Highlighter.AddMetadataCheck(new ColumnExistCheck(columns, context.Highlighter.ChangesTracker.BaseLocation, objectName, nameTokens));
		}

		private static void CheckIndexes(Token token, CheckerContext context)
		{
			// The index name is the first non-comment token after node 850, and the error is
			// anchored on that token.
			Token index = ParsedTreeHelper.FindToken(token.AsNonterminal, 850).NextNonComment();
			ObjectName indexName = ObjectName.GetObjectName(index);

			context.Highlighter.AddMetadataCheck(new ObjectExistCheck(
				new SyntaxError(Resource.ERROR_INDEX_ALREADY_EXISTS,
					SqlTypesHelper.ToString(SqlTypes.Index), indexName.ToString(), index),
				context.Highlighter.ChangesTracker.BaseLocation, indexName, SqlTypes.Index));
		}

	}
}
