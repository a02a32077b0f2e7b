/*
 * Generates the text of an UPDATE statement body as autocomplete hints are chosen or checked.
 * ProcessHint writes it in one go: a table hint yields the table name plus, when full statements
 * are enabled, a SET list with default values, and a lone column hint yields the table name, SET
 * and that column. CheckHint and UnCheckHint build the same text piece by piece, recording each
 * inserted fragment in CheckedHints as a PREFIX, COLUMN or COMMA item, and parentHint ties all
 * checked columns to one table. Document positions are never stored but recomputed by replaying
 * the recorded fragments from HintLocation through Location.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;

using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.HintProcessor
{
    /// <summary>
    /// Represents a UpdateTableHint object with the necessary functionality 
    /// for processing hints and checking
    /// </summary>
    internal class UpdateTableHintProcessor : BaseHintProcessor
    {
        #region Constants

        /// <summary>
        /// identifies comma
        /// </summary>
        private const int COMMA = 0;

        /// <summary>
        /// identifies column
        /// </summary>
        private const int COLUMN = 1;

        /// <summary>
        /// identifies prefix
        /// </summary>
        private const int PREFIX = 2;

        #endregion

        #region Local Variable

        /// <summary>
        /// The parent of the checked column hints
        /// </summary>
        private IHint parentHint;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the UpdateTableHintProcessor class
        /// </summary>
        /// <param name="hintCollection">The hints</param>
        /// <param name="indentString">The indentation string</param>
        public UpdateTableHintProcessor(HintCollection hintCollection, string indentString)
            : base(hintCollection, indentString)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Called at the selection of item in context menu
        /// </summary>
        /// <param name="hint">An autocomplete hint</param>
        /// <param name="typedCharacter">The character that completes the hint</param>
        /// <returns>The value contains information about changes</returns>
        public override ProcessHintResult ProcessHint(IHint hint, char typedCharacter)
        {
            // A wildcard under a table is handled exactly as if the table hint itself were chosen.
            ColumnWildcardHint wildcardHint = hint as ColumnWildcardHint;
            if (wildcardHint != null)
                return ProcessHint(hint.Parent, typedCharacter);

            List<ColumnDefinition> columnDefinitions = ColumnDefinition.GetColumnDefinitions(hint);
            IColumnHint columnHint = hint as IColumnHint;

            // Without column definitions only a column hint is handled, producing its table, SET
            // and one assignment; any other hint is left NotProcessed.
            if (columnDefinitions == null)
            {
                if (hint.HintType == HintType.Column && columnHint != null)
                {                    
                    BaseHint tableHint = hint.Parent as BaseHint;

                    // The typed partial name is removed first so the insert at HintLocation
                    // replaces it.
                    DeletePartialName();

                    // The source name is rebuilt from the table's full name: unquoted, quoted
                    // again per IsAllowedQuoteName, then stripped of the parts RemoveDefaultParts
                    // treats as default.
                    var fullName = tableHint.GetFullName(null, CommonHelper.IsCaseInsensitiveDb(HintCollection.CurrentDbDescription));
                    fullName.Unqoute();
                    QuoteObjectName(fullName, tableHint.IsAllowedQuoteName);

                    ObjectNameHelper.RemoveDefaultParts(fullName, HintCollection, true);
                    var sourceName = fullName.GetText();                    

                    // With InsertColumnOwnerName the column is qualified by the source name, so
                    // sourceName T makes the assignment read 'T.Col = '; otherwise there is no
                    // prefix.
                    string columnOwner = HintCollection.Autocomplete.Options.InsertColumnOwnerName
                                             ? sourceName + "."
                                             : string.Empty;

                    // Indent ({2}) goes before SET and before the four spaces of the assignment
                    // line. Example with Indent empty and GenerateObjectName giving T:
                    // 'T\r\nSET\r\n    Col = ', with SET cased by ConvertStringToKeywordCase.
                    string formatString = string.Format(CultureInfo.InvariantCulture, "{0}\r\n{2}{1}", GenerateObjectName(tableHint),ConvertStringToKeywordCase("Set"),Indent);
                    string str = string.Format(CultureInfo.InvariantCulture, "\r\n{2}    {1}{0} = ", GetQuoteIdentifierName(columnHint.DisplayName),columnOwner,Indent);

                    formatString = string.Format(CultureInfo.InvariantCulture, "{0}{1}", formatString, str);

                    // Unlike the table path below, this branch does not move the cursor after
                    // inserting.
                    HintCollection.InsertTextRange(HintCollection.HintLocation, formatString);
                    return ProcessHintResult.Processed;
                }

                return ProcessHintResult.NotProcessed;
            }


            DeletePartialName();
            var baseHint = hint as BaseHint;

            // The cleaned full name becomes the column owner in the generated body, while objName
            // from GenerateObjectName heads the statement.
            var name = baseHint.GetFullName(null, CommonHelper.IsCaseInsensitiveDb(HintCollection.CurrentDbDescription));

            name.Unqoute();
            QuoteObjectName(name, baseHint.IsAllowedQuoteName);
            ObjectNameHelper.RemoveDefaultParts(name, HintCollection, true);
            var objectName = name.GetText();

            var objName = GenerateObjectName(hint as BaseHint);

            string commandText;

            // update [schemaName].[tableName] set
            // {ColumnName} = [defaultValue] -- sqlDbType
            if (HintCollection.Autocomplete.Options.InsertFullInsertUpdateStatement)
            {
                // Layout: object name, newline, Indent and SET, newline, Indent and the body from
                // GenerateBodyScript, whose own later lines carry their leading spaces and Indent.
                commandText = string.Format(CultureInfo.InvariantCulture, "{0}\r\n{3}{2}\r\n{3}{1}",
                  objName,
                  GenerateBodyScript(columnDefinitions, objectName,
                      HintCollection.Autocomplete.Options.InsertColumnOwnerName),
                  ConvertStringToKeywordCase("Set"),Indent);
            }
            else
            {
                // Without the full-statement option only the object name and a trailing space are
                // inserted.
                commandText = string.Format(CultureInfo.InvariantCulture, "{0} ",objName);
            }

            HintCollection.InsertTextRange(HintCollection.HintLocation, commandText);

            // Setting cursor after insert selected hint in current location
            Location location = null;

            // The cursor goes to the end of the inserted text by copying HintLocation and
            // advancing it over commandText; character carries state between ProcessText calls and
            // starts at '\0'.
            location = new Location(HintCollection.HintLocation);

            char character = '\0';
            location.ProcessText(commandText, ref character);

            HintCollection.SetCursor(location);
            return ProcessHintResult.Processed;
        }

        /// <summary>
        /// Check hint in current state
        /// </summary>
        /// <param name="hint">An autocomplete hint</param>
        /// <returns>The value contains information about changes</returns>
        public override bool CheckHint(IHint hint)
        {
            // Refused checks leave the document and CheckedHints untouched.
            if (HintCheckingIsAllowed(hint, true) == false)
                return false;

            // Quoted column name, or null for hints that are not columns; only the non-wildcard
            // branches use it.
            string name = GetNameOfColumnHint(hint);
            string value = string.Empty;
            Location location;

            bool deletePartialName = false;
            // A wildcard is accepted only while nothing is checked, so its whole block is inserted
            // at HintLocation in one piece. Items are recorded in text order: PREFIX, COLUMN, then
            // COMMA and COLUMN for each further column. Example with columns A and B: value is the
            // prefix, '\r\n    A = ', ',' and '\r\n    B = '.
            if (hint is ColumnWildcardHint)
            {
                parentHint = hint.Parent;
                value = string.Format(CultureInfo.InvariantCulture, "{0}\r\n{2}{1}", GenerateObjectName(parentHint as BaseHint),ConvertStringToKeywordCase("Set"),Indent);

                CheckedHints.AddLast(new HintItem(value, null, PREFIX));

                var comma = string.Empty;
                var colOwnerStr = string.Empty;

                // Only ColumnHint children get an assignment; other child kinds are skipped.
                foreach (var child in parentHint.GetChilds(null))
                {
                    var colHint = child as ColumnHint;

                    if (colHint != null)
                    {
                        if (HintCollection.Autocomplete.Options.InsertColumnOwnerName)
                        {
                            colOwnerStr = GenerateObjectName(parentHint as BaseHint) + ".";
                        }

                        string str = string.Format(CultureInfo.InvariantCulture, "\r\n{2}    {1}{0} = ",
                            GetNameOfColumnHint(colHint), colOwnerStr, Indent);
                        value = string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}", value, comma, str);
                        if (comma.Length > 0)
                            CheckedHints.AddLast(new HintItem(comma, null, COMMA));
                        CheckedHints.AddLast(new HintItem(str, colHint, COLUMN));
                        comma = ",";
                    }
                }

                location = new Location(HintCollection.HintLocation);
            }
            else
            {
                // The first checked column fixes parentHint, writes the SET prefix and its
                // assignment, and asks for the typed partial name to be removed.
                if (CheckedHints.Count == 0)
                {
                    parentHint = hint.Parent;
                    deletePartialName = true;

                    var colOwnerStr = HintCollection.Autocomplete.Options.InsertColumnOwnerName
                                          ? GenerateObjectName(parentHint as BaseHint) + "."
                                          : string.Empty;

                    value = string.Format(CultureInfo.InvariantCulture, "{0}\r\n{2}{1}", GenerateObjectName(parentHint as BaseHint), ConvertStringToKeywordCase("Set"),Indent);
                    CheckedHints.AddLast(new HintItem(value, null, PREFIX));

                    string str = string.Format(CultureInfo.InvariantCulture, "\r\n{2}   {1}{0} = ", name, colOwnerStr,Indent);
                    value = string.Format(CultureInfo.InvariantCulture, "{0}{1}", value, str);
                    CheckedHints.AddLast(new HintItem(str, hint, COLUMN));

                    location = new Location(HintCollection.HintLocation);
                }
                else
                {
                    // Later columns go after everything already inserted. The recorded fragments
                    // are replayed from HintLocation symbol by symbol to find that end position,
                    // then ', ' and the new assignment are appended and recorded as COMMA and
                    // COLUMN.
                    location = new Location(HintCollection.HintLocation);
                    char charProcessing = '\0';

                    foreach (HintItem item in CheckedHints)
                    {
                        string str = item.Text;

                        for (int index = 0; index < str.Length; index++)
                        {
                            var s = str[index];
                            location.ProcessSymbol(s, ref charProcessing);
                        }
                    }

                    var colOwnerStr = HintCollection.Autocomplete.Options.InsertColumnOwnerName
                            ? GenerateObjectName(parentHint as BaseHint) + "."
                            : string.Empty;

                    string str1 = string.Format(CultureInfo.InvariantCulture, "\r\n{2}   {1}{0} = ", name, colOwnerStr,Indent);
                    value = string.Format(CultureInfo.InvariantCulture, ", {0}", str1);
                    CheckedHints.AddLast(new HintItem(", ", null, COMMA));
                    CheckedHints.AddLast(new HintItem(str1, hint, COLUMN));
                }
            }

            // The partial name is removed only for the first column, after the location was taken
            // and before the text is inserted.
            if (deletePartialName)
                DeletePartialName();

            HintCollection.InsertTextRange(location, value);
            return true;
        }

        /// <summary>
        /// Unchecked hint in current state
        /// </summary>
        /// <param name="hint">An autocomplete hint</param>
        /// <returns>The value contains information about changes</returns>
        public override bool UnCheckHint(IHint hint)
        {
            if (HintCheckingIsAllowed(hint, false) == false)
                return false;

            // Unchecking a wildcard unchecks each ColumnHint child one by one and reports success
            // even if none of them was checked.
            ColumnWildcardHint wildcardHint = hint as ColumnWildcardHint;
            if (wildcardHint != null)
            {
                foreach (var child in hint.Parent.GetChilds(null))
                {
                    ColumnHint columnHint = child as ColumnHint;

                    if (columnHint != null)
                    {
                        UnCheckHint(columnHint);
                    }
                }
                return true;
            }


            // Locate the COLUMN item for this hint; a hint never recorded cannot be unchecked.
            LinkedListNode<HintItem> nodeInit = CheckedHints.First;
            for (; nodeInit != null; nodeInit = nodeInit.Next)
            {
                if (nodeInit.Value.Hint == hint)
                    break;
            }

            if (nodeInit == null)
                return false;

            // The range to delete starts as the column item alone and widens to one neighbour so
            // the remaining text stays a valid list. With items PREFIX, A, COMMA, B, unchecking A
            // removes A and the following comma, and unchecking B removes the preceding comma and
            // B. With only PREFIX and A left, unchecking A removes both, SET included.
            LinkedListNode<HintItem> deleteEnd = nodeInit; 
            LinkedListNode<HintItem> deleteBegin = nodeInit;

            // проверяем на '','title' и отделяем запятую
            if ((nodeInit.Next != null) && (nodeInit.Next.Value.Type == COMMA))
                deleteEnd = nodeInit.Next;

            // проверяем на prefix 'set'
            else if ((nodeInit.Previous != null) && (nodeInit.Previous.Value.Type == PREFIX))
            {
                if(CheckedHints.Count == 2)
                    deleteBegin = nodeInit.Previous;
            }
            // если удаляем последний элемент, то удаляем 
            else if ((nodeInit.Next == null) && (nodeInit.Previous != null) && (nodeInit.Previous.Value.Type == COMMA))
                deleteBegin = nodeInit.Previous;

            // Setting cursor after insert selected hint in current location
            var deleteBeginLocation = new Location(HintCollection.HintLocation);
            char character = '\0';

            // Replay the fragments before deleteBegin to find where the deletion starts in the
            // document.
            nodeInit = CheckedHints.First;
            for (; nodeInit != null; nodeInit = nodeInit.Next)
            {
                if (nodeInit == deleteBegin)
                    break;

                deleteBeginLocation.ProcessText(nodeInit.Value.Text, ref character);
            }

            // The end position is the start advanced over the one or two removed fragments, which
            // are always adjacent in the list.
            var deleteEndLocation = new Location(deleteBeginLocation);
            deleteEndLocation.ProcessText(deleteBegin.Value.Text, ref character);

            CheckedHints.Remove(deleteBegin);

            // проверяем на тот случай если у нас последний элемент
            if (deleteBegin != deleteEnd)
            {
                deleteEndLocation.ProcessText(deleteEnd.Value.Text, ref character);
                CheckedHints.Remove(deleteEnd);
            }
            // чистим 
            if (CheckedHints == null)
                parentHint = null;

            // Both positions were computed from the list as it stood before removal, so they still
            // match the document text being deleted.
            HintCollection.DeleteTextRange(deleteBeginLocation, deleteEndLocation);
            return true;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Get name of sql column hint
        /// </summary>
        /// <param name="hint">An autocomplete hint</param>
        /// <returns>The quoted column name or null</returns>
        private string GetNameOfColumnHint(IHint hint)
        {
            if (hint == null || hint.HintType != HintType.Column)
                return null;

            // A ColumnHint is named from its SqlColumn and gives null when it has none; a
            // ScriptColumnHint is named from its display name; other column hint kinds yield null.
            ColumnHint columnHint = hint as ColumnHint;
            if (columnHint != null)
            {
                SqlColumn column = columnHint.Column;
                return column == null ? null : GetQuoteIdentifierName(column.Name);
            }

            return hint is ScriptColumnHint ? GetQuoteIdentifierName(hint.DisplayName) : null;
        }

        /// <summary>
        /// Check hint on allowable for checkin or unchecking
        /// </summary>
        /// <param name="hint">The hint for according</param>
        /// <param name="checkHint">True when checking, false when unchecking</param>
        /// <returns>True if the hint may be checked or unchecked</returns>
        private bool HintCheckingIsAllowed(IHint hint, bool checkHint)
        {
            // проверяем на возможность вставлять этот хинт как столбец
            if ((hint == null || hint.HintType != HintType.Column) || (parentHint != null && parentHint.Id != hint.Parent.Id))
                if (CheckedHints.Count > 0)
                    return false;

            // Past the guard above, unchecking is allowed for a ColumnHint that has a column, for
            // a ScriptColumnHint, or for a wildcard.
            if (!checkHint)
            {
                ColumnHint columnHint = hint as ColumnHint;
                return ((columnHint != null && columnHint.Column != null) ||
                        hint is ScriptColumnHint || hint is ColumnWildcardHint);
            }

            // проверяем сторону колонки только при вставки нового столбца а не анчека
            if (hint is ColumnWildcardHint) return CheckedHints.Count == 0;
            // A wildcard may be checked only while nothing is checked; any other hint is refused
            // if it is already recorded, so a column is never inserted twice.
            for (var node = CheckedHints.First; node != null; node = node.Next)
            {
                if (node.Value.Hint == hint)
                    return false;
            }
                

            return true;
        }

        /// <summary>
        /// Generate body text for insert update command
        /// </summary>
        /// <param name="columnDefinitions">An list of columns for insert</param>
        /// <param name="ownerName">ownerName object name</param>
        /// <param name="insertColumnOwner">Whether the owner name is put before column names</param>
        /// <returns>The list of new values</returns>
        private StringBuilder GenerateBodyScript(List<ColumnDefinition> columnDefinitions, string ownerName = null, bool insertColumnOwner = false)
        {
            var sb = new StringBuilder();
            // Index just after the last editable column's value, where its comma goes once another
            // editable column follows; -1 while there is none.
            var commaPosition = -1;

            for (int i = 0; i < columnDefinitions.Count; i++)
            {
                ColumnDefinition definition = columnDefinitions[i];

                // check column on autogenerate value (identity field or computed field)
                if (definition.IsIdentity || definition.IsComputed)
                {
                    // this column is identity field or computed field, it not editable
                    string str = string.Format(CultureInfo.InvariantCulture, "    --{0}",
                                               AutocompleteResource.THIS_COLUMN_VALUE_IS_AUTO_GENERATED);
                   
                    // Identity and computed columns become a comment line built from the resource
                    // text, formatted with the escaped column name, and never receive a comma.
                    sb.AppendFormat(str, StringHelper.EscapeStringIfNeed(definition.Name));
                }
                else
                {
                    // The comma is inserted after the previous value and before its ' -- type'
                    // comment. Example: Name nvarchar followed by Age int gives '    Name =
                    // <default>, -- nvarchar' and '    Age = <default> -- int', so the last
                    // editable column has no comma.
                    if (commaPosition >= 0)
                        sb.Insert(commaPosition, ',');

                    // ownerName is put before the quoted column name when insertColumnOwner is
                    // set; ProcessHint passes the cleaned table name here.
                    string name =
                        insertColumnOwner ? ownerName + "." + GetQuoteIdentifierName(definition.Name) : GetQuoteIdentifierName(definition.Name);
                    // The value is CommonHelper's default for the column's type name.
                    sb.AppendFormat("    {0} = {1}", name, CommonHelper.GetDefaultValue(definition.TypeName));

                    commaPosition = sb.Length;
                    sb.AppendFormat(" -- {0}", definition.TypeName);
                }

                // Every column but the last is followed by a line break and Indent, so the caller
                // supplies the indent of the first line.
                if (i < columnDefinitions.Count-1)
                {
                    sb.AppendLine();
                    sb.Append(Indent);
                }
            }

            return sb;
        }

        #endregion
    }
}
