/*
 * Validates the object name in CREATE/ALTER-style statements against per-symbol limits and reports
 * problems through the context's highlighter. Check takes the name node under the statement, then
 * applies up to three tests in order: a three-part name is rejected for symbols in
 * DatabaseNameErrors, a name with too many parts is rejected using ConstraintsPartName, and for
 * symbol 2002 a two-part name has its schema part looked up. The schema lookup in SchemaExists
 * reads the scripting metadata: users on a Sql2000 server, schemas otherwise. Both lookup tables
 * are static, built lazily, and shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.CreateAlterStatements
{
    class CreateAlterObjectNamePartChecker : Checker
    {
        /// <summary>
        /// Maps a statement symbol index to the maximum number of '.' separators its name may
        /// contain, so the allowed part count is the value plus one: 2 allows up to three parts, 0
        /// allows only a bare name.
        /// </summary>
        private static Dictionary<int, int> constraintsPartName;

        private static Dictionary<int, int> ConstraintsPartName
        {
            get
            {
                // Built on first read; later reads return the same instance.
                if (constraintsPartName == null)
                {
                    // Key Tokens index Value Maximum number separated by ' . '
                    constraintsPartName = new Dictionary<int, int>();
                    constraintsPartName.Add(2002, 2);
                    constraintsPartName.Add(1739, 2);
                    constraintsPartName.Add(1975, 2);
                    constraintsPartName.Add(1707, 2);
                    constraintsPartName.Add(1982, 2);
                    constraintsPartName.Add(1921, 2);
                    constraintsPartName.Add(1957, 2);
                    constraintsPartName.Add(1695, 2);
                    constraintsPartName.Add(2005, 2);
                    constraintsPartName.Add(1743, 2);
                    constraintsPartName.Add(1941, 2);
                    constraintsPartName.Add(1974, 2);
                    constraintsPartName.Add(1704, 2);
                    constraintsPartName.Add(2001, 2);
                    constraintsPartName.Add(2003, 1);
                    constraintsPartName.Add(2008, 1);
                    constraintsPartName.Add(1745, 1);
                    constraintsPartName.Add(1939, 0);
                    constraintsPartName.Add(1679, 0);
                    constraintsPartName.Add(1962, 0);
                    constraintsPartName.Add(1698, 0);
                    constraintsPartName.Add(1954, 0);
                    constraintsPartName.Add(1692, 0);
                    constraintsPartName.Add(1931, 0);
                    constraintsPartName.Add(2004, 0);
                    constraintsPartName.Add(1742, 0);
                    constraintsPartName.Add(1980, 0);
                    constraintsPartName.Add(1713, 0);
                    constraintsPartName.Add(1922, 0);
                    constraintsPartName.Add(1658, 0);
                    constraintsPartName.Add(1927, 0);
                    constraintsPartName.Add(1668, 0);
                    constraintsPartName.Add(1983, 0);
                    constraintsPartName.Add(1715, 1);
                    constraintsPartName.Add(1932, 0);
                    constraintsPartName.Add(1670, 0);
                    constraintsPartName.Add(1946, 0);
                    constraintsPartName.Add(1685, 0);
                    constraintsPartName.Add(1972, 0);
                    constraintsPartName.Add(1973, 0);
                    constraintsPartName.Add(1702, 0);
                    constraintsPartName.Add(1703, 0);
                    constraintsPartName.Add(1965, 0);
                    constraintsPartName.Add(1701, 0);
                    constraintsPartName.Add(1981, 0);
                    constraintsPartName.Add(1714, 0);
                    constraintsPartName.Add(1978, 0);
                    constraintsPartName.Add(1710, 0);
                    constraintsPartName.Add(1997, 1);
                    constraintsPartName.Add(1732, 2);
                    constraintsPartName.Add(1999, 0);
                    constraintsPartName.Add(1955, 1);
                    constraintsPartName.Add(1693, 0);
                    constraintsPartName.Add(2659, 2);
                }
                return constraintsPartName;
            }
        }

        /// <summary>
        /// Symbols for which a three-part name is rejected outright, paired with the statement
        /// label inserted into the error message.
        /// </summary>
        private static Dictionary<int, string> databaseNameErrors;
        private static Dictionary<int, string> DatabaseNameErrors
        {
            get
            {
                // Every key here also maps to 2 in ConstraintsPartName, so for these symbols this
                // table catches exactly three parts and the part-count test catches four or more.
                if (databaseNameErrors == null)
                {
                    databaseNameErrors = new Dictionary<int, string>();

                    databaseNameErrors.Add(1975, "CREATE/ALTER QUEUE");
                    databaseNameErrors.Add(1707, "CREATE/ALTER QUEUE");

                    databaseNameErrors.Add(1982, "CREATE RULE");

                    databaseNameErrors.Add(1921, "CREATE AGGREGATE");

                    databaseNameErrors.Add(1957, "CREATE/ALTER FUNCTION");
                    databaseNameErrors.Add(1695, "CREATE/ALTER FUNCTION");

                    databaseNameErrors.Add(2005, "CREATE/ALTER VIEW");
                    databaseNameErrors.Add(1743, "CREATE/ALTER VIEW");

                    databaseNameErrors.Add(1941, "CREATE DEFAULT");

                    databaseNameErrors.Add(1974, "CREATE/ALTER PROCEDURE");
                    databaseNameErrors.Add(1704, "CREATE/ALTER PROCEDURE");

                    databaseNameErrors.Add(2001, "CREATE/ALTER SYNONYM");
                }
                return databaseNameErrors;
            }
        }

        private static int[] listTokens;
        /// <summary>
        /// The symbol indices of ConstraintsPartName as an array, built once from the dictionary
        /// keys and cached.
        /// </summary>
        public static int[] ListTokens
        {
            get
            {
                return listTokens ?? (listTokens = new List<int>(ConstraintsPartName.Keys).ToArray());
            }
        }

        protected override void Check(Token token, CheckerContext context)
        {
            if (token == null)
                throw new ArgumentNullException("token");

            if (context == null)
                throw new ArgumentNullException("context");

            // Symbols 1939 and 1679 keep their name under child 2047 instead of 2398; both map to
            // 0 in ConstraintsPartName, so they accept only a single-part name.
            Token tokenObjectName = token.AsNonterminal.FindTokenNonRecursive(2398);
            if (token.Symbol.Index == 1939 ||
                token.Symbol.Index == 1679)
                tokenObjectName = token.AsNonterminal.FindTokenNonRecursive(2047);

            // A statement without a name node yields no errors.
            if (tokenObjectName == null)
                return;

            string databaseName;
            // Example: symbol 1975 with a three-part name gets the database-name error and
            // returns, so the part-count error is not also reported; with four parts this test
            // fails and the part-count test below fires instead (4 > 2 + 1).
            if (DatabaseNameErrors.TryGetValue(token.Symbol.Index, out databaseName) &&
                tokenObjectName.GetObjectNamePartCount() == 3)
            {
                context.Highlighter.AddError(new SyntaxError(Resource.ERRORNOTALLOWDATABASENAME, databaseName, tokenObjectName));
                return;
            }

            int maximumPartName;
            // Symbols missing from the table skip this test; no return follows, so the schema test
            // below can still run.
            if (ConstraintsPartName.TryGetValue(token.Symbol.Index, out maximumPartName) &&
                tokenObjectName.GetObjectNamePartCount() > maximumPartName + 1)
            {
                context.Highlighter.AddError(
                    new SyntaxError(Resource.ERROROBJECTNAMECONTAINTMOREPART, tokenObjectName.GetLongObjectName(), maximumPartName, tokenObjectName));
            }

            // Only a two-part name on symbol 2002 has its first part checked against existing
            // schemas.
            if (token.Symbol.Index == 2002 &&
                tokenObjectName.GetObjectNamePartCount() == 2)
            {
                // The schema node is searched recursively, unlike the non-recursive lookups of the
                // name node.
                Token tokenSchemaName = token.AsNonterminal.FindToken(2399);
                if (tokenSchemaName != null)
                {
                    if (tokenSchemaName.AsNonterminal.Text.Contains("["))
                    {
                        // Takes the text between the first '[' and the next ']', so "[dbo]" is
                        // looked up as "dbo", while the error message still shows the bracketed
                        // text.
                        Match tokenUnQuotet = Regex.Match(tokenSchemaName.AsNonterminal.Text, @"(?<=\[)(.*?)(?=\])", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                        if (!SchemaExists(tokenUnQuotet.ToString(), context))
                        {
                            context.Highlighter.AddError(new SyntaxError(Resource.ERROR_SCHEMA_DOES_NOT_EXIST, tokenSchemaName.AsNonterminal.Text, tokenSchemaName));
                            return;
                        }
                    }
                    else
                    {
                        if (!SchemaExists(tokenSchemaName.AsNonterminal.Text, context))
                        {
                            context.Highlighter.AddError(new SyntaxError(Resource.ERROR_SCHEMA_DOES_NOT_EXIST, tokenSchemaName.AsNonterminal.Text, tokenSchemaName));
                        }
                    }

                }
            }
        }
        /// <summary>
        /// Returns true when a matching name is found in the metadata list chosen by server version
        /// and options; the match itself is discarded and only its presence matters.
        /// </summary>
        private bool SchemaExists(string schema, CheckerContext context)
        {
            SqlObject createSchema = null;
            //Will search for sql 2000 schemas when servar is sql2000 or formatting options are set for 2000 database
            if (context.MetadataHelper.ServerVersion == ServerVersion.Sql2000 && !context.MetadataHelper.Scripting.FormatProvider.Options.AlwaysCreate2005Objects)
            {
                //sql 2000 and below
                foreach (SqlUser user in context.MetadataHelper.Scripting.Users)
                {
                    // Names are compared with the metadata helper's string comparison instead of
                    // plain string equality.
                    if (context.MetadataHelper.EqualsString(user.Name, schema))
                    {
                        createSchema = user;
                        break;
                    }
                }
                if (createSchema == null)
                {
                    return false;
                }
            }
            else
            {
                // An empty schema list is reloaded once before searching, so an unloaded list does
                // not make every schema look missing; if it is still empty after reloading, the
                // method returns false.
                if (context.MetadataHelper.Scripting.Schemas.Count == 0)
                {
                    context.MetadataHelper.Scripting.ReloadObjectsList(SqlObjClass.Schema);
                }

                //sql 2005 and above
                foreach (Sql2005Schema schemaObject in context.MetadataHelper.Scripting.Schemas)
                {
                    if (context.MetadataHelper.EqualsString(schemaObject.Name, schema))
                    {
                        createSchema = schemaObject;
                        break;
                    }
                }
                if (createSchema == null)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
