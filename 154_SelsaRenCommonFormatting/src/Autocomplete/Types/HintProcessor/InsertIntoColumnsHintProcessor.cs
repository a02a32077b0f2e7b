using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Properties;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.HintProcessor
{
    /// <summary>
    /// Implements hint processing for INSERT INTO statement columns list
    /// </summary>
    internal class InsertIntoColumnsHintProcessor : ColumnCheckingHintProcessor
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="InsertIntoColumnsHintProcessor" /> class
        /// </summary>
        /// <param name="hintCollection">Hint collection object</param>
        public InsertIntoColumnsHintProcessor(HintCollection hintCollection)
            : base(hintCollection)
        {
        }
        #endregion
        #region Methods

        /// <summary>
        /// Processes hint
        /// </summary>
        /// <param name="hint">Autocomplete hint</param>
        /// <returns>Processing result. true - hint processed, false - hint is new and colors must be repectively to found object</returns>
        public override bool ProcessHint(IHint hint)
        {
            // A wildcard inserts all its column names at once, but only when the checking rules
            // allow it, so it never mixes with columns checked one by one.
            if (hint is ColumnWildcardHint && HintCheckingIsAllowed(hint, true))
            {
                string columnName = GetColumnHintName(hint);

                HintCollection.InsertTextRange(HintCollection.HintLocation, columnName);
                
                return true;
            }

            return base.ProcessHint(hint);
        }

        #endregion

        protected override string GetColumnHintName(IHint hint)
        {
            ColumnWildcardHint columnHint = hint as ColumnWildcardHint;

            if(columnHint != null)
            {
                // The names come from the wildcard, quoted in square brackets when that option is
                // set, and are joined as "a, b, c".
                List<string> columnNames = new List<string>(columnHint.GetColumnNames(InsertSquareBracketsForIdentifiers));

                return string.Join(", ", columnNames.ToArray());   
            }

            return base.GetColumnHintName(hint);
        }

        /// <summary>
        /// Returns full name of Column.Parent
        /// </summary>
        /// <param name="hint">column hint</param>
        /// <returns>full name of Column.Parent</returns>
        protected override string GetColumnParentName(IHint hint)
        {
            BaseHint tableHint = hint.Parent as BaseHint;
                      
            // The name is unquoted first and quoted again by the editor's rules, so the quoting is
            // the same whatever quoting the source name used.
            ObjectName objName = tableHint.GetFullName(null, CommonHelper.IsCaseInsensitiveDb(HintCollection.CurrentDbDescription));
 
            objName.Unqoute();

            QuoteObjectName(objName, tableHint.IsAllowedQuoteName);

            // Default parts such as the current database or owner are dropped to keep the inserted
            // prefix short.
            ObjectNameHelper.RemoveDefaultParts(objName, HintCollection, true);

            return objName.GetText();
        }       

        /// <summary>
        /// Returns prefix name for hint.
        /// </summary>
        /// <param name="parentName">Name of owner</param>
        /// <returns>Column name prefix</returns>
        protected override string GetColumnPrefix(string parentName)
        {
            // For example, parent "dbo.Orders" gives the prefix "dbo.Orders.".
            return string.Format(CultureInfo.InvariantCulture, "{0}.", parentName);
        }

        /// <summary>
        /// Checks the hint checking is allowed.
        /// </summary>
        /// <param name="hint">Autocomplete hint</param>
        /// <param name="checkHint">if set to <c>true</c> [check hint].</param>
        /// <returns>Hint checking result</returns>
        protected override bool HintCheckingIsAllowed(IHint hint, bool checkHint)
        {
            if (base.HintCheckingIsAllowed(hint, checkHint))
            {

                // Unchecking is always allowed once the base rules pass.
                if (!checkHint)
                    return true;


                if (hint is ColumnWildcardHint)
                {

                    // A wildcard may be checked only while no other column is checked.
                    return CheckedHints.Count == 0;

                }


                // A single column may be checked only while no wildcard is checked; wildcard and
                // single columns exclude each other.
                bool wildcardExists = false;

                foreach (BaseHintProcessor.HintItem itemHint in CheckedHints)
                {

                    if (itemHint.Hint is ColumnWildcardHint)
                    {

                        wildcardExists = true;

                        break;

                    }

                }

                return !wildcardExists;
          
            }



            return false;

        }

    }
}
