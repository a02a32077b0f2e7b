using System.Collections.Generic;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using System.Globalization;
using SelsaRen.Common.Formatting.WhiteSpaces;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Shared.Enums;
using Location = SelsaRen.Common.Formatting.SyntaxHighlighting.Location;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.HintProcessor
{
    /// <summary>
    /// Keeps a checkable list of columns in the editor text. CheckedHints mirrors the inserted text
    /// piece by piece (prefix, column, ", "), so editor locations can be recomputed by replaying
    /// those texts from HintLocation.
    /// </summary>
    class ColumnCheckingHintProcessor : BaseHintProcessor
    {
        #region Private members

        /// <summary>
        /// This field is set by Location.Clone(). So this location is the initial hint location.
        /// We need it for restoring the hint location when the column list becomes empty.
        /// </summary>
        private readonly Location m_hintLocation;

        /// <summary>
        /// Location of first object name which is located return this text in HintCollection.PartialText
        /// For example:
        /// UPDATE TableName1
        /// SET CTableName1.ColumnName1 = 20, CTableName1.ColumnName2 = '25'
        /// Partial text can be TableName1.C or Column1 = 7.
        /// </summary>
        private Location m_currentObjectNameBeginLocation;

        /// <summary>
        /// This string is the text of the current object name which is replaced by the column list.
        /// After the column list becomes empty this text is restored.
        /// </summary>
        private string m_currentObjectNameText;

        #endregion

        #region Constructors

        internal ColumnCheckingHintProcessor(HintCollection hintCollection): base(hintCollection)
        {
            // A copy is taken because HintLocation itself is moved later; this copy restores it
            // once the list is empty.
            m_hintLocation = hintCollection.HintLocation.Clone();
        }

        #endregion

        #region Internal properties

        /// <summary>
        /// Location of first object name which is located return this text in HintCollection.PartialText
        /// For example:
        /// UPDATE TableName1
        /// SET CTableName1.ColumnName1 = 20, CTableName1.ColumnName2 = '25'
        /// Partial text can be TableName1.C or Column1 = 7.
        /// </summary>
        internal Location CurrentObjectNameBeginLocation
        {
            get { return m_currentObjectNameBeginLocation; }
            set { m_currentObjectNameBeginLocation = value; }
        }

        /// <summary>
        /// This string is the text of the current object name which is replaced by the column list.
        /// After the column list becomes empty this text is restored.
        /// </summary>
        internal string CurrentObjectNameText
        {
            get { return m_currentObjectNameText; }
            set { m_currentObjectNameText = value; }
        }

        #endregion

        #region Implements of BaseHintProcessor class

        public override bool ProcessHint(IHint hint)
        {
            // Wildcard hints are excluded here; a subclass may insert them directly.
            return (hint is IColumnHint && !(hint is ColumnWildcardHint) && CheckHint(hint));
        }

        public override bool CheckHint(IHint hint)
        {
            if (!HintCheckingIsAllowed(hint, true))
                return false;

            string columnName = GetColumnHintName(hint);
            if (columnName == null)
                return false;

            string parentName = GetColumnParentName(hint);
            if (parentName == null)
                return false;

            // A prefix is used only when the option is on and the parent name is not empty; an
            // empty parent name means an alias hint with no owner.
            Location afterColumnLocation = (HintCollection.Autocomplete.Options.InsertColumnOwnerName && parentName != string.Empty
                ? AddColumn(hint, columnName, parentName)
                : AddColumn(hint, columnName));

            // The cursor is moved after the new column only when the handler reports that no other
            // text change was made.
            if (ColumnCheckedHandler(hint, columnName, parentName))
                HintCollection.SetCursor(afterColumnLocation);

            return true;
        }

        public override bool UnCheckHint(IHint hint)
        {
            if (!HintCheckingIsAllowed(hint, false))
                return false;

            // Unchecking a hint that is not in the list does nothing and returns false.
            LinkedListNode<HintItem> node = FindHintItemByHint(hint, CheckedHints);
            if (node == null)
                return false;

            /// Calc End Location
            Location startLocation = DeleteColumn(node);
            bool setCursorAfterColumn = ColumnUnCheckedHandler(hint);

            // Restore the text after the current object name. 
            if (CheckedHints.Count == 0)
            {
                string textForRestoring = GetTextForRestoring();
                HintCollection.InsertTextRange(HintCollection.HintLocation, textForRestoring);

                // Insert the text after the insert column list.
                string underlyingText = HintCollection.GetUnderlyingText();
                if (!string.IsNullOrEmpty(underlyingText))
                {
                    Location insertBehindLocation = new Location(HintCollection.HintLocation);
                    char prevChar = '\0';
                    // The location is advanced over the restored text, so the underlying text
                    // lands right after it rather than before it.
                    insertBehindLocation.ProcessText(textForRestoring, ref prevChar);
                    HintCollection.InsertTextRange(insertBehindLocation, underlyingText);

                    // Set cursor on location where a hint insert.
                    HintCollection.SetCursor(insertBehindLocation);
                }

                // Restore HintLocation
                HintCollection.HintLocation.Initialize(m_hintLocation);
            }
            else if (setCursorAfterColumn)
            {
                HintCollection.SetCursor(startLocation);
            }

            return true;
        }

        #endregion

        #region Internal members

        /// <summary>
        /// For the first column, deletes the object name that the column list replaces and moves
        /// HintLocation to where that name began. It returns a fresh copy so that callers can
        /// advance it without moving HintLocation.
        /// </summary>
        internal Location UpdateBeginInsertionLocation()
        {
            if (CurrentObjectNameBeginLocation != null)
            {
                HintCollection.DeleteTextRange(CurrentObjectNameBeginLocation, HintCollection.HintLocation);
                HintCollection.HintLocation.Initialize(CurrentObjectNameBeginLocation);
                return new Location(CurrentObjectNameBeginLocation);
            }
            return new Location(HintCollection.HintLocation);
        }

        #endregion

        #region Protected members

        protected static LinkedListNode<HintItem> FindHintItemByHint(IHint hint, LinkedList<HintItem> list)
        {
            for (LinkedListNode<HintItem> item = list.First; item != null; item = item.Next)
            {
                if (item.Value.Hint == hint)
                    return item;
            }
            return null;
        }

        /// <summary>
        /// Returns null when the hint has neither a parent nor an alias interface, which makes
        /// CheckHint refuse the hint. An empty string means that no prefix is wanted.
        /// </summary>
        protected virtual string GetColumnParentName(IHint hint)
        {
            if (hint.Parent != null)
            {
                return GenerateObjectName(hint.Parent as BaseHint);
            }

            IColumnAliasHint aliasHint = hint as IColumnAliasHint;
            if (aliasHint == null)
                return null;

            if (aliasHint.ParentName != null)
            {
                return aliasHint.ParentName.GetText();
            }
            return string.Empty;
        }

        /// <summary>
        /// Return true if the current text didn't change.
        /// </summary>
        /// <param name="hint"></param>
        /// <param name="columnName"></param>
        /// <param name="parentName"></param>
        /// <returns></returns>
        protected virtual bool ColumnCheckedHandler(IHint hint, string columnName, string parentName)
        {
            return true;
        }

        protected virtual bool ColumnUnCheckedHandler(IHint hint)
        {
            return true;
        }

        protected virtual bool HintCheckingIsAllowed(IHint hint, bool checkHint)
        {
            return (hint != null && hint.HintType == HintType.Column);
        }

        protected virtual string GetColumnHintName(IHint hint)
        {
            ColumnHint columnHint = hint as ColumnHint;
            if (columnHint != null)
                return GetQuoteColumnName(columnHint);

            ColumnWildcardHint columnWildcardHint = hint as ColumnWildcardHint;
            if (columnWildcardHint != null)
                return columnWildcardHint.DisplayName;

            // Names that are not column hints are bracketed when the option forces it, when the
            // name needs quoting, or when it is a keyword.
            if (InsertSquareBracketsForIdentifiers || StringHelper.NeedQuoteSqlName(hint.DisplayName) || RefactorHelper.IsKeyword(hint.DisplayName))
            {
                return StringHelper.QuoteString(hint.DisplayName, StringHelper.QuoteType.SquareBracket);
            }
            return hint.DisplayName;
        }

        protected virtual string GetColumnPrefix(string parentName)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}.", parentName);
        }

        protected Location AddColumnByPrefix(IHint hint, string columnName, string columnPrefix)
        {
            bool isEmptyList = (CheckedHints.Count == 0);
            string columnNameWithPrefix = string.Format(CultureInfo.InvariantCulture,
                                                        "{0}{1}",
                                                        columnPrefix,
                                                        columnName);

            string textForInsertion;
            Location startColumnListLocation;
            Location afterColumnLocation;

            // Both branches call UpdateBeginInsertionLocation. In the non-empty case it returns
            // the list start, and the loop then advances past every existing item to the end of
            // the list.
            if (isEmptyList)
            {
                startColumnListLocation = UpdateBeginInsertionLocation();

                textForInsertion = columnNameWithPrefix;

                // The order of items must match the inserted text exactly ([", "], prefix,
                // column), because DeleteColumn and location replay depend on it.
                CheckedHints.AddLast(new HintItem(columnPrefix, null, (int)ColumnListHintItemType.Prefix));
                CheckedHints.AddLast(new HintItem(columnName, hint, (int)ColumnListHintItemType.Column));
            }
            else
            {
                startColumnListLocation = UpdateBeginInsertionLocation();
                char prevChar = '\0';
                foreach (HintItem item in CheckedHints)
                {
                    startColumnListLocation.ProcessText(item.Text, ref prevChar);
                }

                textForInsertion = string.Format(CultureInfo.InvariantCulture, ", {0}", columnNameWithPrefix);

                CheckedHints.AddLast(new HintItem(", ", null, (int)ColumnListHintItemType.Comma));
                CheckedHints.AddLast(new HintItem(columnPrefix, null, (int)ColumnListHintItemType.Prefix));
                CheckedHints.AddLast(new HintItem(columnName, hint, (int)ColumnListHintItemType.Column));
            }

            // The partial name is deleted only for the first column; later columns are appended
            // after the list, and no partial text remains by then.
            if (isEmptyList)
                DeletePartialName();

            HintCollection.InsertTextRange(startColumnListLocation, textForInsertion);

            afterColumnLocation = new Location(startColumnListLocation);
            char prevChar1 = '\0';
            afterColumnLocation.ProcessText(textForInsertion, ref prevChar1);

            // Return cursor location
            return afterColumnLocation;
        }

        #endregion

        #region Private members

        /// <summary>
        /// Return string with the current object name and the partial text behind this name.
        /// HintCollection.ReplaceTextRange can't use because this function has optimization
        /// for court performance of text replacing.
        /// </summary>
        /// <returns></returns>
        private string GetTextForRestoring()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}{1}", CurrentObjectNameText, HintCollection.PartialText);
        }

        private Location AddColumn(IHint hint, string columnName, string parentName)
        {
            return AddColumnByPrefix(hint, columnName, GetColumnPrefix(parentName));
        }

        private Location AddColumn(IHint hint, string columnName)
        {
            return AddColumnByPrefix(hint, columnName, string.Empty);
        }

        /// <summary>
        /// Removes a column together with its prefix and one separating comma from both the text
        /// and CheckedHints. It returns the end location of the remaining items.
        /// </summary>
        private Location DeleteColumn(LinkedListNode<HintItem> item)
        {
            LinkedListNode<HintItem> startItem = item;
            LinkedListNode<HintItem> endItem = item;
            LinkedListNode<HintItem> previousItem = item.Previous;
            LinkedListNode<HintItem> prePreviousItem = (previousItem != null ? previousItem.Previous : null);
            LinkedListNode<HintItem> nextItem = item.Next;
            LinkedListNode<HintItem> postNextItem = (nextItem != null ? nextItem.Next : null);

            /// For example Select [Column1]
            /// The column list has only one column
            if (previousItem == null || prePreviousItem == null)
            {
                if (previousItem == null || string.IsNullOrEmpty(previousItem.Value.Text))
                {
                    // Column1
                    // Column1, Column2 (the last column has been deleted)
                    if (postNextItem != null)
                    {
                        // For the first column of several, the deletion extends to the comma after
                        // it; the next column keeps its prefix.
                        endItem = nextItem;
                    }
                    if (previousItem != null)
                    {
                        startItem = previousItem; // CHECK: Column1, Column2 -> Column1
                    }

                }
                else
                {
                    // Column1, Column2
                    startItem = previousItem;
                    if (nextItem != null)
                    {
                        endItem = nextItem; // CHECK: Column1, Column2 -> Column1
                    }
                }
            }
            else
            {
                // Column1, Column2 , Column3
                startItem = prePreviousItem;
            }

            // Calc startLocation
            Location startLocation;
            char prevChar = '\0';
            {
                LinkedListNode<HintItem> nextItemForCalcLocation;
                startLocation = new Location(HintCollection.HintLocation);
                // The start location is found by replaying the text of every item that comes
                // before startItem.
                for (nextItemForCalcLocation = CheckedHints.First; nextItemForCalcLocation != null && nextItemForCalcLocation != startItem; nextItemForCalcLocation = nextItemForCalcLocation.Next)
                {
                    startLocation.ProcessText(nextItemForCalcLocation.Value.Text, ref prevChar);
                }
            }

            // Calc endLocation
            Location endLocation = new Location(startLocation);
            // endLocation is advanced over each removed item, and each node is removed as it is
            // passed. Each node must be advanced past before it is removed, otherwise its Next
            // link is lost.
            for (LinkedListNode<HintItem> nextItemForCalcLocation = startItem; nextItemForCalcLocation != null; )
            {
                endLocation.ProcessText(nextItemForCalcLocation.Value.Text, ref prevChar);
                if (nextItemForCalcLocation == endItem)
                {
                    CheckedHints.Remove(nextItemForCalcLocation);
                    break;
                }
                else
                {
                    LinkedListNode<HintItem> deleteNode = nextItemForCalcLocation;
                    nextItemForCalcLocation = nextItemForCalcLocation.Next;
                    CheckedHints.Remove(deleteNode);
                }
            }

            HintCollection.DeleteTextRange(startLocation, endLocation);

            return BaseHintProcessor.GetEndLocationOfHintItems(HintCollection.HintLocation, CheckedHints);
        }

        #endregion

        #region Private enums

        private enum ColumnListHintItemType : int
        {
            Comma = 0,
            Column = 1,
            Prefix = 2
        }

        #endregion
    }
}
