using System;
using System.Linq;

namespace SelsaRen.Comply.Processor.Helpers
{
	[Serializable]
	public class SqlMiniParser
	{
		private static string SQL_SEPARATORS = @" '()[]""	," + Environment.NewLine;

		/// <summary>
		/// Commands shorter than 300 KB (307,200 chars) are left as they are. Longer ones are
		/// scanned for over-long tokens.
		/// </summary>
		private const int PRE_PARSE_MINIMUM_LENGTH = 300 * 1024;
		private const int PRE_PARSE_MAXIMUM_TOKEN_LENGTH = 300 * 1024;

		/// <summary>
		///  Preparses the SQL command (if needed)
		/// </summary>
		/// <param name="sql">The SQL.</param>
		public static void PreParseSqlCommand(ref string sql)
		{
			// determine if pre-parse is needed
			if (String.IsNullOrEmpty(sql) || sql.Length < PRE_PARSE_MINIMUM_LENGTH)
			{
				return;
			}

			// pre-parse is needed, so lets fire away
			ParseSqlCommand(ref sql);
		}

		/// <summary>
		/// Trims the SQL command if necessary and if possible
		/// </summary>
		/// <param name="sql">The SQL.</param>
		private static void ParseSqlCommand(ref string sql)
		{
			int lastSeparatorIndex = 0;
			int i = 0;
			
			while (i < sql.Length)
			{
				var c = sql[i];
				if (SQL_SEPARATORS.Contains(c))
				{
					int tokenLength = i - lastSeparatorIndex;
					// A token longer than 307,200 chars is cut down to the 4 chars starting at its
					// preceding separator. For example, a 400,000-char token loses 399,996 chars.
					// Scanning then resumes right after the kept part.
					if (tokenLength > PRE_PARSE_MAXIMUM_TOKEN_LENGTH)
					{
						sql = sql.Remove(lastSeparatorIndex + 4, (tokenLength - 4));
						i = lastSeparatorIndex + 4;
						lastSeparatorIndex = i;
						// Trimming stops once the command falls below the minimum length, so later
						// long tokens stay intact.
						if (sql.Length < PRE_PARSE_MINIMUM_LENGTH)
						{
							return;
						}
					}
					else
					{
						lastSeparatorIndex = i;
						i++;
					}
				}
				else
				{
					i++;
				}
			}
		}
	}
}
