using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using System.Globalization;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
	/// <summary>
	/// Turns a CHECK constraint parse tree into a CheckConstraint, either inline on a table or
	/// column or as a standalone clause; TableId, Column and TableName must be set before loading.
	/// </summary>
	internal class CheckConstraintLoader : ColumnConstraintLoader
	{
		public CheckConstraintLoader(MetadataSource source)
			: base(source)
		{
		}

		public override void LoadObject(NonterminalToken root)
		{
			CheckConstraint obj = GetDataObject(root) as CheckConstraint;

			// A constraint with no declared name gets a generated "CK" name built from the table,
			// column and id, and is marked as system-named.
			if (obj.Name == null)
			{
				obj.Name = GeneratingHelper.GenerateSystemName("CK", TableName, Column, obj.Id);
				obj.IsSystemNamed = true;
			}
			Source.DataObjectsStore.AddDataObject(obj);
		}

		public override DataObject GetDataObject(NonterminalToken root)
		{
			CheckConstraint obj = new CheckConstraint(Source.DataObjectsStore);
			// The id is assigned before LoadObject runs, so it can be used when a generated name
			// is built.
			obj.Id = GetNextId();
			obj.ParentTableId = TableId;
			if (Column != null)
			{
				obj.ParentColumnId = Column.Id;
			}

			foreach (Token currentToken in root.Tokens)
			{
				switch (currentToken.Symbol.Index)
				{
					// check_constraint => search_condition
					case (int)grammar.symbols.search_condition:
						// create check on table
						if (root.Symbol.Index == (int)grammar.symbols.create_table)
						{
							obj.Definition = string.Format(CultureInfo.InvariantCulture, "({0})", ExtractInsertedText(currentToken));
						}
						else
						{
							obj.Definition = ParsedTreeHelper.GetSearchConditionWithoutParenthesis(currentToken.AsNonterminal).TextWithGarbage;
						}
						break;

						// check_constraint => not_for_replication
					case (int)grammar.symbols.not_for_replication:
						// not_for_replication => empty is false
						if (currentToken.AsNonterminal.Tokens.Length > 0)
							obj.IsNotForReplication = true;
						break;

					default:
						break;
				}
			}

			return obj;
		}

		/// <summary>
		/// If the declared CHECK definition contains an INSERTED pseudo-table, i.e. NOT EXISTS(SELECT * FROM INSERTED where ...),
		/// this method will return the condition in the subquery that follows the INSERTED table.
		/// </summary>
		/// <param name="token"></param>
		/// <returns></returns>
		static private string ExtractInsertedText(Token token)
		{
			Token insertedCondition = FindInsertedCondition(token);
			if (insertedCondition != null)
			{
				return ExtractInsertedText(insertedCondition);
			}

			return token.TextWithGarbage;
		}

		/// <summary>
		///  If the declared CHECK definition contains an INSERTED pseudo-table, i.e. NOT EXISTS(SELECT * FROM INSERTED where ...),
		///  this method will return the condition in the subquery that follows the INSERTED table; otherwise returns null.
		/// </summary>
		/// <param name="token"></param>
		/// <returns></returns>
		static private Token FindInsertedCondition(Token token)
		{
			if (token == null || token.Symbol.Index != (int)grammar.symbols.search_condition)
				return null;

			// The subquery_predicate symbol is also the stop list, so predicates nested inside a
			// match are not collected; only a condition with exactly one of them is treated as the
			// INSERTED form.
			var notExistsPredicates = token.AsNonterminal.FindTokens(
				new int[] { (int)grammar.symbols.subquery_predicate, (int)grammar.symbols.NOT }, null, new int[] { (int)grammar.symbols.subquery_predicate });
			if (notExistsPredicates.Count != 1)
				return null;

			Token insertedPredicate = notExistsPredicates[0].AsNonterminal.FindTokenNonRecursive(
				new int[] { (int)grammar.symbols.search_condition });
			return insertedPredicate;
		}
	}
}
