/*
 * Flags a DATEADD call whose first argument is not a known datepart keyword. Check first confirms
 * that the direct 2398 child names DATEADD, ignoring case, and that exactly three arguments were
 * collected. It then passes the first argument to CheckDatePartArgument, which adds an error
 * through the highlighter when IsValidDatePartValue rejects the name. The accepted set is
 * s_datePartValues, plus s_datePartValues2008 when the metadata's server version is SqlServer2008
 * or later.
 */
using System;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.DateAddFunction
{
	internal class DateAddFunctionChecker : Checker
	{
		/// <summary>
		/// Datepart names and abbreviations accepted for every server version.
		/// </summary>
		private static readonly string[] s_datePartValues =
		{
			"year", "yy", "yyyy",
			"quarter", "qq", "q",
			"month", "mm", "m",
			"dayofyear", "dy", "y",
			"day", "dd", "d",
			"week", "wk", "ww",
			"weekday", "dw", "w",
			"hour", "hh",
			"minute", "mi", "n",
			"second", "ss", "s",
			"millisecond", "ms"
		};

		/// <summary>
		/// Accepted only from SqlServer2008 on. For example, "mcs" against an older server is
		/// looked up only in the base list, finds no match and is flagged.
		/// </summary>
		private static readonly string[] s_datePartValues2008 =
		{
			"microsecond", "mcs",
			"nanosecond", "ns"
		};

		private const string FUNCTION_NAME = "DATEADD";
		private const int ARGUMENTS_NUMBER = 3;
		private const int DATEPART_INDEX = 0;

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

			// This is a non-recursive lookup. Nodes without this child, and calls to any other
			// function, end here with no error.
			Token child = token.AsNonterminal.FindTokenNonRecursive(2398);
			if (child == null || !string.Equals(ObjectName.GetObjectName(child).Name, FUNCTION_NAME, StringComparison.OrdinalIgnoreCase))
			{
				return;
			}

			var arguments = token.AsNonterminal.FindTokens(new[] { 2209 }, null, new[] { 1650 });
			// Calls with any other argument count are skipped, so arguments[DATEPART_INDEX] below
			// always exists.
			if (arguments.Count != ARGUMENTS_NUMBER)
			{
				return;
			}

			CheckDatePartArgument(arguments[DATEPART_INDEX], context);
		}

		private static void CheckDatePartArgument(Token argument, CheckerContext context)
		{
			string datePartValue = ObjectName.GetObjectName(argument).Name;
			if (!IsValidDatePartValue(datePartValue, context.MetadataHelper))
			{
				context.Highlighter.AddError(new SyntaxError(
					Resource.ERRORFUNCTIONARGUMENTFORMAT,
					datePartValue,
					FUNCTION_NAME,
					argument));
			}
		}

		private static bool IsValidDatePartValue(string value, MetadataHelper metadataHelper)
		{
			// The || short-circuits, so the 2008 list is searched only when the version allows it.
			// The base list is searched in every case where that first test fails.
			return (metadataHelper.ServerVersion >= SqlServerVersionEnum.SqlServer2008 && FindString(value, s_datePartValues2008, metadataHelper)) ||
				FindString(value, s_datePartValues, metadataHelper);
		}

		private static bool FindString(string itemToFind, System.Collections.Generic.IEnumerable<string> items, MetadataHelper metadataHelper)
		{
			foreach (string item in items)
			{
				// Equality comes from the metadata helper, so its comparison rules decide whether,
				// for example, "YY" matches "yy".
				if (metadataHelper.EqualsString(item, itemToFind))
				{
					return true;
				}
			}

			return false;
		}
	}
}
