/*
 * Limits how many name parts the object name of a create or alter statement may have, and for
 * symbol 2002 checks that the schema of a two-part name exists. Check picks the name token,
 * applies the exact-three-parts rule from DatabaseNameErrors, then the maximum from
 * ConstraintsPartName, and finally the schema lookup through SchemaExists and the metadata helper.
 * Both tables are static and built lazily on first access, and ListTokens exposes the keys of
 * ConstraintsPartName.
 */
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Tokens;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.CreateAlterStatements
{
    /// <summary>
    /// Checker to check create alter statements for database name.
    /// </summary>
    internal class CreateAlterObjectNamePartChecker : Checker
    {
        /// <summary>
        /// Maps statement symbol to the number of parts allowed minus one; Check reports a name
        /// with more than value + 1 parts.
        /// </summary>
        private static Dictionary<int, int> constraintsPartName;
        /// <summary>
        /// Maps statement symbol to the statement label put into the error raised when its name has
        /// exactly three parts.
        /// </summary>
        private static Dictionary<int, string> databaseNameErrors;
        private static int[] listTokens;

        /// <summary>
        /// Create alter statements symbol indexes list.
        /// </summary>
        public static int[] ListTokens
        {
            get
            {
                // Built once from the dictionary keys and cached; the array follows Dictionary key
                // enumeration order, so callers should not depend on a particular order.
                return listTokens ??
                       (listTokens = new List<int>(ConstraintsPartName.Keys).ToArray());
            }
        }

        private static Dictionary<int, int> ConstraintsPartName
        {
            get
            {
                // Filled on first access and reused afterwards; each key is added once, so Add
                // never meets a duplicate. A value of 2 allows up to three parts, 1 up to two, and
                // 0 only a bare name.
                if (constraintsPartName == null)
                {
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

        private static Dictionary<int, string> DatabaseNameErrors
        {
            get
            {
                if (databaseNameErrors == null)
                {
                    // All twelve keys here also appear in ConstraintsPartName with the value 2.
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

        /// <summary>
        /// Checks the token.
        /// </summary>
        /// <param name="token">Token to check</param>
        /// <param name="context">Current context</param>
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

            // The name is normally the direct 2398 child; for symbols 1939 and 1679 it is the
            // direct 2047 child instead, and when the chosen child is missing nothing is checked.
            Token objectName = token.AsNonterminal.FindTokenNonRecursive(2398);
            if (token.Symbol.Index == 1939 || token.Symbol.Index == 1679)
            {
                objectName = token.AsNonterminal.FindTokenNonRecursive(2047);
            }
            if (objectName == null)
            {
                return;
            }

            string error;
            // A three-part name for one of these statements is reported with the table's label and
            // the check stops, so the later checks do not run. Under 1957, for example, the limit
            // of 2 alone would allow three parts, so only this rule rejects them; a four-part name
            // misses this rule and is reported by the limit check below.
            if (DatabaseNameErrors.TryGetValue(token.Symbol.Index, out error))
            {
                if (ParsedTreeHelper.GetObjectNamePartCount(objectName) == 3)
                {
                    context.Highlighter.AddError(new SyntaxError(Resource.ERRORNOTALLOWDATABASENAME, error, objectName));
                    return;
                }
            }
            int partCount;
            // Worked example: 2003 maps to 1, so a two-part name passes (2 > 2 is false) and a
            // three-part name is reported; 1939 maps to 0, so any qualified name is reported. The
            // message receives the full name and the raw value.
            if (ConstraintsPartName.TryGetValue(token.Symbol.Index, out partCount))
            {
                if (ParsedTreeHelper.GetObjectNamePartCount(objectName) > partCount + 1)
                {
                    context.Highlighter.AddError(
                        new SyntaxError(Resource.ERROROBJECTNAMECONTAINTMOREPART, ParsedTreeHelper.GetLongObjectName(objectName), partCount, objectName));
                }
            }
            // No return follows a part-count error, but for 2002 (limit 2) that error needs four
            // or more parts while this branch needs exactly two, so both never fire together.
            if (token.Symbol.Index == 2002)
            {
                if (ParsedTreeHelper.GetObjectNamePartCount(objectName) == 2)
                {
                    // The schema token is searched for with FindToken rather than the direct-child
                    // search used for the name; if it is absent the schema check is skipped.
                    var schemaName = token.AsNonterminal.FindToken(2399);
                    if (schemaName != null)
                    {
                        string originalSchemaName = schemaName.AsNonterminal.Text;
                        if (originalSchemaName.Contains("["))
                        {
                            // The lazy pattern with lookbehind and lookahead takes the text
                            // between the first "[" and the next "]" without the brackets, so
                            // "[sales]" yields "sales" and "[a b]" yields "a b".
                            Match m = Regex.Match(schemaName.AsNonterminal.Text, @"(?<=\[)(.*?)(?=\])",
                                RegexOptions.IgnoreCase | RegexOptions.Singleline);
                            if (!SchemaExists(m.ToString(), context))
                            {
                                context.Highlighter.AddError(new SyntaxError(Resource.ERROR_SCHEMA_DOES_NOT_EXIST, schemaName.AsNonterminal.Text, schemaName));
                                return;
                            }
                        }
                        else
                        {
                            // Unbracketed text is passed as it stands.
                            if (!SchemaExists(schemaName.AsNonterminal.Text, context))
                            {
                                context.Highlighter.AddError(new SyntaxError(Resource.ERROR_SCHEMA_DOES_NOT_EXIST, schemaName.AsNonterminal.Text, schemaName));
                            }
                        }
                    }
                    
                }
            }
        }

        /// <summary>
        /// Matches the name with MetadataHelper.EqualsString. For server version Unknown2000
        /// without AlwaysCreate2005Objects, user names are searched instead and the schemas list is
        /// neither read nor reloaded.
        /// </summary>
        private bool SchemaExists(string schema, CheckerContext context)
        {
            var scripting = context.MetadataHelper.Scripting;
            if (context.MetadataHelper.ServerVersion == SqlMajorVersionTypes.Unknown2000 &&
                !scripting.FormatProvider.Options.AlwaysCreate2005Objects)
            {
                foreach (Scripting.SqlUser user in scripting.Users)
                {
                    if (context.MetadataHelper.EqualsString(user.Name, schema))
                    {
                        return true;
                    }
                }

                return false;
            }

            // An empty schemas list triggers a reload before the search; if it is still empty the
            // method returns false, and the next call will reload again.
            if (scripting.Schemas.Count == 0)
            {
                scripting.ReloadObjectsList(Scripting.SqlObjClass.Schema);
            }

            foreach (Scripting.Sql2005Schema sqlSchema in scripting.Schemas)
            {
                if (context.MetadataHelper.EqualsString(sqlSchema.Name, schema))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
