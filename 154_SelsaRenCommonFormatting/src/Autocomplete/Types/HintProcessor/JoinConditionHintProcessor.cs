using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using System.Text;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.MsSQL;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.HintProcessor
{
    /// <summary>
    /// Implements hint processing for Join conditions
    /// </summary>
    internal class JoinConditionHintProcessor : BaseHintProcessor
    {
        private readonly bool m_isFunctionCall;
        private readonly bool m_withJoinedTable;

        /// <summary>
        /// Initializes a new instance of the <see cref="JoinConditionHintProcessor" /> class
        /// </summary>
        /// <param name="hintCollection">Hint collection object</param>
        /// <param name="withJoinedTable">Whether the joined table name is inserted before the condition</param>
        /// <param name="IsFunctionCall">Whether the hint is used in a function call</param>
        public JoinConditionHintProcessor(HintCollection hintCollection, bool withJoinedTable, bool IsFunctionCall = false)
            : base(hintCollection)
        {
            m_withJoinedTable = withJoinedTable;
            m_isFunctionCall = IsFunctionCall;
        }

        #region Methods

        /// <summary>
        /// Checks if processor can process hint
        /// </summary>
        /// <param name="hint">Autocomplete hint</param>
        /// <returns>Checking result</returns>
        public override bool CheckHint(IHint hint)
        {
            return false;
        }

        /// <summary>
        /// Processes hint
        /// </summary>
        /// <param name="hint">Autocomplete hint</param>
        /// <param name="typedCharacter">The first printable key entered by the user after a selection has been made</param>
        /// <returns>Processing result</returns>
        public override ProcessHintResult ProcessHint(IHint hint, char typedCharacter)
        {
            JoinConditionHint joinConditionHint = hint as JoinConditionHint;

            if (joinConditionHint != null && joinConditionHint.HintType == HintType.JoinCondition)
            {
                string parentName = null;

                StringBuilder builder = new StringBuilder();

                // When set, the joined table, with an optional alias, and the ON keyword are
                // written before the condition itself.
                if (m_withJoinedTable)
                {
                    ObjectNamePart[] newNameParts;

                    ObjectName tableName = SqlObjectHelper.GetFullObjectName(joinConditionHint.Table2, joinConditionHint.DbDescription, out newNameParts, InsertSquareBracketsForIdentifiers);

                    // Name parts the user has already typed are removed so they are not inserted
                    // twice.
                    ObjectNameHelper.RemoveEnteredParts(tableName, newNameParts, HintCollection.CurrentObjectName, CommonHelper.IsCaseInsensitiveDb(HintCollection.CurrentDbDescription));

                    // remove default parts for owner and database
                    ObjectNameHelper.RemoveDefaultParts(tableName, HintCollection);

                    if (HintCollection.Autocomplete.Options.UseAutomaticAliasing)
                    {
                        // The alias is made unique against global aliases and those already in the
                        // statement, and is also passed to the condition script so it refers to
                        // the table by that alias.
                        parentName = AliasesHelper.GetUniqueAlias(joinConditionHint, HintCollection.Autocomplete.GlobalAliases, 
                            HintCollection.AliasHints == null ? null : HintCollection.AliasHints.Aliases, HintCollection.Autocomplete.Options.UseAutomaticAliasing && HintCollection.Autocomplete.Options.UseFirstLettersAlias, HintCollection.Autocomplete.Options.UseAutomaticAliasing && HintCollection.Autocomplete.Options.UseUpperCaseAlias);

                    }

                    builder.Append(tableName.GetText());
                    if (!string.IsNullOrEmpty(parentName))
                    {
                        builder.Append(' ');

                        if (HintCollection.Autocomplete.Options.UseAutomaticAliasing && HintCollection.Autocomplete.Options.UseASkeywordForAlias)
                        {
                            builder.Append("AS ");
                        }

                        // The alias is quoted only after the AS decision, and the quoted form is
                        // what goes to the condition script.
                        parentName = GetQuoteIdentifierName(parentName);
                        builder.Append(parentName);
                    }

                    builder.Append(ConvertStringToKeywordCase(" ON "));
                }

                builder.Append(joinConditionHint.GetSqlScript(parentName
                                                              , HintCollection.CurrentObjectName, InsertSquareBracketsForIdentifiers
                                                              , HintCollection.Autocomplete.Options.InsertOwnerObjectName
                                                              , HintCollection.Autocomplete.Options.InsertColumnOwnerName));
                //INVALIDATE PARTIAL NAME LABELS, WITH SELECT COMMAND "<" "label" ">"
                DeletePartialName();

                //INSERT ON CURRSOR OBJECT NAME
                HintCollection.InsertTextRange(HintCollection.HintLocation, builder.ToString());

                return ProcessHintResult.Processed;
            }

            // A plain column hint is inserted as a single column, with its owner prefix when that
            // option is on and a parent name exists.
            if (hint.HintType == HintType.Column)
            {
                string columnHintName = GetColumnHintName(hint);
                string columnParentName = GetColumnParentName(hint);
                string sqlScript;

                if (HintCollection.Autocomplete.Options.InsertColumnOwnerName && !string.IsNullOrEmpty(columnParentName) && hint.Parent != null)
                {
                    sqlScript = string.Format("{0}.{1}", columnParentName, columnHintName);
                }
                else
                {
                    sqlScript = columnHintName;
                }

                //INVALIDATE PARTIAL NAME LABELS, WITH SELECT COMMAND "<" "label" ">"
                DeletePartialName();

                //INSERT ON CURRSOR OBJECT NAME
                HintCollection.InsertTextRange(HintCollection.HintLocation, sqlScript);

                return ProcessHintResult.Processed;
            }

            return ProcessHintResult.NotProcessed;
        }

        /// <summary>
        /// Unchecks hint if it was checked before
        /// </summary>
        /// <param name="hint">Autocomplete hint</param>
        /// <returns>Unchecking result</returns>
        public override bool UnCheckHint(IHint hint)
        {
            return false;
        }

        protected virtual string GetColumnHintName(IHint hint)
        {
            ColumnHint columnHint = hint as ColumnHint;

            if (columnHint != null)
                return GetQuoteColumnName(columnHint);

            ColumnWildcardHint wc = hint as ColumnWildcardHint;

            if (wc != null)
                return wc.DisplayName;

            // A name is put in brackets when bracketing is forced, when it needs quoting, or when
            // it is a keyword.
            if (InsertSquareBracketsForIdentifiers || StringHelper.NeedQuoteSqlName(hint.DisplayName) || RefactorHelper.IsKeyword(hint.DisplayName))
            {
                return StringHelper.QuoteString(hint.DisplayName, StringHelper.QuoteType.SquareBracket);
            }

            return hint.DisplayName;
        }

        /// <summary>
        /// Returns full name of Column.Parent
        /// </summary>
        /// <param name="hint">column hint</param>
        /// <returns>full name of Column.Parent</returns>
        protected virtual string GetColumnParentName(IHint hint)
        {
            if (hint.Parent != null)
                return GenerateObjectName(hint.Parent as BaseHint);

            IColumnAliasHint columnAliasHint = hint as IColumnAliasHint;

            if (columnAliasHint == null)
                return null;

            // An alias column with no parent name gives an empty string, so no owner prefix is
            // written.
            return columnAliasHint.ParentName != null ? columnAliasHint.ParentName.GetText() : string.Empty;
        }

        #endregion
    }
}
