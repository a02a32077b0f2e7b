/*
 * Shortens very long SQL text. When the whole command is at least 307200 characters, any run of
 * more than 307200 characters between separator characters is cut down to its first four
 * characters, counting the separator that opens it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Comply.Processor.Distributed.Parser
{
    public class SqlMiniParser
    {
        private static string SQL_SEPARATORS =
            string.Concat("'()[] \"\t,", Environment.NewLine);

        private const int PRE_PARSE_MINIMUM_LENGTH = 307200;
        private const int PRE_PARSE_MAXIMUM_TOKEN_LENGTH = 307200;

        /// <summary>
        /// Null, empty and shorter commands are returned untouched.
        /// </summary>
        public static void PreParseSqlCommand(ref string sql)
        {
            if (string.IsNullOrEmpty(sql)
                || sql.Length < PRE_PARSE_MINIMUM_LENGTH)
                return;

            ParseSqlCommand(ref sql);
        }

        private static void ParseSqlCommand(ref string sql)
        {
            int start = 0;
            int end = 0;
            while (end < sql.Length)
            {
                char ch = sql[end];

                if (SQL_SEPARATORS.Contains(ch))
                {
                    if (end - start > PRE_PARSE_MAXIMUM_TOKEN_LENGTH)
                    {
                        // Example: a 400000-character command whose first separator is a space at
                        // 310000 gives end - start = 310000. Characters 4 to 309999 are removed,
                        // which leaves 90004 characters and ends the loop.
                        sql = sql.Remove(start + 4, end - start - 4);
                        end = start + 4;
                        start = end;

                        // Once the text falls below the minimum length, no further runs are
                        // shortened.
                        if (sql.Length < PRE_PARSE_MINIMUM_LENGTH)
                            break;

                    }
                    else
                    {
                        start = end;
                        ++end;
                    }
                }
                else
                    ++end;
            }
        }
    }
}
