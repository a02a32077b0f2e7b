using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Comply.Processor.Distributed.Parser
{
    /// <summary>
    /// Shortens huge SQL texts by cutting very long tokens before real parsing.
    /// </summary>
    public class SqlMiniParser
    {
        #region Fields

        //preparser constans
        private const int PRE_PARSE_MINIMUM_LENGTH = 300 << 10; //300KB
        /// <summary>
        /// Characters where a token may end; the newline depends on the platform.
        /// </summary>
        private static String SQL_SEPARATORS = "'()[] \"\t," + Environment.NewLine;

        private const int PRE_PARSE_MAXIMUM_TOKEN_LENGTH = 300 << 10; // 300KB

        #endregion Fields

        #region Public static methodss

        /// <summary>
        /// Does a pre-parsing of a SQL command (only if necessary)
        /// </summary>
        /// <param name="sql">The SQL command to preparse</param>
        public static void PreParseSqlCommand(ref string sql)
        {
            // Null, empty and texts under 300KB are left unchanged.
            if (string.IsNullOrEmpty(sql) || sql.Length < PRE_PARSE_MINIMUM_LENGTH)
            {
                return;
            }
            ParseSqlCommand(ref sql);
        }

        #endregion Public static methodss

        #region Private methodss

        /// <summary>
        /// Does a pre-parsing of the sql command
        /// </summary>
        /// <param name="sql">SQL Command to pre-parse</param>
        private static void ParseSqlCommand(ref string sql)
        {
            int segmentStartPosition = 0;
            int index = 0;

            while (index < sql.Length)
            {
                char currentChar = sql[index];
                // Contains on a string with a char argument uses LINQ over the characters, so
                // every character costs a linear search of the separator list.
                if (SQL_SEPARATORS.Contains(currentChar))
                {
                    //we have a potential breaking point (a separator)
                    //check if the segment is longer (read; the parsing time is longer and the string is longer trim the string)
                    if (index - segmentStartPosition > PRE_PARSE_MAXIMUM_TOKEN_LENGTH)
                    {
                        //cut the string
                        sql = sql.Remove(segmentStartPosition + 4, index - segmentStartPosition - 4);

                        //move the index and the startPosition where the string was cut
                        index = segmentStartPosition + 4;
                        // The index now points at the separator, which is checked again on the
                        // next loop without a cut.
                        segmentStartPosition = index;

                        //check if we need to stop the parsing if the command is small enough
                        if (sql.Length < PRE_PARSE_MINIMUM_LENGTH)
                        {
                            // Stops cutting once the text is under the pre-parse threshold, so
                            // later long tokens stay.
                            return;
                        }
                    }
                    else
                    {
                        segmentStartPosition = index;
                        index++;
                    }
                }
                else
                {
                    // we just continue
                    index++;
                }
            }
        }
        #endregion Private methodss
    }
}
