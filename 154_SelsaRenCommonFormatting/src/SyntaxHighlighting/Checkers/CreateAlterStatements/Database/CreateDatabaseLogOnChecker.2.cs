using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Tokens;
using System;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.CreateAlterStatements.Database
{
	/// <summary>
	/// Checks the LOG ON clause of the CREATE DATABASE statement.
	/// </summary>
	internal class CreateDatabaseLogOnChecker : Checker
	{
		private const int NtermOptLogOn = 2050;
		private const int NtermLogOnFileList = 2045;
		private const int NtermFileGroupLog = 2049;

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
			// if logon clause is not present there is nothing to check here
			Token logon = token.AsNonterminal.FindTokenNonRecursive(NtermOptLogOn);
			if (logon == null)
			{
				return;
			}
			Token nonDefaultLogonFiles = logon.AsNonterminal.FindTokenNonRecursive(NtermLogOnFileList);
			
			// LOG ON (filespec_list) only comma is not acceptable here
			if (nonDefaultLogonFiles != null &&	logon.AsNonterminal.FindTokenNonRecursive(NtermFileGroupLog) == null)
			{
				context.Highlighter.AddError(new SyntaxError(Resource.ERRORDATABASENONONLOGONFILES,
					nonDefaultLogonFiles.PreviousNonComment(2)));
			}
		}
	}
}
