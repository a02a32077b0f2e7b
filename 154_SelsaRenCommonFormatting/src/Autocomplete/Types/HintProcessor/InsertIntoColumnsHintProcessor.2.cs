/*
 * Specializes ColumnCheckingHintProcessor for a column list. ProcessHint inserts a wildcard hint's
 * expanded column names directly at the hint location when checking is allowed, and every other
 * hint goes to the base column-checking path. HintCheckingIsAllowed keeps the list consistent: a
 * wildcard may be checked only into an empty list, and no column may be checked after a wildcard.
 * Column prefixes come from the parent hint's full name with default parts removed.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using System.Globalization;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Shared.Enums;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.HintProcessor
{
    class InsertIntoColumnsHintProcessor : ColumnCheckingHintProcessor
    {
        #region Constructors

        public InsertIntoColumnsHintProcessor (HintCollection hintCollection) : base(hintCollection) { }

        #endregion

        #region Implements of BaseHintProcessor class

        public override bool ProcessHint(IHint hint)
        {
            // The wildcard text is inserted without a DeletePartialName call and without a
            // CheckedHints entry, unlike a column checked through the base path.
            if (hint is ColumnWildcardHint && HintCheckingIsAllowed(hint, true))
            {
                string columnName = GetColumnHintName(hint);
                HintCollection.InsertTextRange(HintCollection.HintLocation, columnName);
                return true;
            }
            return base.ProcessHint(hint);
        }

        #endregion
        #region Overrided members of ColumnCheckingHintProcessor class

        /// <summary>
        /// A ColumnWildCard can be checked only into an empty list, and no column can be checked after a ColumnWildCard.
        /// </summary>
        /// <param name="hint"></param>
        /// <param name="checkHint"></param>
        /// <returns></returns>
        protected override bool HintCheckingIsAllowed(IHint hint, bool checkHint)
        {
            // Unchecking needs only the base test. For checking, a wildcard needs an empty list,
            // and a plain column needs no wildcard already present in CheckedHints, found by a
            // linear scan; e.g. with a wildcard checked, checking Col1 is refused.
            if (base.HintCheckingIsAllowed(hint, checkHint))
            {
                if (!checkHint)
                    return true;

                if (hint is ColumnWildcardHint)
                {
                    return (CheckedHints.Count == 0);
                }
                else
                {
                    bool isFindWildCard = false;
                    foreach (HintItem item in CheckedHints)
                    {
                        if (item.Hint is ColumnWildcardHint)
                        {
                            isFindWildCard = true;
                            break;
                        }
                    }

                    return (!isFindWildCard);
                }
            }
            else
            {
                return false;
            }
        }

        protected override string GetColumnParentName(IHint hint)
        {
            // The parent's full name is unquoted, requoted according to IsAllowedQuoteName and
            // stripped of default parts by RemoveDefaultParts. GetFullName receives the current
            // database's case-insensitivity flag.
            BaseHint parentHint = hint.Parent as BaseHint;
            ObjectName objectName = parentHint.GetFullName(null, CommonHelper.IsCaseInsensitiveDb(HintCollection.CurrentDbDescription));
            objectName.Unqoute();
            QuoteObjectName(objectName, parentHint.IsAllowedQuoteName);
            ObjectNameHelper.RemoveDefaultParts(objectName, HintCollection, true);
            return objectName.GetText();
        }

        protected override string GetColumnPrefix(string parentName)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}.", parentName);
        }

        protected override string GetColumnHintName(IHint hint)
        {
            ColumnWildcardHint columnWildcardHint = hint as ColumnWildcardHint;
            if (columnWildcardHint != null)
            {
                // InsertSquareBracketsForIdentifiers is passed through to GetColumnNames, and the
                // names are joined with a comma and space, as in Col1, Col2, Col3.
                List<string> columnLitst = new List<string>(columnWildcardHint.GetColumnNames(InsertSquareBracketsForIdentifiers));
                return string.Join(", ", columnLitst.ToArray());
            }
                
            return base.GetColumnHintName(hint);
        }

        #endregion
    }
}
