/*
 * Inserts chosen column hints at the hint location as a comma-separated list, such as "o.Id,
 * o.Name", and removes them again when they are unchecked. CheckedHints mirrors the inserted text
 * exactly: Prefix and Column for the first column, then Comma, Prefix and Column for each later
 * one. Locations are therefore computed by replaying those texts from the hint location. When the
 * last column is unchecked, the object name text and partial text are reinserted, and the hint
 * location is reset to the copy taken at construction. Subclasses change naming, prefixes and
 * cursor handling through the virtual hooks.
 */
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.HintProcessor
{
    internal class ColumnCheckingHintProcessor : BaseHintProcessor
    {
        #region Constants and Fields

        /// <summary>
        /// A copy of the hint location taken at construction, so it is not affected by later edits
        /// that move HintCollection.HintLocation; it is used to restore that location.
        /// </summary>
        private readonly Location m_hintLocation;

        #endregion
        #region Constructors and Destructors

        internal ColumnCheckingHintProcessor(HintCollection hintCollection)
            : base(hintCollection)
        {
            m_hintLocation = hintCollection.HintLocation.Clone();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// When set, the typed object name from this location up to the hint location is replaced
        /// by the first inserted column. CurrentObjectNameText is the text restored once every
        /// column is unchecked.
        /// </summary>
        internal Location CurrentObjectNameBeginLocation { get; set; }
        internal string CurrentObjectNameText { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// A null column name or parent name cancels the check before anything is inserted. The
        /// owner prefix is used only when the option is on and the parent name is not empty.
        /// </summary>
        public override bool CheckHint(IHint hint)
        {
            if (!HintCheckingIsAllowed(hint, true))
            {
                return false;
            }

            string columnHintName = GetColumnHintName(hint);
            if (columnHintName == null)
            {
                return false;
            }

            string columnParentName = GetColumnParentName(hint);
            if (columnParentName == null)
            {
                return false;
            }

            // For example, parent "o" and column "Id" give the prefix "o." and the text "o.Id";
            // with the option off, only "Id" is inserted.
            Location end = HintCollection.Autocomplete.Options.InsertColumnOwnerName && columnParentName != string.Empty
                               ? AddColumn(hint, columnHintName, columnParentName)
                               : AddColumn(hint, columnHintName);

            // The hook can keep the cursor where it is; by default it moves to the end of the
            // inserted text.
            if (ColumnCheckedHandler(hint, columnHintName, columnParentName))
            {
                HintCollection.SetCursor(end);
            }

            return true;
        }

        /// <summary>
        /// The process hint.
        /// </summary>
        /// <param name="hint">
        /// The hint.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/> if processed return true else false
        /// </returns>
        public override bool ProcessHint(IHint hint)
        {
            // Wildcard column hints are left to other processors, even though GetColumnHintName
            // can handle them.
            return hint is IColumnHint && !(hint is ColumnWildcardHint) && CheckHint(hint);
        }

        public override bool UnCheckHint(IHint hint)
        {
            if (!HintCheckingIsAllowed(hint, false))
            {
                return false;
            }

            // The hint is matched by reference, so only the same hint object that was checked can
            // be unchecked.
            LinkedListNode<HintItem> item = FindHintItemByHint(hint, CheckedHints);
            if (item == null)
            {
                return false;
            }

            Location end = DeleteColumn(item);
            bool cursorFixingIsRequired = ColumnUnCheckedHandler(hint);

            // Removing the last column empties the list, so the text the user had typed is put
            // back at the hint location.
            if (CheckedHints.Count == 0)
            {
                string text = GetTextForRestoring();
                HintCollection.InsertTextRange(HintCollection.HintLocation, text);

                // Underlying text is put back after the restored text, and the cursor is placed
                // between the two.
                string underlying = HintCollection.GetUnderlyingText();
                if (!string.IsNullOrEmpty(underlying))
                {
                    var underlyingLocation = new Location(HintCollection.HintLocation);
                    char parseChar = '\0';

                    underlyingLocation.ProcessText(text, ref parseChar);
                    HintCollection.InsertTextRange(underlyingLocation, underlying);
                    HintCollection.SetCursor(underlyingLocation);
                }
                // Resets the hint location to the snapshot taken at construction, undoing the move
                // made by UpdateBeginInsertionLocation.
                HintCollection.HintLocation.Initialize(m_hintLocation);
            }
            else
            {
                if (cursorFixingIsRequired)
                {
                    HintCollection.SetCursor(end);
                }
            }
            return true;
        }

        #endregion

        #region Methods

        protected Location AddColumnByPrefix(IHint hint, string columnName, string columnPrefix)
        {
            // The first column goes at the begin location after the partial name is deleted. Later
            // columns are appended after the replayed text of all items as ", prefix+name". For
            // example, with "o.Id" present, adding Name inserts ", o.Name".
            bool isFirstColumn = CheckedHints.Count == 0;
            string columnText = string.Format(CultureInfo.InvariantCulture, "{0}{1}", columnPrefix, columnName);

            string insertText;
            Location beginInsertion;

            if (isFirstColumn)
            {
                beginInsertion = UpdateBeginInsertionLocation();
                insertText = columnText;

                // The prefix and column are stored as separate items so that DeleteColumn can
                // remove them together with the comma.
                CheckedHints.AddLast(new HintItem(columnPrefix, null, (int)ColumnListHintItemType.Prefix));
                CheckedHints.AddLast(new HintItem(columnName, hint, (int)ColumnListHintItemType.Column));
            }
            else
            {
                beginInsertion = UpdateBeginInsertionLocation();
                char parseChar = '\0';
                foreach (HintItem item in CheckedHints)
                {
                    beginInsertion.ProcessText(item.Text, ref parseChar);
                }

                insertText = string.Format(CultureInfo.InvariantCulture, ", {0}", columnText);

                CheckedHints.AddLast(new HintItem(", ", null, (int)ColumnListHintItemType.Comma));
                CheckedHints.AddLast(new HintItem(columnPrefix, null, (int)ColumnListHintItemType.Prefix));
                CheckedHints.AddLast(new HintItem(columnName, hint, (int)ColumnListHintItemType.Column));
            }

            // The partial name is deleted only for the first column, because later columns follow
            // text this processor inserted itself.
            if (isFirstColumn)
            {
                DeletePartialName();
            }

            HintCollection.InsertTextRange(beginInsertion, insertText);

            // The returned end is just past the inserted text, and CheckHint uses it as the cursor
            // target.
            var end = new Location(beginInsertion);
            char enParseChar = '\0';

            end.ProcessText(insertText, ref enParseChar);

            return end;
        }

        protected virtual bool ColumnCheckedHandler(IHint hint, string columnName, string parentName)
        {
            return true;
        }

        protected virtual bool ColumnUnCheckedHandler(IHint hint)
        {
            return true;
        }

        /// <summary>
        /// Compares by reference and returns the first matching node, or null when the hint was
        /// never checked.
        /// </summary>
        protected static LinkedListNode<HintItem> FindHintItemByHint(IHint hint, LinkedList<HintItem> list)
        {
            for (var item = list.First; item != null; item = item.Next)
            {
                if (item.Value.Hint == hint)
                {
                    return item;
                }
            }
            return null;
        }

        protected virtual string GetColumnHintName(IHint hint)
        {
            var columnHint = hint as ColumnHint;
            if (columnHint != null)
            {
                return GetQuoteColumnName(columnHint);
            }
            var wildcardHint = hint as ColumnWildcardHint;
            if (wildcardHint != null)
            {
                return wildcardHint.DisplayName;
            }
            // A hint that is neither a column nor a wildcard is bracketed when the option is on,
            // when its name needs quoting, or when it is a keyword.
            if (InsertSquareBracketsForIdentifiers || hint.DisplayName.NeedQuoteSqlName() || RefactorHelper.IsKeyword(hint.DisplayName))
            {
                return hint.DisplayName.QuoteString(StringHelper.QuoteType.SquareBracket);
            }
            return hint.DisplayName;
        }

        /// <summary>
        /// A hint with a parent uses the generated parent name. An alias hint without one uses its
        /// ParentName, or an empty string, which means no prefix. Any other hint gives null, which
        /// makes CheckHint fail.
        /// </summary>
        protected virtual string GetColumnParentName(IHint hint)
        {
            if (hint.Parent != null)
            {
                return GenerateObjectName(hint.Parent as BaseHint);
            }
            var aliasHint = hint as IColumnAliasHint;
            if (aliasHint == null)
            {
                return null;
            }
            if (aliasHint.ParentName != null)
            {
                return aliasHint.ParentName.GetText();
            }
            return string.Empty;
        }

        protected virtual string GetColumnPrefix(string parentName)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}.", parentName);
        }

        /// <summary>
        /// Only Column hints pass here; checkHint tells a check from an uncheck and is not used by
        /// this implementation.
        /// </summary>
        protected virtual bool HintCheckingIsAllowed(IHint hint, bool checkHint)
        {
            if (hint == null || hint.HintType != HintType.Column)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The update begin insertion location.
        /// </summary>
        /// <returns>
        /// The <see cref="Location"/>.
        /// </returns>
        internal Location UpdateBeginInsertionLocation()
        {
            // When an object name was typed before the hint location, that text is deleted and the
            // hint location moves back to its start, so insertion begins there.
            if (CurrentObjectNameBeginLocation != null)
            {
                HintCollection.DeleteTextRange(CurrentObjectNameBeginLocation, HintCollection.HintLocation);
                HintCollection.HintLocation.Initialize(CurrentObjectNameBeginLocation);
                return new Location(CurrentObjectNameBeginLocation);
            }
            return new Location(HintCollection.HintLocation);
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
        /// Chooses the span of items to delete. For [P0, C0, Comma, P1, C1], deleting C1 removes
        /// Comma through C1 (", o.Name"), and deleting C0 removes P0 through Comma ("o.Id, "). The
        /// only column removes its prefix and itself.
        /// </summary>
        private Location DeleteColumn(LinkedListNode<HintItem> item)
        {
            LinkedListNode<HintItem> beginDelItem = item;
            LinkedListNode<HintItem> endDelItem = item;

            LinkedListNode<HintItem> prevItem = item.Previous;
            LinkedListNode<HintItem> prevPrevItem = (prevItem != null) ? prevItem.Previous : null;
            LinkedListNode<HintItem> nextItem = item.Next;
            LinkedListNode<HintItem> nextNextItem = (nextItem != null) ? nextItem.Next : null;

            // first column in enumeration
            if (prevItem == null || prevPrevItem == null)
            {
                // only column in enumeration or prev item is prefix
                if (prevItem == null || string.IsNullOrEmpty(prevItem.Value.Text))
                {
                    // With an empty prefix the comma is still taken when more items follow, so a
                    // later column does not begin with ", ".
                    if (nextNextItem != null)
                    {
                        endDelItem = nextItem;
                    }
                    if (prevItem != null)
                    {
                        // has prev item - prefix
                        beginDelItem = prevItem;
                    }
                }
                else
                {
                    // has prev item - prefix
                    beginDelItem = prevItem;
                    if (nextItem != null)
                    {
                        // has next item - comma
                        endDelItem = nextItem;
                    }
                }
            }
            else
            {
                beginDelItem = prevPrevItem;
            }

            // deleting prior to column
            char parseChar = '\0';
            LinkedListNode<HintItem> hintItem;

            var start = new Location(HintCollection.HintLocation);

            // The start is found by replaying all items before the span. parseChar then carries on
            // into the span, so both locations share one scan.
            for (hintItem = CheckedHints.First; hintItem != null && hintItem != beginDelItem; hintItem = hintItem.Next)
            {
                start.ProcessText(hintItem.Value.Text, ref parseChar);
            }

            var end = new Location(start);
            // deleting column
            hintItem = beginDelItem;
            // Items from the begin item through the end item are removed while the end location is
            // advanced over their text.
            while (hintItem != null)
            {
                end.ProcessText(hintItem.Value.Text, ref parseChar);
                if (hintItem == endDelItem)
                {
                    CheckedHints.Remove(hintItem);
                    break;
                }

                LinkedListNode<HintItem> tmpItem = hintItem;
                hintItem = hintItem.Next;
                CheckedHints.Remove(tmpItem);
            }

            HintCollection.DeleteTextRange(start, end);

            // Returns the end of the remaining items, which UnCheckHint uses as the cursor target.
            return GetEndLocationOfHintItems(HintCollection.HintLocation, CheckedHints);
        }

        private string GetTextForRestoring()
        {
            // The restored text is the typed object name followed by the partial text; a null part
            // adds nothing.
            return string.Format(CultureInfo.InvariantCulture, "{0}{1}", CurrentObjectNameText, HintCollection.PartialText);
        }

        /// <summary>
        /// The column list hint item type.
        /// </summary>
        private enum ColumnListHintItemType
        {
            #region Enums

            /// <summary>
            /// The comma.
            /// </summary>
            Comma,

            /// <summary>
            /// The column.
            /// </summary>
            Column,

            /// <summary>
            /// The prefix.
            /// </summary>
            Prefix

            #endregion
        }

        #endregion
    }
}
