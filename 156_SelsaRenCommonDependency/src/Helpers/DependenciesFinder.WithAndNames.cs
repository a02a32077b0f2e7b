/*
 * Finds the objects a WITH statement depends on, and supplies helpers that pull names, aliases,
 * literals, parameters and type names out of parse-tree nodes. FindDependencyInWithStatement gets
 * the dependencies of the main operator first. It then walks each common table expression,
 * collecting its body's dependencies and dropping every reference to a CTE name, since those names
 * are not stored objects. It uses the shared dbInfo, dataSourceCollector and selectLevel fields of
 * the class. The other helpers are static or read-only lookups over tokens found through
 * ParsedTreeHelper, and they return empty strings or null when the expected shape is absent.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SelsaRen.Common.Dependency.Internal;
using SelsaRen.Common.Dependency.Properties;
using SelsaRen.Common.Dependency.Types;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.GrammarParser.Tokens;
using Microsoft.Data.SqlClient;

namespace SelsaRen.Common.Dependency.Helpers
{
    /// <summary>
    /// Runs the parsing
    /// </summary>
    internal partial class DependenciesFinder
    {
        #region Methods

        /// <summary>
        /// Result order is the CTE body dependencies first, then the operator's remaining ones.
        /// Example: for WITH a AS (SELECT * FROM t) SELECT * FROM a, the result holds t but not a,
        /// because the operator's reference to a is removed once it matches the CTE name.
        /// </summary>
        private DependencyArray FindDependencyInWithStatement(NonterminalToken root)
        {
            var tabularRefs = new DependencyArray();
            // The main operator is resolved before the CTEs so that its references to CTE names
            // can be matched and removed while each CTE is visited.
            var operatorRoot = (NonterminalToken)ParsedTreeHelper.FindToken(root, (int)SQLSymbolName.OPERATOR, false);
            var dependencyOperator = new DependencyArray();
            if (operatorRoot != null)
            {
                dependencyOperator = FindDependencyInOperator(operatorRoot);
            }

            // This list grows as CTEs are visited, so each body is filtered against its own name
            // and the names declared before it, which covers self-references; names declared later
            // are not yet in the list.
            var cteNames = new List<string>();
            var idArray = new List<int>();
            idArray.Add((int)SQLSymbolName.COMMON_TABLE_EXPRESSION);
            var cteList =
                ParsedTreeHelper.FindTokens(root, (int)SQLSymbolName.COMMON_TABLE_EXPRESSION_LIST, idArray, null);
            foreach (NonterminalToken cte in cteList)
            {
                var queryExpression = ParsedTreeHelper.FindToken(cte, (int)SQLSymbolName.QUERY_EXPRESSION, false);
                var objName = ParsedTreeHelper.FindToken(cte, (int)SQLSymbolName.OBJECT_NAME, false);
                var columns = ParsedTreeHelper.FindToken(cte, (int)SQLSymbolName.CTE_COLUMNS, false);

                var dependencies = new DependencyArray();
                if (queryExpression != null)
                {
                    dependencies =
                        FindDependencyInQueryExpression((NonterminalToken) queryExpression, true);
                }

                if (objName != null)
                {
                    // Matching uses the ObjectName of the reference built by dbInfo, not the raw
                    // token text.
                    var objRef = dbInfo.CreateObjectRef(objName.Text);
                    cteNames.Add(objRef.ObjectName);

                    Dependency tempDependency = null;
                    // Only the first operator dependency matching this CTE name is taken and
                    // removed; any other entry with the same name stays in dependencyOperator.
                    foreach (Dependency dependency in dependencyOperator)
                    {
                        if (dependency.EqualsBySingleName(objRef.ObjectName))
                        {
                            tempDependency = dependency;
                            break;
                        }
                    }

                    if (tempDependency != null)
                    {
                        dependencyOperator.Remove(tempDependency);
                        // With no explicit column list, the body's data sources are registered and
                        // every column the outer query read through the CTE is arranged against
                        // them; a CTE with a column list skips this step.
                        if (columns == null)
                        {
                            dataSourceCollector.AddDataSources(dependencies);
                            foreach (ColumnDependency columnDependency in tempDependency.Columns)
                            {
                                dataSourceCollector.ArrangeColumn(dbInfo.CreateObjectRef(columnDependency.Name));
                            }
                        }
                    }

                    // The index advances only when nothing was removed, because RemoveAt shifts
                    // the next item into the current slot. Example: body dependencies [a, t, a]
                    // with cteNames [a] end as [t].
                    int index = 0;
                    var hasRemove = false;
                    while (index < dependencies.Count)
                    {
                        foreach (string name in cteNames)
                        {
                            if (dependencies[index].EqualsBySingleName(name))
                            {
                                dependencies.RemoveAt(index);
                                hasRemove = true;
                                break;
                            }
                        }

                        if (hasRemove)
                        {
                            hasRemove = false;
                        }
                        else
                        {
                            index++;
                        }
                    }
                }

                // A CTE without an object name still contributes its body dependencies,
                // unfiltered.
                tabularRefs.AddRange(dependencies);
            }

            // Operator dependencies left here are those that named no CTE.
            tabularRefs.AddRange(dependencyOperator);
            return tabularRefs;
        }

        /// <summary>
        /// Takes the first string literal or identifier found under root and strips the quotes from
        /// a literal. When neither is found, the node's whole text is returned.
        /// </summary>
        private static string GetAliasString(NonterminalToken root)
        {
            var ids = new List<int>();
            ids.Add((int)SQLSymbolName.string_literal);
            ids.Add((int)SQLSymbolName.identifier);
            List<Token> aliases = ParsedTreeHelper.FindTokens(root, ids, new List<int>(), null);
            if (aliases.Count > 0)
            {
                Token alias = aliases[0];

                if ((SQLSymbolName)alias.Symbol.Index == SQLSymbolName.string_literal)
                {
                    return StringHelper.ExtractQuoteString(alias.Text);
                }
                else
                {
                    return alias.Text;
                }
            }
            else
            {
                return root.Text;
            }
        }

        /// <summary>
        /// Builds a placeholder dependency for an alias. Its object name is the alias followed by
        /// the alias's string hash code, and it is marked as an internal temporary object.
        /// </summary>
        private InternalDependency GetInternalDependencyByAlias(NonterminalToken alias)
        {
            Token aliasToken = ParsedTreeHelper.FindToken(alias, (int)SQLSymbolName.identifier, false);
            string aName = aliasToken.Text;
            InternalDependency temp = dbInfo.CreateInternalDependency(aName + aName.GetHashCode(), DependencyType.select);
            temp.TemporaryObjectType = TemporaryType.InternalObject;

            temp.AddAlias(aliasToken.Text);
            // The dependency is tagged with the current value of the selectLevel field.
            temp.Level = selectLevel;

            NonterminalToken columnList = (NonterminalToken)ParsedTreeHelper.FindToken(alias, (int)SQLSymbolName.COLUMN_NAME_LIST);
            // A column list that is really a table hint list is skipped, so hints are not recorded
            // as columns.
            if (columnList != null && !IsTableHintList(columnList))
            {
                var idArray = new List<int>();
                idArray.Add((int)SQLSymbolName.COLUMN_NAME_LIST);
                foreach (Token column in ParsedTreeHelper.FindTokens(columnList, (int)SQLSymbolName.COLUMN_NAME, idArray, null))
                {
                    var expr = (NonterminalToken) ParsedTreeHelper.FindToken((NonterminalToken)column, (int) SQLSymbolName.ALL_EXPRESSION, false);
                    if (expr != null)
                    {
                        // Only a column expression made of a single identifier yields a name;
                        // anything else gives an empty string and is not added.
                        string columnName = GetObjectNameFromExpression(expr);

                        if ( columnName != string.Empty)
                        {
                            temp.AddFailColumn(columnName);
                        }
                    }
                }
            }

            return temp;
        }
        /// <summary>
        /// return eq @name.string_literal.sqbracket  @name.string_literal
        /// </summary>
        private static string GetNameFromString(string name, bool needQuote)
        {
            if (needQuote)
            {
                return ObjectRef.QuoteString(StringHelper.ExtractQuoteString(name), QuoteType.SquareBracket);
            }
            return StringHelper.ExtractQuoteStringAndEscapeIfNeed(name);
        }

        /// <summary>
        /// return result @name.sp_executeSql = @name.sp_executeSql  @name.'sp_executeSql' = @name.sp_executeSql
        /// </summary>
        private static string GetNameObject(string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                if (name[0].Equals('\''))
                    return GetNameFromString(name, true);
                return GetNameFromString(name, false);
            }
            return name;
        }

        /// <summary>
        /// Yields text only when exactly one identifier is found. Zero identifiers, or several as
        /// in x + y, give an empty string.
        /// </summary>
        private static string GetObjectNameFromExpression(NonterminalToken expr)
        {
            string result = string.Empty;

            var idArray = new List<int>();
            idArray.Add((int)SQLSymbolName.identifier);
            var tokens = ParsedTreeHelper.FindTokens(expr, idArray, null, idArray);

            if (tokens.Count == 1)
            {
                result = tokens[0].Text;
            }

            return result;
        }

        /// <summary>
        /// A named match wins. The first definition whose PARAMETER name equals name under dbInfo's
        /// comparator supplies its EXPRESSION.
        /// </summary>
        private Token GetParameterByNameOrIndex(IList<Token> parameters, string name, int index)
        {
            Token parameter = null;
            foreach (NonterminalToken parameterDef in parameters)
            {
                Token param = ParsedTreeHelper.FindToken(parameterDef, (int)SQLSymbolName.PARAMETER, false);
                if (param != null)
                {
                    string parameterName = StringHelper.TrimWhiteSpace(param.Text);
                    if (dbInfo.IdComparator.CompareString(parameterName, name))
                    {
                        parameter = ParsedTreeHelper.FindToken(parameterDef, (int)SQLSymbolName.EXPRESSION, false);
                        break;
                    }
                }
            }

            // Falls back to position only if that entry is positional. Example: for arguments @b =
            // 1, 2, asking for name @a at index 0 finds entry 0 named @b and returns null.
            if (parameter == null && parameters.Count > index)
            {
                parameter = ParsedTreeHelper.FindToken((NonterminalToken)parameters[index], (int)SQLSymbolName.EXPRESSION, false);
                if (ParsedTreeHelper.FindToken((NonterminalToken)parameters[index], (int)SQLSymbolName.PARAMETER, false) != null)
                {
                    parameter = null;
                }
            }

            return parameter;
        }

        /// <summary>
        /// Get actual data type name from data type expression.
        /// This is special because we must distinguish between ley words type and identifier type.
        /// </summary>
        /// <param name="tempToken">The temp token.</param>
        /// <returns></returns>
        private string GetSqlTypeName(NonterminalToken tempToken)
        {
            // Joins the child tokens' texts with single spaces, so a multi-word type such as
            // double precision becomes one string to match.
            StringBuilder typeName = new StringBuilder(100);
            for (int i = 0; i < tempToken.Tokens.Length; i++)
            {
                if (typeName.Length > 0)
                {
                    typeName.Append(" ");
                }
                typeName.Append(tempToken.Tokens[i].Text);
            }

            String result = typeName.ToString();
            // The text is upper-cased before matching, since type keywords are not case-sensitive,
            // so "char varying" also maps to varchar.
            switch (result.ToUpperInvariant())
            {
                case "BINARY VARYING":
                    result = "varbinary";
                    break;
                case "CHAR VARYING":
                    result = "varchar";
                    break;
                case "CHARACTER":
                    result = "char";
                    break;
                case "CHARACTER VARYING":
                    result = "varchar";
                    break;
                case "DEC":
                    result = "decimal";
                    break;
                case "DOUBLE PRECISION":
                    result = "float";
                    break;
                case "INTEGER":
                    result = "int";
                    break;
                case "NATIONAL CHARACTER":
                case "NATIONAL CHAR":
                    result = "nchar";
                    break;
                case "NATIONAL CHARACTER VARYING":
                case "NATIONAL CHAR VARYING":
                    result = "nvarchar";
                    break;
                case "NATIONAL TEXT":
                    result = "ntext";
                    break;
                // Text that matches none of these cases is returned as written, with its original
                // casing.
                case "ROWVERSION":
                    result = "timestamp";
                    break;
            }

            return result;
        }
        /// <summary>
        /// Succeeds only when the first terminal is a string literal and no terminal follows it.
        /// Example: 'a' + 'b' gives an empty string, and an expression with no terminals also
        /// returns empty.
        /// </summary>
        private static string GetStringFromExpression(NonterminalToken expr, bool needQuote)
        {
            string result = string.Empty;

            bool firstToken = true;
            foreach (TerminalToken tt in ParsedTreeHelper.FindAllTerminals(expr))
            {
                if (firstToken && (SQLSymbolName)tt.Symbol.Index == SQLSymbolName.string_literal)
                {
                    if (needQuote)
                    {
                        result = ObjectRef.QuoteString(StringHelper.ExtractQuoteString(tt.Text), QuoteType.SquareBracket);
                    }
                    else
                    {
                        result = StringHelper.ExtractQuoteStringAndEscapeIfNeed(tt.Text);
                    }

                    firstToken = false;
                }
                else
                {
                    return string.Empty;
                }
            }

            return result;
        }
        /// <summary>
        /// Exactly one string literal or object name must be found, otherwise null is returned. A
        /// literal is unquoted, while an object name is returned as written.
        /// </summary>
        private static string GetStringOrIdentifier(NonterminalToken root)
        {
            var ids = new List<int>();
            ids.Add((int)SQLSymbolName.string_literal);
            ids.Add((int)SQLSymbolName.OBJECT_NAME);
            List<Token> resultTokens =
                ParsedTreeHelper.FindTokens(root, ids, null, ids);
            if (resultTokens.Count == 1)
            {
                if ((SQLSymbolName)resultTokens[0].Symbol.Index == SQLSymbolName.string_literal)
                {
                    return StringHelper.ExtractQuoteStringAndEscapeIfNeed(resultTokens[0].Text);
                }
                return resultTokens[0].Text;
            }
            return null;
        }
        /// <summary>
        /// Same shape as GetStringOrIdentifier. A single token of any other kind falls out of the
        /// switch and returns null.
        /// </summary>
        private static string GetStringOrObjectNameForLogin(NonterminalToken root)
        {
            var ids = new List<int>();
            ids.Add((int)SQLSymbolName.string_literal);
            ids.Add((int)SQLSymbolName.OBJECT_NAME);
            List<Token> resultTokens =
                ParsedTreeHelper.FindTokens(root, ids, null, ids);

            if (resultTokens.Count == 1)
            {
                switch ((SQLSymbolName)resultTokens[0].Symbol.Index)
                {
                    case SQLSymbolName.string_literal:
                        return StringHelper.ExtractQuoteStringAndEscapeIfNeed(resultTokens[0].Text);
                    case SQLSymbolName.OBJECT_NAME:
                        return resultTokens[0].Text;
                }
            }
            return null;
        }
        /// <summary>
        /// The literal form is tried first; an empty result, which includes a literal with empty
        /// content, falls back to a single identifier with its quoting removed.
        /// </summary>
        private static string GetStringOrObjectNameFromExpression(NonterminalToken expr, bool needQuote)
        {
            string result = GetStringFromExpression(expr, needQuote);

            if (result == string.Empty)
            {
                result = GetObjectNameFromExpression(expr);
                ObjectRef.UnqouteString(ref result);
            }

            return result;
        }

        /// <summary>
        /// Parser errors are swallowed, so unparsable SQL yields null and callers must check for
        /// it.
        /// </summary>
        private static NonterminalToken ParseSimpleQuery(string sql)
        {
            NonterminalToken result = null;
            try
            {
                result = ParserList.Instance.Parse(sql);
            }
            catch (ParserException)
            {
            }
            return result;
        }

        #endregion Methods
    }
}
