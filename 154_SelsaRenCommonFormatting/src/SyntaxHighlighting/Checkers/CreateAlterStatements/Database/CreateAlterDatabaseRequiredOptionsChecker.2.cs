/*
 * Reports missing or misplaced file options in CREATE DATABASE and ALTER DATABASE statements.
 * Check first asks HasRequiredOptions whether the statement is checked at all, then collects the
 * statement's option nodes and tests each one. A missing NAME part is reported only for
 * ServerVersion Sql2005 or later, and a missing FILENAME part always. For ALTER, an
 * NtermAltDatabaseOption node inside the option is reported as misplaced. All errors go to
 * context.Highlighter.
 */
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Metadata;
using SelsaRen.Common.GrammarParser.Tokens;
using System;
using SelsaRen.Common.Formatting;
using SelsaRen.Common.Formatting.Properties;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.CreateAlterStatements.Database
{
	/// <summary>
	/// Checks whether required options are presents depending on SQL Server version.
	/// </summary>
	internal class CreateAlterDatabaseRequiredOptionsChecker : Checker
	{
		private const int SymCreateDatabase = 1939;
		private const int SymAlterDatabase = 1679;
		private const int NtermCreateDatabaseOptions = 2037;
		private const int NtermAlterDatabaseOptions = 2035;
		private const int NtermDdlInfile = 1675;
		private const int NtermAlterDatabaseRef = 1008;
		private const int SymPoint = 726;
		private const int NtermLogicalDeviceNameString = 2029;
		private const int NtermOptOsFileSpec = 2026;
		private const int NtermAltDatabaseOption = 2030;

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
			if (!HasRequiredOptions(token))
			{
				return;
			}

			// CREATE and ALTER keep their options under different nonterminals, so the id is
			// chosen from the statement's symbol.
			var tokenId = (token.Symbol.Index == SymCreateDatabase) ?
				NtermCreateDatabaseOptions : NtermAlterDatabaseOptions; 

			var options = token.AsNonterminal.FindTokens(tokenId);
			foreach (Token option in options)
			{
				CheckNameOption(option, context);
				CheckFileNameOption(option, context);
				if (token.Symbol.Index == SymAlterDatabase)
				{
					CheckNewNameOption(option, context);
				}		
			}
		}

		/// <summary>
		/// CREATE is always checked. For ALTER, the database reference under NtermDdlInfile
		/// decides: with no reference, or when the token after it is not SymPoint, the statement is
		/// checked; otherwise it is skipped.
		/// </summary>
		private static bool HasRequiredOptions(Token token)
		{
			if (token.Symbol.Index == SymCreateDatabase)
			{
				return true;
			}

			Token file = token.AsNonterminal.FindTokenNonRecursive(NtermDdlInfile);
			Token alterDatabaseRef = file.AsNonterminal.FindTokenNonRecursive(NtermAlterDatabaseRef);
			// USE -> ALTER DATABASE name
			return alterDatabaseRef == null || alterDatabaseRef.NextNonComment().Symbol.Index != SymPoint;
		}


		/// <summary>
		/// Checks if NAME option is present
		/// </summary>
		/// <param name="token">Token to check</param>
		/// <param name="context">The checker context.</param>
		private static void CheckNameOption(Token token, CheckerContext context)
		{
			if (context.MetadataHelper.ServerVersion >= SelsaRen.Common.Formatting.Refactoring.Enums.ServerVersion.Sql2005)
			{
				Token name = token.AsNonterminal.FindTokenNonRecursive(NtermLogicalDeviceNameString);
				if (name == null)
				{
					// The error is anchored at the token after the option, with the missing
					// option's name as message argument.
					context.Highlighter.AddError(new SyntaxError(Resource.ERRORDATABASEREQUIREDOPTIONS, "NAME", token.NextNonComment()));
				}
			}
		}

		/// <summary>
		/// Checks if FILENAME option is present
		/// </summary>
		/// <param name="token">Token to check</param>
		/// <param name="context">The checker context.</param>
		private static void CheckFileNameOption(Token token, CheckerContext context)
		{
			Token fileName = token.AsNonterminal.FindTokenNonRecursive(NtermOptOsFileSpec);
			if (fileName == null)
			{
				context.Highlighter.AddError(new SyntaxError(Resource.ERRORDATABASEREQUIREDOPTIONS, "FILENAME", token.NextNonComment()));
			}
		}

		/// <summary>
		/// Checks if NEW_NAME option is present
		/// </summary>
		/// <param name="token">Token to check</param>
		/// <param name="context">The checker context.</param>
		private static void CheckNewNameOption(Token token, CheckerContext context)
		{
			// Unlike the other two checks, here the presence of the node is the error, and it is
			// reported at the node itself.
			Token newName = token.AsNonterminal.FindTokenNonRecursive(NtermAltDatabaseOption);
			if (newName != null)
			{
				context.Highlighter.AddError(new SyntaxError(Resource.ERRORNEWNAMEOPTIONPLACEMENT, newName));
			}
		}
	}
}
