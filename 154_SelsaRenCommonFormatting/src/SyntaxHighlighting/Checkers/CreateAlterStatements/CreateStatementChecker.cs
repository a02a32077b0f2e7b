/*
 * Registers a metadata existence check for the object or user named in certain CREATE statements,
 * so that an "already exists" error is raised only if that check finds the name. Each instance
 * builds a table from statement symbol index to the SqlTypes flags to search. Check passes
 * statements that have a name node (2398) to CreateStatementVerifyEditor, which parses the name
 * and hands the highlighter an ObjectExistCheck. That check carries a prepared error message, the
 * tracker's base location, the parsed name and the looked-up types.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.CreateAlterStatements
{
	class CreateStatementChecker : Checker
	{
		public CreateStatementChecker()
		{
			// Ten symbols share one combined mask, so a new object clashes with an existing object
			// of any of those kinds; only 2004 is checked against users alone.
			this.TokenTypes = new Dictionary<int, SqlTypes>();

			this.TokenTypes.Add(1957, SqlTypes.FunctionObject
				| SqlTypes.View | SqlTypes.Table
				| SqlTypes.Procedure | SqlTypes.Default
				| SqlTypes.Rule | SqlTypes.Synonym
				| SqlTypes.Queue | SqlTypes.Sequence
				| SqlTypes.Aggregate);

			this.TokenTypes.Add(1921, SqlTypes.FunctionObject
				| SqlTypes.View | SqlTypes.Table
				| SqlTypes.Procedure | SqlTypes.Default
				| SqlTypes.Rule | SqlTypes.Synonym
				| SqlTypes.Queue | SqlTypes.Sequence
				| SqlTypes.Aggregate);

			this.TokenTypes.Add(2002, SqlTypes.FunctionObject
				| SqlTypes.View | SqlTypes.Table
				| SqlTypes.Procedure | SqlTypes.Default
				| SqlTypes.Rule | SqlTypes.Synonym
				| SqlTypes.Queue | SqlTypes.Sequence
				| SqlTypes.Aggregate);

			this.TokenTypes.Add(1974, SqlTypes.FunctionObject
				| SqlTypes.View | SqlTypes.Table
				| SqlTypes.Procedure | SqlTypes.Default
				| SqlTypes.Rule | SqlTypes.Synonym
				| SqlTypes.Queue | SqlTypes.Sequence
				| SqlTypes.Aggregate);

			this.TokenTypes.Add(2005, SqlTypes.FunctionObject
				| SqlTypes.View | SqlTypes.Table
				| SqlTypes.Procedure | SqlTypes.Default
				| SqlTypes.Rule | SqlTypes.Synonym
				| SqlTypes.Queue | SqlTypes.Sequence
				| SqlTypes.Aggregate);

			this.TokenTypes.Add(1941, SqlTypes.FunctionObject
				| SqlTypes.View | SqlTypes.Table
				| SqlTypes.Procedure | SqlTypes.Default
				| SqlTypes.Rule | SqlTypes.Synonym
				| SqlTypes.Queue | SqlTypes.Sequence
				| SqlTypes.Aggregate);

			this.TokenTypes.Add(1975, SqlTypes.FunctionObject
				| SqlTypes.View | SqlTypes.Table
				| SqlTypes.Procedure | SqlTypes.Default
				| SqlTypes.Rule | SqlTypes.Synonym
				| SqlTypes.Queue | SqlTypes.Sequence
				| SqlTypes.Aggregate);

			this.TokenTypes.Add(1982, SqlTypes.FunctionObject
				| SqlTypes.View | SqlTypes.Table
				| SqlTypes.Procedure | SqlTypes.Default
				| SqlTypes.Rule | SqlTypes.Synonym
				| SqlTypes.Queue | SqlTypes.Sequence
				| SqlTypes.Aggregate);

			this.TokenTypes.Add(2001, SqlTypes.FunctionObject
				| SqlTypes.View | SqlTypes.Table
				| SqlTypes.Procedure | SqlTypes.Default
				| SqlTypes.Rule | SqlTypes.Synonym
				| SqlTypes.Queue | SqlTypes.Sequence
				| SqlTypes.Aggregate);

			this.TokenTypes.Add(1989, SqlTypes.FunctionObject
				| SqlTypes.View | SqlTypes.Table
				| SqlTypes.Procedure | SqlTypes.Default
				| SqlTypes.Rule | SqlTypes.Synonym
				| SqlTypes.Queue | SqlTypes.Sequence
				| SqlTypes.Aggregate);

			// Paired with the user-specific message chosen in GetErrorMessageTokenIndex.
			this.TokenTypes.Add(2004, SqlTypes.User);
		}
		/// <summary>
		/// Filled once per instance by the constructor and read by GetTypeByTokenIndex.
		/// </summary>
		public Dictionary<int, SqlTypes> TokenTypes { get; }
		protected override void Check(Token token, CheckerContext context)
		{
			if(token == null)
				throw new ArgumentNullException("token");

			if(context == null)
				throw new ArgumentNullException("context");

			// Statements without a name node queue no check.
			if(token.AsNonterminal.FindTokenNonRecursive(2398) != null)
			{
				this.CreateStatementVerifyEditor(token, context);
			}
		}
		private void CreateStatementVerifyEditor(Token token, CheckerContext context)
		{
			Token tokenObjectName = token.AsNonterminal.FindTokenNonRecursive(2398);
			ObjectName objectName = ObjectName.GetObjectName(tokenObjectName);
			// The error is built now but is only reported when the metadata check later finds an
			// existing object of the given types.
			context.Highlighter.AddMetadataCheck(new ObjectExistCheck(
				new SyntaxError(GetErrorMessageTokenIndex(token.Symbol.Index), objectName.GetText(), tokenObjectName),
				context.Highlighter.ChangesTracker.BaseLocation,
				objectName,
				GetTypeByTokenIndex(token.Symbol.Index)));
		}
		/// <summary>
		/// Returns the error message for a user or an object depending on <paramref name="tokenIndex"/>
		/// </summary>
		private static string GetErrorMessageTokenIndex(int tokenIndex)
		{
			return tokenIndex == 2004 ? Resource.ERRORUSERALREADYEXISTS : Resource.ERROROBJECTALREADYEXISTS;
		}
		/// <summary>
		/// Returns the object types registered for <paramref name="tokenIndex"/>
		/// </summary>
		/// <returns>SqlTypes</returns>
		private SqlTypes GetTypeByTokenIndex(int tokenIndex)
		{
			// Unregistered symbols fall back to SqlTypes.None instead of throwing from the
			// indexer.
			if(!this.TokenTypes.ContainsKey(tokenIndex))
			{
				return SqlTypes.None;
			}
			return this.TokenTypes[tokenIndex];
		}
	}
}
