/*
 * Reports the objects removed by a DROP statement. FormatObjectType reads the drop_object_clr
 * child to choose an object kind and whether names are qualified like columns. InternalFormat then
 * reports each name in the name list through AddObjectFound or AddColumnFound.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;
using SelsaRen.Common.Refactoring.Enums;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ObjectFound
{
	/// <summary>
	/// Class for creating links between objects and drop statement.
	/// </summary>
	internal class DropObjectFound : AbstractObjectFound
	{
		

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="DropObjectFound"/> class.
		/// </summary>
		public DropObjectFound(Formatting.FormattingLogger logger)
			: base(logger) { }

		#endregion //Constructor

		protected override void InternalFormat(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
		{
			bool isObjectWithColumn;
			SqlTypes objectType;

			// Both outputs are always assigned, defaulting to None and false.
			FormatObjectType(token, out objectType, out isObjectWithColumn);
			// None means the drop kind was not recognised, so no names are reported.
			if (objectType != SqlTypes.None)
			{
				// Searching through name_list covers forms such as DROP TABLE A, B, which yields
				// two names.
				Token[] names = token.AsNonterminal.FindTokens(new[] { SQLSymbols.name }, new[] { SQLSymbols.name_list }, new[] { SQLSymbols.name });
				foreach (Token name in names)
				{
					// Index names come as table.index, so they are passed as column-style names
					// with no default schema.
					if (isObjectWithColumn)
					{
						AddColumnFound(token.AsNonterminal, name, objectType, null);
					}
					else
					{
						AddObjectFound(token.AsNonterminal, name, objectType);
					}
				}
			}
		}

		/// <summary>
		/// Checks keywords in a fixed order and returns at the first match.
		/// </summary>
		private static void FormatObjectType(Token token, out SqlTypes objectType, out bool isObjectWithColumn)
		{
			isObjectWithColumn = false;
			objectType = SqlTypes.None;
			// With no drop_object_clr child, the type stays None.
			Token objectToken = token.AsNonterminal.FindTokenNonRecursive(SQLSymbols.drop_object_clr);
			//if the value of data is null return
			if(objectToken == null)
			{
				return;
			}
			if(objectToken.AsNonterminal.FindTokenNonRecursive(SQLSymbols.RuleTable) != null)
			{
				objectType = SqlTypes.Table;
				return;
			}
			if(objectToken.AsNonterminal.FindTokenNonRecursive(SQLSymbols.RuleView) != null)
			{
				objectType = SqlTypes.View;
				return;
			}
			// Both the PROC and PROCEDURE spellings map to Procedure.
			if(objectToken.AsNonterminal.FindTokenNonRecursive(SQLSymbols.PROC) != null
				|| objectToken.AsNonterminal.FindTokenNonRecursive(SQLSymbols.RuleProcedure) != null)
			{
				objectType = SqlTypes.Procedure;
				return;
			}
			if(objectToken.AsNonterminal.FindTokenNonRecursive(SQLSymbols.RuleFunction) != null)
			{
				objectType = SqlTypes.Function;
				return;
			}
			// DROP INDEX sets the column flag, and its table or view is taken from the qualifier.
			if(objectToken.AsNonterminal.FindTokenNonRecursive(SQLSymbols.INDEX) != null)
			{
				isObjectWithColumn = true;
				objectType = SqlTypes.View | SqlTypes.Table;
				return;
			}
			// DEFAULT is counted only together with a full_object_clr child; otherwise the type
			// stays None.
			if (objectToken.AsNonterminal.FindTokenNonRecursive(SQLSymbols.DEFAULT) != null
				&& objectToken.AsNonterminal.FindTokenNonRecursive(SQLSymbols.full_object_clr) != null)
			{
				objectType = SqlTypes.View | SqlTypes.Table;
				return;
			}
		}
	}
}
