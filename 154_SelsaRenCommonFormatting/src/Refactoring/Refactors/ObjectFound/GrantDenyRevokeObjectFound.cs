/*
 * Reports the securable named in GRANT, DENY and REVOKE statements. InternalFormat reads the token
 * after ON inside privilege_clr. ExtractNameOfObject strips an OBJECT:: prefix, and the result is
 * reported with every kind a permission can target. AlterAuthorizationObjectFound reuses the same
 * extraction.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Formatting;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ObjectFound
{
	/// <summary>
	/// Class for representing Grant (Deny | Revoke) statements.
	/// </summary>
	internal class GrantDenyRevokeObjectFound : AbstractObjectFound
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="GrantDenyRevokeObjectFound"/> class.
		/// </summary>
		public GrantDenyRevokeObjectFound(Formatting.FormattingLogger logger)
			: base(logger) { }

		#endregion //Constructor
	
		protected override void InternalFormat(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
		{
			// Statements without a privilege_clr child record nothing.
			Token tokenToSearch = token.AsNonterminal.FindTokenNonRecursive(SQLSymbols.privilege_clr);
			if (tokenToSearch != null)
			{
				Token secObjectNameToken = tokenToSearch.AsNonterminal.FindTokenNonRecursive(SQLSymbols.On).NextNonComment();
				// Only a name token after ON is processed.
				if (secObjectNameToken != null && secObjectNameToken.Symbol.Index == SQLSymbols.name)
				{
					secObjectNameToken = ExtractNameOfObject(secObjectNameToken);
					if (secObjectNameToken != null)
					{
						AddObjectFound(token.AsNonterminal, secObjectNameToken, SqlTypes.FunctionObject |
							SqlTypes.View | SqlTypes.Table | SqlTypes.Procedure | SqlTypes.Synonym | SqlTypes.Queue
							| SqlTypes.Aggregate);
					}
				}
			}
		}

		/// <summary>
		/// Returns the object name token, or null when the name is a non-object securable.
		/// </summary>
		public static Token ExtractNameOfObject(Token token)
		{
			// When a separate OBJECT child exists, it must read OBJECT or OBJECT::, and the token
			// after it is returned.
			Token objectToken = token.AsNonterminal.FindTokenNonRecursive(SQLSymbols.OBJECT);
			if(objectToken != null)
			{
				if(IsObjectIdentifier(objectToken) == false)
				{
					return null;
				}
				return objectToken.NextNonComment();
			}

			Token dbo = token.AsNonterminal.FindTokenNonRecursive(SQLSymbols.dbo);
			if(dbo == null)
			{
				// A name with no prefix is returned unchanged.
				return token;
			}

			// Here the prefix was parsed as a dbo symbol; its leftmost terminal must read OBJECT,
			// and the token after it becomes the object name.
			objectToken = token.AsNonterminal.LeftmostTerminalNonComment;
			if(IsObjectIdentifier(objectToken))
			{
				return dbo.NextNonComment();
			}
			return null;
		}

		/// <summary>
		/// True only for an OBJECT or dbo symbol whose text is OBJECT or OBJECT:: in any letter
		/// case.
		/// </summary>
		private static bool IsObjectIdentifier(Token token)
		{
			if(token.Symbol.Index != SQLSymbols.OBJECT && token.Symbol.Index != SQLSymbols.dbo)
			{
				return false;
			}
			return StringHelper.CaseInsensitiveEqualsString(token.Text, "OBJECT") ||
				StringHelper.CaseInsensitiveEqualsString(token.Text, "OBJECT::");
		}
	}
}
