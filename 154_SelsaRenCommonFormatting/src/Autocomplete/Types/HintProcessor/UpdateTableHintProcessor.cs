/*
 * Builds the target and SET clause of an UPDATE statement from autocomplete hints. ProcessHint
 * handles a single choice: a table with known column definitions gets its name and, if enabled, a
 * SET list assigning default values, while a bare column gets its table name and one assignment.
 * CheckHint and UnCheckHint support multi-selection of one table's columns. Each inserted fragment
 * is kept in CheckedHints in document order and tagged as prefix, comma or column, so any
 * fragment's position can be recomputed by replaying the stored texts from the hint location.
 * parentHint ties the checked columns to one table.
 */
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using System.Text;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using System.Globalization;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.HintProcessor
{
    internal class UpdateTableHintProcessor : BaseHintProcessor
    {
        #region Constants

        /// <summary>
        /// Tags for CheckedHints items; UnCheckHint uses them to decide which neighbouring item is
        /// deleted together with a column.
        /// </summary>
        private const int COLUMN = 1;
        private const int COMMA = 0;
        private const int PREFIX = 2;

        #endregion

        #region Fields

        /// <summary>
        /// Table whose columns are currently checked. While CheckedHints is not empty,
        /// HintCheckingIsAllowed rejects columns whose parent has a different Id.
        /// </summary>
        private IHint parentHint = null;

        #endregion

        #region Constructors

        public UpdateTableHintProcessor(HintCollection hintCollection, string indentString) : base(hintCollection, indentString) {}

        #endregion

        #region Methods

        public override bool CheckHint(IHint hint)
        {
            // Rejects hints that are not allowed, such as a column of another table, a column
            // already checked, or a wildcard after columns have been checked.
            if (HintCheckingIsAllowed(hint, checkHint: true) == false)
                return false;

            string hintName = GetNameOfColumnHint(hint);
            string insertText = string.Empty;
            Location hintLocation;
            bool deletePartialName = false;
            var columnWildcardHint = hint as ColumnWildcardHint;
            // A wildcard adds the prefix and every ColumnHint child of its table, with the comma
            // stored as its own item before each entry after the first.
            if (columnWildcardHint != null)
            {
                // A wildcard expands to every ColumnHint child of its table. It stores a prefix
                // item holding the table name and SET, then one column item per column, with a
                // separate comma item before each column after the first. The partial name is left
                // in place in this branch.
                parentHint = hint.Parent;
                insertText = string.Format(CultureInfo.InvariantCulture, "{0}\r\n{2}{1}", GenerateObjectName(parentHint as BaseHint),
                    ConvertStringToKeywordCase("Set"), Indent);
                // Assign first hint properity.
                CheckedHints.AddLast(
                    new HintItem(insertText, null, PREFIX));

                string comma = string.Empty;
                foreach (IHint childHint in parentHint.GetChilds())
                {
                    if (childHint is ColumnHint)
                    {
                        string owner = HintCollection.Autocomplete.Options.InsertColumnOwnerName ? GenerateObjectName(parentHint as BaseHint) + "." : string.Empty;
                        if (comma.Length > 0)
                            CheckedHints.AddLast(new HintItem(comma, null, COMMA));
                        // Each column goes on its own indented line, optionally prefixed with the
                        // table name as owner, and ends with "= " so a value can be typed.
                        string text = string.Format(CultureInfo.InvariantCulture, "\r\n{2}    {1}{0} = ", GetNameOfColumnHint(childHint),
                    owner, Indent);
                        insertText = string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}", insertText, comma, text);
                        CheckedHints.AddLast(new HintItem(text, childHint, COLUMN));
                        comma = ",";
                    }
                }
                hintLocation = new Location(HintCollection.HintLocation);
            }
            else if (CheckedHints.Count == 0)
            {
                // First single column: the typed partial name is deleted, and the prefix plus one
                // column item are inserted at the hint location.
                parentHint = hint.Parent;
                deletePartialName = true;
                string owner = HintCollection.Autocomplete.Options.InsertColumnOwnerName ? GenerateObjectName(parentHint as BaseHint) + "." : string.Empty;
                insertText = string.Format(CultureInfo.InvariantCulture, "{0}\r\n{2}{1}", GenerateObjectName(parentHint as BaseHint),
                    ConvertStringToKeywordCase("Set"), Indent);
                // Assign first hint properity.
                CheckedHints.AddLast(
                    new HintItem(insertText, null, PREFIX));

                string text = string.Format(CultureInfo.InvariantCulture, "\r\n{2}   {1}{0} = ", hintName, owner, Indent);
                insertText = string.Format(CultureInfo.InvariantCulture, "{0}{1}", insertText, text);
                CheckedHints.AddLast(new HintItem(text, hint, COLUMN));
                hintLocation = new Location(HintCollection.HintLocation);
            }
            else
            {
                // Later columns are appended after everything already inserted. The insertion
                // point is found by replaying every stored text from the hint location, carrying
                // the previous character from one call to the next.
                hintLocation = new Location(HintCollection.HintLocation);
                char previous = '\0';
                foreach (HintItem item in CheckedHints)
                {
                    string text = item.Text;
                    for (int index = 0; index < text.Length; index++)
                    {
                        char currentChar = text[index];
                        hintLocation.ProcessSymbol(currentChar, ref previous);
                    }
                }
                var owner = HintCollection.Autocomplete.Options.InsertColumnOwnerName ? GenerateObjectName(parentHint as BaseHint) + "." : string.Empty;
                string text1 = string.Format(CultureInfo.InvariantCulture, "\r\n{2}   {1}{0} = ", hintName, owner, Indent);
                // The comma and the column text are stored as two items, matching the layout
                // UnCheckHint expects: for columns A then B the list reads prefix, A, comma, B.
                insertText = string.Format(CultureInfo.InvariantCulture, ", {0}", text1);
                CheckedHints.AddLast(new HintItem(", ", null, COMMA));
                CheckedHints.AddLast(new HintItem(text1, hint, COLUMN));
            }

            // The deletion comes after the text is built but before it is inserted, and it happens
            // only in the first-column branch.
            if(deletePartialName)
                DeletePartialName();
            HintCollection.InsertTextRange(hintLocation, insertText);
            return true;
        }

        /// <summary>
        /// Handles a single chosen hint; a wildcard hint is processed as its parent table.
        /// </summary>
        public override ProcessHintResult ProcessHint(IHint hint, char typedCharacter)
        {
            // Wildcard hint.
            if (hint is ColumnWildcardHint)
                return ProcessHint(hint.Parent, typedCharacter);

            // Column definitions exist only for hints that describe a table. For other hints this
            // is null, and only a Column-type hint implementing IColumnHint is handled.
            var columnsDefinitions = ColumnDefinition.GetColumnDefinitions(hint);
            if (columnsDefinitions == null)
            {
                if (hint.HintType == HintType.Column)
                {
                    var columnHint = hint as IColumnHint;
                    if (columnHint != null)
                    {
                        BaseHint baseHint = hint.Parent as BaseHint;
                        DeletePartialName();
                        ObjectName onjectName = null;
                        onjectName = baseHint.GetFullName(onjectName,
                            CommonHelper.IsCaseInsensitiveDb(HintCollection.CurrentDbDescription));
                        onjectName.Unqoute();
                        QuoteObjectName(onjectName, baseHint.IsAllowedQuoteName);
                        ObjectNameHelper.RemoveDefaultParts(onjectName, HintCollection);
                        string tableName = onjectName.GetText();
                        // Here the owner prefix is the table's full name text after default parts
                        // are removed, not the generated object name.
                        var owner = HintCollection.Autocomplete.Options.InsertColumnOwnerName ? tableName + "." : string.Empty;
                        var insertText = string.Format(CultureInfo.InvariantCulture, "{0}\r\n{2}{1}", GenerateObjectName(baseHint),
                            ConvertStringToKeywordCase("Set"), Indent);
                        var text = string.Format(CultureInfo.InvariantCulture, "\r\n{2}    {1}{0} = ", GetQuoteIdentifierName(columnHint.DisplayName), owner, Indent);
                        insertText = string.Format(CultureInfo.InvariantCulture, "{0}{1}", insertText, text);
                        HintCollection.InsertTextRange(HintCollection.HintLocation, insertText);
                        return ProcessHintResult.Processed;
                    }
                }
                return ProcessHintResult.NotProcessed;
            }
            // From here on the hint is treated as a table. Its name is shortened as in the column
            // branch and used as the column owner inside the generated SET body.
            DeletePartialName();
            BaseHint objectHint = hint as BaseHint;
            ObjectName objectName = null;
            objectName = objectHint.GetFullName(objectName, CommonHelper.IsCaseInsensitiveDb(HintCollection.CurrentDbDescription));
            objectName.Unqoute();
            QuoteObjectName(objectName, objectHint.IsAllowedQuoteName);
            ObjectNameHelper.RemoveDefaultParts(objectName, HintCollection);
            string tableName2 = objectName.GetText();
            string prefix = GenerateObjectName(hint as BaseHint);
            string insertText2;
            // With the full-statement option, the text is the object name, then SET on its own
            // indented line, then the body on the next indented line. Otherwise only the object
            // name and a space are inserted.
            if (HintCollection.Autocomplete.Options.InsertFullInsertUpdateStatement)
            {
                insertText2 = string.Format(CultureInfo.InvariantCulture,
                    "{0}\r\n{3}{2}\r\n{3}{1}", prefix, GenerateBodyScript(columnsDefinitions, tableName2,
                    HintCollection.Autocomplete.Options.InsertColumnOwnerName), ConvertStringToKeywordCase("Set"), Indent);
            }
            else
            {
                insertText2 = string.Format(CultureInfo.InvariantCulture, "{0} ", prefix);
            }

            HintCollection.InsertTextRange(HintCollection.HintLocation, insertText2);
            Location tableNameEndLocation = null;
            // The cursor is moved to the end of the inserted text, found by replaying that text
            // from the hint location.
            tableNameEndLocation = new Location(HintCollection.HintLocation);
            char previous2 = '\0';
            tableNameEndLocation.ProcessText(insertText2, ref previous2);
            HintCollection.SetCursor(tableNameEndLocation);
            return ProcessHintResult.Processed;
        }

        /// <summary>
        /// Removes a checked column and its adjoining separator, both from the editor text and from
        /// CheckedHints.
        /// </summary>
        public override bool UnCheckHint(IHint hint)
        {
            if (HintCheckingIsAllowed(hint, checkHint: false) == false)
                return false;
            // Wildcard hint.
            if (hint is ColumnWildcardHint)
            {
                // A wildcard unchecks each ColumnHint child of its table in turn.
                foreach (var childHint in hint.Parent.GetChilds())
                {
                    if (childHint is ColumnHint)
                        UnCheckHint(childHint);
                }
                return true;
            }
            // Finds the item stored for this hint; if there is none, nothing is removed.
            LinkedListNode<HintItem> checkedHintNode = CheckedHints.First;
            while (checkedHintNode != null)
            {
                if (checkedHintNode.Value.Hint == hint)
                    break;
                checkedHintNode = checkedHintNode.Next;
            }
            if (checkedHintNode == null)
                return false;
            // The two nodes mark the first and last items of the range to delete, and they are
            // adjacent in the list. Take prefix, A, comma, B: unchecking A removes A and the comma
            // after it, and unchecking B, the last item, removes the comma before it and B.
            // Unchecking the only column also removes the prefix, emptying the list. In any other
            // case only the column item goes.
            LinkedListNode<HintItem> commaHintNode = checkedHintNode;
            LinkedListNode<HintItem> prefixHintNode = checkedHintNode;
            if (checkedHintNode.Next != null && checkedHintNode.Next.Value.Type == COMMA)
                commaHintNode = checkedHintNode.Next;
            else if (checkedHintNode.Previous != null && checkedHintNode.Previous.Value.Type == PREFIX &&
                            CheckedHints.Count == 2)
                prefixHintNode = checkedHintNode.Previous;
            else if (checkedHintNode.Next == null && checkedHintNode.Previous != null &&
                        checkedHintNode.Previous.Value.Type == COMMA)
                prefixHintNode = checkedHintNode.Previous;

            // The start of the range is found by replaying the text of every item before its first
            // node.
            Location startDeleteLocation = new Location(HintCollection.HintLocation);
            char previousChar = '\0';
            checkedHintNode = CheckedHints.First;
            while (checkedHintNode != null)
            {
                if (checkedHintNode == prefixHintNode)
                    break;
                startDeleteLocation.ProcessText(checkedHintNode.Value.Text, ref previousChar);
                checkedHintNode = checkedHintNode.Next;
            }
            // The end of the range extends over the one or two removed items, continuing with the
            // same previous character.
            Location endDeleteLocation = new Location(startDeleteLocation);
            endDeleteLocation.ProcessText(prefixHintNode.Value.Text, ref previousChar);
            CheckedHints.Remove(prefixHintNode);
            if (prefixHintNode != commaHintNode)
            {
                endDeleteLocation.ProcessText(commaHintNode.Value.Text, ref previousChar);
                CheckedHints.Remove(commaHintNode);
            }
            if(CheckedHints == null)
                parentHint = null;
            // The editor text is deleted after the list changes, using locations computed from the
            // list as it was.
            HintCollection.DeleteTextRange(startDeleteLocation, endDeleteLocation);

            return true;
        }

        /// <summary>
        /// Builds one line per column, joining lines with a new line and the indent. There is no
        /// indent before the first line and no new line after the last, because the caller's format
        /// string supplies those.
        /// </summary>
        private StringBuilder GenerateBodyScript(List<ColumnDefinition> columnDefinitions, string ownerName = null, bool insertColumnOwner = false)
        {
            StringBuilder bodyStringBuilder = new StringBuilder();
            int insertLocation = -1;
            for (int index = 0; index < columnDefinitions.Count; index++)
            {
                ColumnDefinition column = columnDefinitions[index];
                // Identity and computed columns become comment lines. The resource text serves as
                // a format string that receives the escaped column name.
                if (column.IsIdentity || column.IsComputed)
                {
                    var text = string.Format(CultureInfo.InvariantCulture, "    --{0}", Properties.AutocompleteResource.THIS_COLUMN_VALUE_IS_AUTO_GENERATED);
                    bodyStringBuilder.AppendFormat(text, StringHelper.EscapeStringIfNeed(column.Name));
                }
                else
                {
                    // Add a comma.
                    if (insertLocation >= 0)
                        bodyStringBuilder.Insert(insertLocation, ',');
                    // Each assignment sets the column to the default value for its type name,
                    // optionally prefixed by ownerName and a dot.
                    string columnName = insertColumnOwner ? ownerName + "." + GetQuoteIdentifierName(column.Name) : GetQuoteIdentifierName(column.Name);
                    bodyStringBuilder.AppendFormat("    {0} = {1}", columnName, CommonHelper.GetDefaultValue(column.TypeName));
                    // The position just after the value is remembered, so a comma can go there
                    // when a later assignable column appears, ahead of the trailing type comment.
                    // For columns Name varchar and Age int this yields "Name = <default>, --
                    // varchar" and then "Age = <default> -- int". Identity and computed columns
                    // get no comma and do not move the position.
                    insertLocation = bodyStringBuilder.Length;
                    bodyStringBuilder.AppendFormat(" -- {0}", column.TypeName);
                }

                // Add new line.
                if (index < columnDefinitions.Count - 1)
                {
                    bodyStringBuilder.AppendLine();
                    bodyStringBuilder.Append(Indent);
                }
            }
            return bodyStringBuilder;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Returns the quoted column name for a column hint, taken from the Column of a ColumnHint
        /// or from the display name of a ScriptColumnHint. Other hints, non-column types and a
        /// ColumnHint without a Column give null.
        /// </summary>
        private string GetNameOfColumnHint(IHint hint)
        {
            if (hint == null || hint.HintType != HintType.Column)
                return null;
            ColumnHint columnHint = hint as ColumnHint;

            if (columnHint != null)
            {
                var column = columnHint.Column;
                if (column == null)
                    return null;
                return GetQuoteIdentifierName(column.Name);
            }
            if(hint is ScriptColumnHint)
                return GetQuoteIdentifierName(hint.DisplayName);
            return null;
        }

        /// <summary>
        /// While columns are checked, hints that are null, not columns, or from a table other than
        /// parentHint are refused.
        /// </summary>
        private bool HintCheckingIsAllowed(IHint hint, bool checkHint)
        {
            if ((hint == null || hint.HintType != HintType.Column ||
                 (parentHint != null && parentHint.Id != hint.Parent.Id))
                && CheckedHints.Count > 0)
                return false;
            // Unchecking is allowed for a ColumnHint with a Column, a ScriptColumnHint or a
            // wildcard.
            if (!checkHint)
            {
                var columnHint = hint as ColumnHint;
                if (columnHint != null && columnHint.Column != null || hint is ScriptColumnHint || hint is ColumnWildcardHint)
                    return true;
            }
            else
            {
                // A wildcard may be checked only when nothing is checked yet, and a hint already
                // in CheckedHints cannot be checked again.
                if (hint is ColumnWildcardHint)
                    return CheckedHints.Count == 0;

                LinkedListNode<HintItem> itemNode = CheckedHints.First;
                while (itemNode != null)
                {
                    if (itemNode.Value.Hint == hint)
                        return false;
                    itemNode = itemNode.Next;
                }
                return true;
            }
            return false;
        }

        #endregion
    }
}
