/*
 * Inserts a chosen column into a WHERE clause, replacing the typed partial name. The column is
 * qualified when the options ask for aliases even with a single table, or when more than one data
 * source provides columns. Otherwise it is qualified by its parent only when owner names are to be
 * inserted. Multi-selection is not supported.
 */
using System.Globalization;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.Refactoring.Helpers;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.HintProcessor
{
    internal class WhereColumnHintProcessor : BaseHintProcessor
    {
        #region Constructors

        public WhereColumnHintProcessor(HintCollection hintCollection)
            : base(hintCollection)
        {
        }

        #endregion

        #region Implementations of IHintProcessor

        public override bool CheckHint(IHint hint)
        {
            return false;
        }

        public override ProcessHintResult ProcessHint(IHint hint, char typedCharacter)
        {
            // Only column hints are handled; all others return NotProcessed.
            if (hint.HintType == HintType.Column)
            {
                string tableName = null;
                // A column without a parent is never qualified here and falls through to the plain
                // quoted name.
                if (hint.Parent != null)
                {
                    if (HintCollection.Autocomplete.Options.UseAliasTableInWhereClauseForSingleTable ||
                       HintCollection.AliasHints.DataSourcesForColumns.Count > 1)
                    {
                        var parentTable = hint.Parent as BaseHint;
                        var columnHint = hint as IColumnHint;
                        if (columnHint != null)
                        {
                            // A column implementing IColumnHint builds its full name relative to
                            // the object name being typed. Other columns are written as the
                            // parent's generated name, a dot, and the quoted column name.
                            tableName = GenerateObjectName(columnHint.GetFullColumnName(HintCollection.CurrentObjectName,
                                 CommonHelper.IsCaseInsensitiveDb(HintCollection.CurrentDbDescription)), ((BaseHint)columnHint).IsAllowedQuoteName, false);
                        }
                        else
                            tableName = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", GenerateObjectName(parentTable), GetQuoteHintName(hint));
                    }
                }
                // Fallback when no qualification was chosen, for example a single data source with
                // the alias option off. If InsertColumnOwnerName is set and the parent's generated
                // name is o, column Id becomes o.Id; otherwise it stays Id.
                if (tableName == null)
                {
                    BaseHint parentTable = hint.Parent as BaseHint;
                    if (parentTable != null && HintCollection.Autocomplete.Options.InsertColumnOwnerName)
                        tableName = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", GenerateObjectName(parentTable), GetQuoteHintName(hint));
                    else
                        tableName = GetQuoteHintName(hint);
                }
                DeletePartialName();
                HintCollection.InsertTextRange(HintCollection.HintLocation, tableName);
                return ProcessHintResult.Processed;
            }
            return ProcessHintResult.NotProcessed;
        }

        public override bool UnCheckHint(IHint hint)
        {
            return false;
        }

        #endregion
    }
}
