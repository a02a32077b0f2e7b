/*
 * Turns a chosen autocomplete hint into INSERT statement text at the hint location. ProcessHint
 * redirects a wildcard hint to its parent, then tries ProcessInsertTableHint, which handles any
 * hint that yields column definitions: it writes the target name and, when full statements are
 * enabled, a column list and a VALUES block built by GenerateColumnsValues, then moves the cursor.
 * Otherwise a column hint whose parent is a BaseHint yields an open "target (owner.column"
 * fragment. Each path calls DeletePartialName before inserting, and CheckHint and UnCheckHint
 * return false, so no hint stays checked.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.Formatting.Properties;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.HintProcessor
{
    /// <summary>
    /// Processes hints of types <see cref="HintType.Table"/> and <see cref="HintType.Column"/>
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    internal class InsertTableHintProcessor : BaseHintProcessor
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="InsertTableHintProcessor"/> class
        /// </summary>
        /// <param name="hintCollection">HintCollection instance</param>
        /// <param name="stringIndent">Indent value</param>
        public InsertTableHintProcessor(HintCollection hintCollection, string stringIndent)
            : base(hintCollection, stringIndent)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Checks the Hint for possibility of processing
        /// </summary>
        /// <param name="hint">Autocomplete hint</param>
        /// <returns>Checking result</returns>
        public override bool CheckHint(IHint hint)
        {
            return false;
        }


        /// <summary>
        /// Processes a hint
        /// </summary>
        /// <param name="hint">Autocomplete hint</param>
        /// <param name="typedCharacter">Typed character</param>
        /// <returns>Processing result</returns>
        public override ProcessHintResult ProcessHint(IHint hint, char typedCharacter)
        {
            if (hint is ColumnWildcardHint)
            {
                // A wildcard is treated as its parent table, so choosing "*" inserts the same text
                // as choosing the table itself.
                return ProcessHint(hint.Parent, typedCharacter);
            }

            // Table-like hints are finished here; only hints without column definitions reach the
            // column branch below.
            if(ProcessInsertTableHint(hint))
            {
                return ProcessHintResult.Processed;
            }

            if (hint.HintType != HintType.Column)
            {
                return ProcessHintResult.NotProcessed;
            }

            IColumnHint columnHint = hint as IColumnHint;

            if(columnHint == null)
            {
                return ProcessHintResult.NotProcessed;
            }

            BaseHint baseHint = hint.Parent as BaseHint;

            if (baseHint == null)
            {
                return ProcessHintResult.NotProcessed;
            }

            //INVALIDATE PARTIAL NAME LABELS, WITH SELECT COMMAND "<" "label" ">"
            DeletePartialName();

            //GET RELEVANT STRING VALUE FOR COLUMN PARENT
            ObjectName objName = baseHint.GetFullName(null, CommonHelper.IsCaseInsensitiveDb(HintCollection.CurrentDbDescription));

            // The name is unquoted first and requoted by the processor's own rules, so existing
            // brackets are not doubled.
            objName.Unqoute();
            QuoteObjectName(objName, baseHint.IsAllowedQuoteName);

            ObjectNameHelper.RemoveDefaultParts(objName, HintCollection, true);

            string parentHintName = objName.GetText();

            // With InsertColumnOwnerName on, the column is qualified, e.g. owner Orders and column
            // Id give "Orders.Id".
            string parentInText = HintCollection.Autocomplete.Options.InsertColumnOwnerName
                ? parentHintName + "."
                : string.Empty;

            // The parenthesis is left open so the user can keep adding columns; e.g. "Orders
            // (Orders.Id".
            string insertInto = string.Format(CultureInfo.InvariantCulture, "{0} ({1}{2}",
                GenerateObjectName(baseHint), parentInText, GetQuoteIdentifierName(columnHint.DisplayName));

            //INSERT ON CURRSOR INSERT INTO SQL STATEMENT
            HintCollection.InsertTextRange(HintCollection.HintLocation, insertInto);

            return ProcessHintResult.Processed;
        }

        /// <summary>
        /// Unchecks a hint if it was checked before
        /// </summary>
        /// <param name="hint">Autocomplete hint</param>
        /// <returns>Unchecking result</returns>
        public override bool UnCheckHint(IHint hint)
        {
            return false;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Fills columns and values line by line in step, one entry per definition; identity and
        /// computed columns are written only as comments in both lists.
        /// </summary>
        private void GenerateColumnsValues(List<BaseHintProcessor.ColumnDefinition> columnDefinitions
            , StringBuilder columns, StringBuilder values, string ownerName = null, bool insertColumnOwner = false)
        {
            // Index just after the last real column name; a comma is inserted there only when
            // another real column follows, so no comma trails the last column or lands on a
            // comment line.
            int nIndOfLineWithComma = -1;
            int nIndOfValueWithComma = -1;

            for (int i = 0; i < columnDefinitions.Count; i++)
            {
                BaseHintProcessor.ColumnDefinition definition = columnDefinitions[i];

                // Every entry after the first starts on a new line with Indent; the first entry
                // gets no leading break.
                if (columns.Length > 0)
                {
                    columns.AppendLine();
                    columns.Append(Indent);
                }

                if (definition.IsIdentity || definition.IsComputed)
                {
                    // The resource text is used as a format string, so its placeholder receives
                    // the escaped column name in the AppendFormat call.
                    string commentedLine = string.Format(CultureInfo.InvariantCulture,
                    "    --{0}", AutocompleteResource.THIS_COLUMN_VALUE_IS_AUTO_GENERATED);
                    columns.AppendFormat(commentedLine, StringHelper.EscapeStringIfNeed(definition.Name));
                }
                else
                {
                    // E.g. columns A, Id (identity), B: when B arrives the comma goes after A,
                    // skipping the commented Id line.
                    if (nIndOfLineWithComma >= 0)
                        columns.Insert(nIndOfLineWithComma, ',');

                    string quoteIdentifierString = GetQuoteIdentifierName(definition.Name);
                    columns.AppendFormat("    {0}", quoteIdentifierString);
                    nIndOfLineWithComma = columns.Length;
                }

                if (i > 0)
                {
                    values.Append(Indent);
                }

                if (definition.IsIdentity || definition.IsComputed)
                {
                    values.AppendFormat(CultureInfo.InvariantCulture,
                    "    -- {0} - {1}", definition.Name, definition.TypeName);
                }
                else
                {
                    // The comma is inserted right after the default value, before its trailing
                    // "--" comment, so the comment cannot swallow it.
                    if (nIndOfValueWithComma >= 0)
                        values.Insert(nIndOfValueWithComma, ',');
                    values.AppendFormat(CultureInfo.InvariantCulture,
                        "    {0}", CommonHelper.GetDefaultValue(definition.TypeName));
                    // Recorded before the comment is appended, which keeps the comma position
                    // ahead of the comment text.
                    nIndOfValueWithComma = values.Length;
                    values.AppendFormat(CultureInfo.InvariantCulture,
                        " -- {0} - {1}", definition.Name, definition.TypeName);
                }

                // Values get their line breaks after each entry except the last, while columns get
                // theirs before each entry; both give the same line count.
                if (i < columnDefinitions.Count - 1)
                {
                    values.AppendLine();
                }
            }

            // An empty definitions list leaves the columns empty, so a comment saying the columns
            // are not loaded is written instead.
            if (columns.Length == 0)
            {
                columns.AppendFormat("--{0}", AutocompleteResource.COLUMNS_ARE_NOT_LOADED);
            }
        }

        private bool ProcessInsertTableHint(IHint hint)
        {
            List<BaseHintProcessor.ColumnDefinition> columnDefinitions
                = BaseHintProcessor.ColumnDefinition.GetColumnDefinitions(hint);

            // A null list means the hint has no column definitions; returning false lets
            // ProcessHint try the column path.
            if (columnDefinitions != null)
            {
                StringBuilder columnsUnchecked = new StringBuilder();
                StringBuilder valuesUnchecked = new StringBuilder();
                bool insertColumnOwnerName = HintCollection.Autocomplete.Options.InsertColumnOwnerName;

                BaseHint baseHint = hint as BaseHint;

                ObjectName objName = baseHint.GetFullName(null, CommonHelper.IsCaseInsensitiveDb(HintCollection.CurrentDbDescription));

                objName.Unqoute();

                QuoteObjectName(objName, baseHint.IsAllowedQuoteName);

                ObjectNameHelper.RemoveDefaultParts(objName, HintCollection, true);

                string parentHintName = objName.GetText();

                // When full statements are off, both builders stay empty and only the target name
                // is inserted.
                if (HintCollection.Autocomplete.Options.InsertFullInsertUpdateStatement)
                {
                    GenerateColumnsValues(columnDefinitions, columnsUnchecked, valuesUnchecked,
                        parentHintName, insertColumnOwnerName);
                }

                string columns = columnsUnchecked.ToString();
                string values = valuesUnchecked.ToString();

                //INVALIDATE PARTIAL NAME LABELS, WITH SELECT COMMAND "<" "label" ">"
                DeletePartialName();

                string insertIntoSql;

                //GET RELEVANT STRING VALUE FOR INSERT INTO STATEMENT
                string insertIntoName = GenerateObjectName(hint as BaseHint);

                //REMOVING LEADING DBO FROM TEMP TABLES
                if (insertIntoName.Contains("#") && insertIntoName.StartsWith("dbo") 
                    && objName.Name.StartsWith("#"))
                {
                    // Drops the four characters "dbo.", so "dbo.#tmp" becomes "#tmp".
                    insertIntoName = insertIntoName.Remove(0, 4);
                }

                if(HintCollection.Autocomplete.Options.InsertFullInsertUpdateStatement)
                {
                    // Layout is name, then indented "(" columns ")", the VALUES keyword in keyword
                    // case, and "(" values ")"; index 4 is Indent and prefixes each following
                    // line.
                    insertIntoSql = string.Format(CultureInfo.InvariantCulture,
                        "{0}\r\n{4}(\r\n{4}{1}\r\n{4})\r\n{4}{3}\r\n{4}(\r\n{4}{2}\r\n{4})",
                        insertIntoName, columns, values, ConvertStringToKeywordCase("Values"), Indent);
                }
                else
                {
                    // The trailing space separates the name from whatever the user types next.
                    insertIntoSql = string.Format(CultureInfo.InvariantCulture,
                        "{0} ", insertIntoName);
                }                                             

                //INSERT ON CURRSOR INSERT INTO SQL STATEMENT
                HintCollection.InsertTextRange(HintCollection.HintLocation, insertIntoSql);

                Location innerCursorLocation = null;

                innerCursorLocation = new Location(HintCollection.HintLocation);

                char charNotUsed = '\0';

                // The copied location is advanced over the whole inserted text, so the cursor ends
                // after the statement; the char argument is required by the signature and
                // otherwise ignored.
                innerCursorLocation.ProcessText(insertIntoSql, ref charNotUsed);

                HintCollection.SetCursor(innerCursorLocation);

                return true;
            }

            return false;
        }
        #endregion
    }
}
