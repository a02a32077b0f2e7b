/*
 * Reports the tables or views whose indexes a DROP INDEX statement removes. InternalFormat
 * collects each drop_index item. FormatDropIndex then sends the ON form to FormatObject and the
 * dotted form to FormatObjectWithColumn, and every dependency is recorded against the whole
 * statement.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;
using SelsaRen.Common.Refactoring.Enums;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ObjectFound
{
	/// <summary>
	/// Search the Drop Index statement for object dependencies.
	/// </summary>
	internal class DropIndexObjectFound : AbstractObjectFound
	{
		#region Constants

		private const SqlTypes OBJECT_TYPE = SqlTypes.View | SqlTypes.Table;

		#endregion //Constants

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="DropIndexObjectFound"/> class.
		/// </summary>
		public DropIndexObjectFound(Formatting.FormattingLogger logger)
			: base(logger) { }

		#endregion //Constructor

		protected override void InternalFormat(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
		{
			// Searching through drop_index_list reaches each item in a comma list, so DROP INDEX a
			// ON T1, b ON T2 yields two items.
			Token[] dropIndexTokens = token.AsNonterminal.FindTokens(new[] { SQLSymbols.drop_index }, new[] { SQLSymbols.drop_index_list }, new[] { SQLSymbols.drop_index });
			foreach(Token dropIndex in dropIndexTokens)
			{
				FormatDropIndex(token, dropIndex);
			}
		}

		private void FormatDropIndex(Token root, Token index)
		{
			// An ON child marks the index ON table form; without it the index is written as
			// table.index.
			Token nameToken = index.AsNonterminal.FindTokenNonRecursive(SQLSymbols.On);
			if (nameToken!=null)
			{
				FormatObject(root, nameToken);
			}
			else
			{
				// In the table.index form the object is the qualifier of the index name.
				FormatObjectWithColumn(root, index);
			}
		}

		/// <summary>
		/// Passes the dotted name to AddColumnFound, so it is handled like a qualified column name
		/// with no default schema.
		/// </summary>
		private void FormatObjectWithColumn(Token root, Token token)
		{
			Token columnToken = token.AsNonterminal.FindTokenNonRecursive(SQLSymbols.name);
			AddColumnFound(root.AsNonterminal, columnToken, SqlTypes.View | SqlTypes.Table, null);
		}

		private void FormatObject(Token root, Token token)
		{
			// The table name is the first non-comment token after ON, and only a name token is
			// recorded.
			Token objectToken = token.NextNonComment();
			if (objectToken != null && objectToken.Symbol.Index == SQLSymbols.name)
			{
				AddObjectFound(root.AsNonterminal, objectToken, SqlTypes.View | SqlTypes.Table);
			}
		}
	}
}
