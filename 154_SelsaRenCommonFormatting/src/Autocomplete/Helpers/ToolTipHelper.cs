using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Scripting;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using ObjectName = SelsaRen.Common.Formatting.Autocomplete.Types.ObjectName;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers
{
    /// <summary>
    /// Helper for generating tooltip
    /// </summary>
    internal static class ToolTipHelper 
    {
        /// <summary>
        /// The max header lines
        /// </summary>
        private const int MAX_HEADER_LINES = 10;
        /// <summary>
        /// The max tooltip lines
        /// </summary>
        private const int MAX_TOOLTIP_LINES = 30;
        /// <summary>
        /// The max width
        /// </summary>
        private const int MAX_WIDTH = 50;
        /// <summary>
        /// The line separator
        /// </summary>
        private static readonly string[] lineSeparator = new string[] { Environment.NewLine };
        /// <summary>
        /// SysName id
        /// </summary>
        private const int SYSNAME_ID = 256;

        /// <summary>
        /// Gets the database tool tip.
        /// </summary>
        /// <param name="databaseInfo">The database information.</param>
        /// <param name="databaseName">Name of the database.</param>
        /// <returns></returns>
        internal static string[] GetDatabaseToolTip(Dictionary<string, int> databaseInfo, string databaseName)
        {
            if (databaseInfo == null || string.IsNullOrEmpty(databaseName))
            {
                return null;
            }

            List<string> result = new List<string>();

            // Starts the body with an empty line so a database tooltip always gets a page, even
            // when databaseInfo is empty.
            result.Add(string.Empty);
            foreach (KeyValuePair<string, int> item in databaseInfo)
            {
                result.Add(string.Format(CultureInfo.InvariantCulture, "<b>{0}</b> {1}", item.Key, item.Value));
                // A null entry is a soft page break: SplitLongToolTip may start a new page here,
                // and the null is never rendered as a line.
                result.Add(null);
            }

            return SplitLongToolTip(new string[] { databaseName }, result.ToArray());
        }

        /// <summary>
        /// Gets the parameter tool tip.
        /// </summary>
        /// <param name="sqlParameter">The SQL parameter.</param>
        /// <returns></returns>
        internal static string[] GetParameterToolTip(SqlParameter sqlParameter)
        {
            return new string[]
            {
                string.Format(CultureInfo.InvariantCulture, "<b>{0}</b> (Parameter) <br/>{1}", sqlParameter.Name, TrimString(SqlObjectHelper.GetDescription(sqlParameter)))
            };
        }

        /// <summary>
        /// Gets the procedure function tool tip.
        /// </summary>
        /// <param name="sqlObject">The SQL object.</param>
        /// <returns></returns>
        internal static string[] GetProcedureFunctionToolTip(SqlObject sqlObject)
        {
            List<string> result = new List<string>();

            ICollection parameters = GetParameters(sqlObject);
            if (parameters != null && parameters.Count > 0)
            {
                result.Add(string.Empty);
                result.Add("<color=#008000>Parameters:</color>");
                foreach (SqlParameter parameter in parameters)
                {
                    // A parameter with an empty name is the function's return value, which
                    // GetParameters puts first.
                    string parameterName = string.IsNullOrEmpty(parameter.Name) ? "returns" : parameter.Name;
                    result.Add(string.Format(CultureInfo.InvariantCulture, "<b>{0}</b> {1}", parameterName, GetTypeDefinitionForParameter(parameter)));
                    AddSubObjectDescription(parameter, result);
                    result.Add(null);
                }
            }

            ColumnsCollection returnColumns = GetReturnColumns(sqlObject);
            if (returnColumns != null && returnColumns.Count > 0)
            {
                result.Add(string.Empty);
                result.Add("<color=#008000>Table Columns:</color>");

                foreach (SqlColumn column in returnColumns)
                {
                    result.Add(string.Format(CultureInfo.InvariantCulture, "<b>{0}</b> {1}", column.Name, GetTypeDefinitionForColumn(column)));
                    result.Add(null);
                }
            }

            return SplitLongToolTip(GetObjectNameAndDescription(sqlObject), result.ToArray());
        }

        /// <summary>
        /// Gets the schema tool tip.
        /// </summary>
        /// <param name="sqlObject">The SQL object.</param>
        /// <returns></returns>
        internal static string[] GetSchemaToolTip(SqlObject sqlObject)
        {
            return null;
        }

        /// <summary>
        /// Gets the synonym tool tip.
        /// </summary>
        /// <param name="sqlObject">The SQL object.</param>
        /// <returns></returns>
        internal static string[] GetSynonymToolTip(SqlObject sqlObject)
        {
            List<string> result = new List<string>();
            Sql2005Synonym synonym = sqlObject as Sql2005Synonym;

            if (synonym != null)
            {
                result.Add(string.Format(CultureInfo.InvariantCulture, "<b>Base Object: </b> {0}", synonym.BaseObjectName));
            }

            return SplitLongToolTip(GetObjectNameAndType(sqlObject), result.ToArray());
        }

        /// <summary>
        /// Gets the table view tool tip.
        /// </summary>
        /// <param name="sqlObject">The SQL object.</param>
        /// <returns></returns>
        internal static string[] GetTableViewToolTip(SqlObject sqlObject)
        {
            List<string> result = new List<string>();

            ColumnsCollection columns = GetReturnColumns(sqlObject);
            if (columns != null && columns.Count > 0)
            {
                // The leading empty string keeps FindNonEmptyLine from skipping a real column
                // line, and it counts toward no page's lines.
                result.Add(string.Empty);

                foreach (SqlColumn column in columns)
                {
                    result.Add(string.Format(CultureInfo.InvariantCulture, "<b>{0}</b> {1} {2}", column.Name, GetTypeDefinitionForColumn(column), column.IsNullable ? "Null" : "Not Null"));
                    AddSubObjectDescription(column, result);
                    result.Add(null);
                }
            }

            return SplitLongToolTip(GetObjectNameAndDescription(sqlObject), result.ToArray());
        }

        /// <summary>
        /// Gets the table view tool tip.
        /// </summary>
        /// <param name="scriptObject">The script object.</param>
        /// <returns></returns>
        internal static string[] GetTableViewToolTip(Refactoring.Types.ObjectItem scriptObject)
        {
            List<string> result = new List<string>();

            List<Refactoring.Types.ColumnItem> columns = scriptObject.Columns.ToList<Refactoring.Types.ColumnItem>();
            if (columns.Count > 0)
            {
                result.Add(string.Empty);

                foreach (Refactoring.Types.ColumnItem column in columns)
                {
                    result.Add(string.Format(CultureInfo.InvariantCulture, "<b>{0}</b> {1}", column.Name, column.ColumnType));
                    result.Add(null);
                }
            }

            return SplitLongToolTip(new string[] { scriptObject.Name, scriptObject.ObjectType.ToString() }, result.ToArray());
        }

        internal static string[] GetVariableToolTip(Variable variable)
        {
            return new string[]
            {
                string.Format(CultureInfo.InvariantCulture, "<b>Variable/Parameter:</b><br/><b>{0}</b> {1}", variable.Name, variable.Type)
            };
        }

        /// <summary>
        /// Adds the sub object description
        /// </summary>
        /// <param name="subObject">The sub object.</param>
        /// <param name="result">The result.</param>
        private static void AddSubObjectDescription(SqlSubObject subObject, List<string> result)
        {
            string description = TrimString(SqlObjectHelper.GetDescription(subObject));
            if (!string.IsNullOrEmpty(description))
            {
                string wordWrapDescription = string.Format(CultureInfo.InvariantCulture, "<color=#808080>{0}</color>", WordWrap(description, MAX_WIDTH));
                result.AddRange(wordWrapDescription.Split(lineSeparator, StringSplitOptions.None));
            }
        }

        /// <summary>
        /// Adds the <b>break</b> for multi line tool tip
        /// </summary>
        /// <param name="tooltip">The tooltip.</param>
        private static void AppendBr(StringBuilder tooltip)
        {
            if (tooltip.Length > 0)
            {
                tooltip.Append("<br/>");
            }
        }

        /// <summary>
        /// Breaks the line.
        /// </summary>
        /// <param name="text">The input text.</param>
        /// <param name="startIndex">The start index.</param>
        /// <param name="maxLength">Length of the maximum.</param>
        /// <returns>The length of the first line</returns>
        private static int BreakLine(string text, int startIndex, int maxLength)
        {
            int end = text.Length;

            // Only text longer than maxLength needs a search for a break point; otherwise only
            // trailing whitespace is removed.
            if ((end - startIndex) > maxLength)
            {
                end = startIndex + maxLength;
                // Walks back from the char at the limit to the last whitespace, so a word that
                // ends exactly at the limit still fits on the line.
                while ((end > startIndex) && !char.IsWhiteSpace(text[end]))
                {
                    --end;
                }

                // No whitespace inside the limit: the word is longer than maxLength, so the line
                // runs on to the next whitespace instead of cutting the word.
                if (end <= startIndex)
                {
                    end = startIndex + maxLength;
                    while ((end < text.Length) && !char.IsWhiteSpace(text[end]))
                    {
                        ++end;
                    }
                    return end - startIndex;
                }
            }

            while ((end > startIndex) && char.IsWhiteSpace(text[end - 1]))
            {
                --end;
            }

            return end - startIndex;
        }

        /// <summary>
        /// Finds the non empty line.
        /// </summary>
        /// <param name="lines">The lines.</param>
        /// <param name="first">The first.</param>
        /// <returns>Index of the first non empty line.</returns>
        private static int FindNonEmptyLine(string[] lines, int first)
        {
            while (first < lines.Length && string.IsNullOrEmpty(lines[first]))
            {
                first++;
            }

            return first;
        }

        /// <summary>
        /// Gets the index of next part.
        /// </summary>
        /// <param name="lines">The _lines.</param>
        /// <param name="first">The first.</param>
        /// <param name="maxLines">The maximum lines.</param>
        /// <returns></returns>
        private static int GetIndexOfNextPart(string[] lines, int first, int maxLines)
        {
            int nextPage = -1;
            // countLines starts at 1 for the line at first; the loop stops at the first null break
            // found after maxLines non-empty lines. With maxLines 20 and breaks at 5, 12 and 25,
            // the page ends at 25. Empty strings do not count.
            for (int i = first+1, countLines = 1; i < lines.Length && (nextPage == -1 || countLines < maxLines); i++)
            {
                // Every null seen moves the break forward, so a page ends at the last break
                // reached, not the first.
                if (lines[i] == null)
                {
                    nextPage = i;
                }
                else if(lines[i].Length > 0)
                {
                    countLines++;
                }
            }

            // With no null after first, the rest of the body forms one page, however long it is.
            if (nextPage == -1)
            {
                return lines.Length;
            }

            return nextPage;
        }

        /// <summary>
        /// Gets the number of lines.
        /// </summary>
        /// <param name="lines">The _lines.</param>
        /// <returns>Number of lines without empty lines (null)</returns>
        private static int GetNumberOfLines(string[] lines)
        {
            int result = 0;

            for (int i = 0; i < lines.Length; i++)
            {
                // Empty strings count here but nulls do not, because only nulls are skipped when
                // the header is rendered.
                if (lines[i] != null)
                {
                    result++;
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the object description.
        /// </summary>
        /// <param name="sqlObject">The SQL object.</param>
        /// <returns></returns>
        private static string[] GetObjectNameAndDescription(SqlObject sqlObject)
        {
            List<string> result = new List<string>();

            result.Add(string.Format(CultureInfo.InvariantCulture, "<b>{0}</b>", SqlObjectHelper.GetObjectName(sqlObject).GetText()));

            string description = TrimString(SqlObjectHelper.GetDescription(sqlObject));

            if (!string.IsNullOrEmpty(description))
            {
                string wordWrapDescription = WordWrap(description, MAX_WIDTH);
                result.AddRange(wordWrapDescription.Split(lineSeparator, StringSplitOptions.None));
            }

            return result.ToArray();
        }

        /// <summary>
        /// Gets the name of the object and object class name.
        /// For example, for view objectClass is View
        /// </summary>
        /// <param name="sqlObject">The SQL object.</param>
        /// <returns></returns>
        private static string[] GetObjectNameAndType(SqlObject sqlObject)
        {
            List<string> result = new List<string>();

            result.Add(string.Format(CultureInfo.InvariantCulture, "<b>{0}</b>", SqlObjectHelper.GetObjectName(sqlObject).GetText()));

            string objectClass = sqlObject.ObjectClass.ToString();
            if (!string.IsNullOrEmpty(objectClass))
            {
                result.AddRange(new string[] { objectClass });
            }

            return result.ToArray();
        }

        /// <summary>
        /// Gets the parameters.
        /// </summary>
        /// <param name="sqlObject">The SQL object.</param>
        /// <returns></returns>
        private static ICollection GetParameters(SqlObject sqlObject)
        {
            SqlProcedure procedure = sqlObject as SqlProcedure;
            if (procedure != null)
            {
                return procedure.Parameters;
            }

            SqlFunction function = sqlObject as SqlFunction;
            if (function != null)
            {
                if (function.ReturnParameter != null && !string.IsNullOrEmpty(function.ReturnParameter.UserTypeName))
                {
                    List<SqlParameter> result = new List<SqlParameter>();

                    result.Add(function.ReturnParameter);
                    foreach (SqlParameter item in function.Parameters)
                    {
                        result.Add(item);
                    }

                    return result;
                }

                return function.Parameters;
            }

            return null;
        }

        /// <summary>
        /// Gets the return columns.
        /// </summary>
        /// <param name="sqlObject">The SQL object.</param>
        /// <returns></returns>
        private static ColumnsCollection GetReturnColumns(SqlObject sqlObject)
        {
            ITabledObject function = sqlObject as ITabledObject;

            if (function == null)
            {
                return null;
            }

            return function.Columns;
        }

        /// <summary>
        /// Gets the type definition.
        /// </summary>
        /// <param name="column">The column.</param>
        /// <returns></returns>
        private static string GetTypeDefinitionForColumn(SqlColumn column)
        {
            // Type ids below 256 take the native type name; any other id takes the user type name.
            ObjectName typeName = new ObjectName(column.UserTypeId < SYSNAME_ID ? column.NativeTypeName : column.UserTypeName);
            // Removes any quotes first, then adds them only where needed, so a name is never
            // quoted twice.
            typeName.Unqoute();
            typeName.QuoteIfNeeded();
            return column.Formater.BuildTypeStatement(typeName.GetText(), column.Precision, column.Scale, false);
        }

        /// <summary>
        /// Gets the type definition.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns></returns>
        private static string GetTypeDefinitionForParameter(SqlParameter parameter)
        {
            ObjectName typeName = new ObjectName(parameter.UserTypeId < SYSNAME_ID ? parameter.NativeTypeName : parameter.UserTypeName);
            typeName.Unqoute();
            typeName.QuoteIfNeeded();
            return parameter.Formater.BuildTypeStatement(typeName.GetText(), parameter.Precision, parameter.Scale, false);
        }

        /// <summary>
        /// Splits the long tool tip into smaller parts. If one part needs more lines than fit
        /// into a single tool tip, the lines are distributed between the tooltips.
        /// </summary>
        /// <param name="header">The header.</param>
        /// <param name="body">The body.</param>
        /// <returns></returns>
        private static string[] SplitLongToolTip(string[] header, string[] body)
        {
            List<string> result = new List<string>();
            StringBuilder tooltip;

            // The extra line allows for the break between the header and the body.
            int headerLines = GetNumberOfLines(header) + 1;
            // A header of more than 10 lines cannot repeat on every page. It moves into the body,
            // with a null so it can end a page, and pages then hold the full 30 lines.
            if (headerLines > MAX_HEADER_LINES)
            {
                List<string> newBody = new List<string>(header);
                newBody.Add(null);
                newBody.AddRange(body);
                header = new string[0];
                body = newBody.ToArray();
                headerLines = 0;
            }

            // Each page repeats the header, so the body gets what is left: with a 3-line header,
            // 30 - 4 = 26 lines.
            int maxLines = MAX_TOOLTIP_LINES - headerLines;

            // An empty body gives no pages at all, so the result is an empty array, not a
            // header-only tooltip.
            for (int i = FindNonEmptyLine(body, 0); i < body.Length; )
            {
                int first = i;
                int nextPart = GetIndexOfNextPart(body, first, maxLines);
                tooltip = new StringBuilder();

                for (int j = 0; j < header.Length; j++)
                {
                    if (header[j] != null)
                    {
                        AppendBr(tooltip);
                        tooltip.Append(header[j]);
                    }
                }
                // Separates the header from the body part only when this page has body lines.
                if (i < nextPart)
                {
                    AppendBr(tooltip);
                }
               

                for (int j = i; j < nextPart; j++)
                {
                    if (body[j] != null)
                    {
                        AppendBr(tooltip);
                        tooltip.Append(body[j]);
                    }
                }

                result.Add(tooltip.ToString());
                // Skips the null breaks and empty strings that follow, so no page begins with
                // blank lines.
                i = FindNonEmptyLine(body, nextPart);
            }

            // The "Page x of n" prefix is added only when there is more than one page.
            if (result.Count > 1)
            {
                for (int i = 0; i < result.Count; i++)
                {
                    result[i] = string.Format(CultureInfo.InvariantCulture, "Page {0} of {1}<br/>{2}", i + 1, result.Count, result[i]);
                }
            }

            return result.ToArray();
        }

        /// <summary>
        /// Trims the string. For string 'TEXT TO TRIM' results only "<b>TEXT TO TRIM</b>"
        /// and not "&nbsp;&nbsp;&nbsp;&nbsp;TEXT TO TRIM&nbsp;&nbsp;"
        /// </summary>
        /// <param name="valueForTrim">The value to trim.</param>
        /// <returns>Trimmed string</returns>
        private static string TrimString(string valueForTrim)
        {
            if (valueForTrim == null)
            {
                return null;
            }

            return valueForTrim.Trim();
        }

        /// <summary>
        /// Word wrap text on desired length.
        /// </summary>
        /// <param name="text">The input text.</param>
        /// <param name="width">The maximum width.</param>
        /// <returns>The wrapped text</returns>
        private static string WordWrap(string text, int width)
        {
            // A width of zero or less turns wrapping off and returns the text unchanged.
            if (width < 1)
            {
                return text;
            }

            StringBuilder buffer = new StringBuilder();

            int thisPos = 0, nextPos;
            int textLen = text.Length;

            for (; thisPos < textLen; thisPos = nextPos)
            {
                // Find next explicit end-of-line
                int eol = text.IndexOf(Environment.NewLine, thisPos, StringComparison.Ordinal);
                if (eol == -1)
                {
                    nextPos = textLen;
                    eol = nextPos;
                }
                else
                {
                    nextPos = eol + Environment.NewLine.Length;
                }

                // Skip trailing whitespace of this line
                while ((eol > thisPos) && Char.IsWhiteSpace(text[eol - 1]))
                {
                    --eol;
                }

                bool lineStarted = false;

                // Copy this line of text, breaking into smaller lines as needed
                while (thisPos < eol)
                {
                    int thisWidth = eol - thisPos;
                    
                    // BreakLine may return more than width when one word is longer than width;
                    // that word then sits on a line by itself.
                    if (thisWidth > width)
                    {
                        thisWidth = BreakLine(text, thisPos, width);
                    }
                    
                    // thisWidth can be 0 after BreakLine; the whitespace skip below then moves
                    // thisPos forward, so the loop cannot stall.
                    if(thisWidth > 0) 
                    { 
                        if(lineStarted)
                        {
                            buffer.AppendLine();
                        }

                        buffer.Append(text, thisPos, thisWidth);
                        lineStarted = true;
                    }

                    thisPos += thisWidth;

                    // Drops the whitespace at a break so the next wrapped line does not start with
                    // spaces.
                    while ((thisPos < eol) && Char.IsWhiteSpace(text[thisPos]))
                    {
                        ++thisPos;
                    }
                }

                // Add the trailing whitespace and the explicit EOL to the buffer
                if (eol < nextPos)
                {
                    buffer.Append(text, eol, nextPos - eol);
                }
            }

            return buffer.ToString();
        }
    }
}
