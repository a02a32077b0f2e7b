/*
 * Inserts a column hint at the hint location as a column reference that may carry a qualifier. The
 * qualifier is chosen in two stages. A hint with a parent gets a generated full column name when
 * the single-table alias option is set or more than one column data source exists. Otherwise the
 * parent's generated name is prefixed only when InsertColumnOwnerName is set. Non-column hints
 * return NotProcessed.
 */
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.WhiteSpaces;
using SelsaRen.Common.Shared.Enums;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using System.Globalization;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.HintProcessor
{
    class WhereColumnHintProcessor : BaseHintProcessor
    {
        #region Constructors

        public WhereColumnHintProcessor (HintCollection hintCollection) : base(hintCollection) { }

        #endregion

        #region Implements of BaseHintProcessor class
        
        public override ProcessHintResult ProcessHint(IHint hint, char typedCharacter)
        {
            if (hint.HintType == HintType.Column)
            {
                string tableName = null;
                if (hint.Parent != null)
                {
                    // Example: with two data sources for columns, an IColumnHint becomes the
                    // generated name built from GetFullColumnName. With one source this branch
                    // runs only when UseAliasTableInWhereClauseForSingleTable is set.
                    if(this.HintCollection.Autocomplete.Options.UseAliasTableInWhereClauseForSingleTable 
                        ||  this.HintCollection.AliasHints.DataSourcesForColumns.Count > 1)
                    {
                        BaseHint parentHint = hint.Parent as BaseHint;
                        IColumnHint columnHint = hint as IColumnHint;
                        if(columnHint != null)
                        {
                            tableName = GenerateObjectName(columnHint.GetFullColumnName(HintCollection.CurrentObjectName, CommonHelper.IsCaseInsensitiveDb(HintCollection.CurrentDbDescription)), ((BaseHint)columnHint).IsAllowedQuoteName, false);
                        }
                        else
                        {
                            // Reached for a hint that is not an IColumnHint: the parent's
                            // generated name and the quoted hint name are joined with a dot, e.g.
                            // Orders.OrderId.
                            tableName = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", GenerateObjectName(parentHint), GetQuoteHintName(hint));
                        }
                    }
                }

                // Fallback when no qualifier was chosen above, including hints without a parent.
                // When the parent is not a BaseHint, the as cast gives null, so only the quoted
                // column name is inserted.
                if(tableName == null)
                {
                    BaseHint parentHint = hint.Parent as BaseHint;
                    if (parentHint != null && HintCollection.Autocomplete.Options.InsertColumnOwnerName)
                    {
                        tableName = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", GenerateObjectName(parentHint), GetQuoteHintName(hint)); 
                    }
                    else
                    {
                        tableName = GetQuoteHintName(hint);
                    }
                }

                // The partial name is deleted before the reference is inserted at HintLocation;
                // the cursor is not moved here.
                DeletePartialName();
                HintCollection.InsertTextRange(HintCollection.HintLocation, tableName);

                return ProcessHintResult.Processed;
            }

            return ProcessHintResult.NotProcessed;
        }
        
        public override bool CheckHint(IHint hint)
        {
            return false;
        }

        public override bool UnCheckHint(IHint hint)
        {
            return false;
        }

        #endregion
    }
}
