namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.FreeTextTable
{
	using SelsaRen.Common.Formatting.Properties;
	using SelsaRen.Common.GrammarParser.Tokens;
	using SelsaRen.Common.Metadata.Enumerations;
	using System;

	/// <summary>
	/// Checker class used for checking refering table in FREETEXTTABLE clause.
	/// </summary>
	internal class FreeTextTableChecker : Checker
	{
		#region Base class overrides

		/// <summary>
		/// Performs checking of the specified token.
		/// </summary>
		/// <param name="token">The token to check.</param>
		/// <param name="context">The context of a current checker job.</param>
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

			// The check applies only when the target server is SQL Server 2000, and newer versions
			// never get this error.
			if (context.MetadataHelper.ServerVersion == SqlServerVersion.Sql2000)
			{
				Token referencingTable = token.AsNonterminal.FindTokenNonRecursive(Sql.NONTERMINALS.REFERENCING_TABLE);
				if (referencingTable != null && referencingTable.AsNonterminal.FindTokenNonRecursive(Sql.TERMINALS.LOCAL_ID) != null)
				{
					// A variable instead of a table was used.
					context.Highlighter.AddError(new SyntaxError(Resource.ERRORVARIABLEINFREETEXTTABLE, referencingTable));
				}
			}
		}

		#endregion
	}
}
