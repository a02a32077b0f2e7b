using System;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Formatting.Properties;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ObjectFound
{
	/// <summary>
	/// Class for creation of dependencies between objects and alter statement.
	/// </summary>
	internal class AlterObjectFound : AbstractObjectFound
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="AlterObjectFound"/> class.
		/// </summary>
		public AlterObjectFound(Formatting.FormattingLogger logger)
			: base(logger) { }

		#endregion //Constructor

		/// <summary>
		/// The name token is passed as found, even when it is null.
		/// </summary>
		protected override void InternalFormat(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
		{
			AddObjectFound(token.AsNonterminal, token.AsNonterminal.FindTokenNonRecursive(SQLSymbols.name),
					GetObjectType(token));
		}

		/// <summary>
		/// Creates the type of the sql object.
		/// </summary>
		/// <param name="token">The token.</param>
		/// <returns>The sql type object.</returns>
		private static SqlTypes GetObjectType(Token token)
		{
			SqlTypes objectType;

			switch (token.Symbol.Index)
			{
				case SQLSymbols.alter_table:
				{
					objectType = SqlTypes.Table;
					break;
				}
				case SQLSymbols.alter_view:
				{
					objectType = SqlTypes.View;
					break;
				}
				case SQLSymbols.alter_proc:
				{
					objectType = SqlTypes.Procedure;
					break;
				}
				case SQLSymbols.alter_func:
				{
					objectType = SqlTypes.Function;
					break;
				}
				default :
                    throw new ArgumentException(Resource.CANNOTFORMATALTERSTATEMENT, "token");
			}
			return objectType;
		}
	}
}
