/*
 * Copies the statement-formatting choices on this options tab into a FormattingOptions object,
 * sets the ranges of the tab's numeric spin editors, and releases the tab's components.
 * SaveOptions reads each check box, radio button and spin editor and writes the matching query,
 * alias, INSERT and definition-body settings. LoadMinMaxForNums sets the ranges of the same spin
 * editors whose values SaveOptions later casts to int. Dispose frees the components container
 * before the base class cleanup runs.
 */
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Refactor.Controls.Options;

namespace SelsaRen.Refactor.Controls.Options
{
    /// <summary>
    /// Options form for the statement options.
    /// </summary>
    public partial class StatementsDX : OptionsTab
    {
        /// <summary>
        /// Allows setting option values
        /// </summary>
        /// <param name="fo">An object of <c>FormattingOptions</c> for setting option values</param>
        public void SaveOptions(ref FormattingOptions fo)
        {
            // Parenthesis settings are applied to every parenthesis kind at once, using the
            // options held by the parenthesis control.
            fo.ParenthesisOptions.UpdateOptions(ParenthesisTypes.All, parenthesisContol.Options);

            fo.QueriesFormatDataStatements = chkDataFormatDataStatements.Checked;

            fo.QueriesFormatDataStatementsExceptWithLength = chkDataFormatDataStatementsOnlyLongerThan.Checked;
            // The minimum length is written even when the "only longer than" box is unchecked, so
            // the number is kept for when the box is turned back on; the spin value is cast from
            // its numeric type to int.
            fo.QueriesFormatDataStatementsMinLength = (int)seDataFormatDataStatementsOnlyLongerThan.Value;
            
            fo.QueriesPlaceFromOnNewLine = chkDataFormatDataStatementsMoveFromToNewLine.Checked;

            // These are separate if statements rather than an if/else chain; if neither radio
            // button is checked, QueriesPlaceFromIndentType keeps whatever value fo already had.
            if (rbtDataFormatDataStatementsMoveFromToNewLineAlignWitKeyword.Checked)
                fo.QueriesPlaceFromIndentType = FromIndentType.AlignWithKeyword;
            if (rbtDataFormatDataStatementsMoveFromToNewLineIndent.Checked)
                fo.QueriesPlaceFromIndentType = FromIndentType.Indent;
            
            // The fixed indent size is saved regardless of the chosen indent type or whether FROM
            // moves to a new line at all.
            fo.QueriesPlaceFromFixedIndentSize = (int)seDataFormatDataStatementsMoveFromToNewLineIndent.Value;
            fo.QueriesPlaceWhereOnNewLine = chkDataFormatDataStatementsMoveWhereToNewLine.Checked;

            // WHERE offers three indent choices, one more than FROM, because it can also align
            // with the FROM clause; as above, no checked button leaves the previous value in
            // place.
            if (rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithFrom.Checked)
                fo.QueriesPlaceWhereIndentType = WhereIndentType.AlignWithFrom;
            if (rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithKeyword.Checked)
                fo.QueriesPlaceWhereIndentType = WhereIndentType.AlignWithKeyword;
            if (rbtDataFormatDataStatementsMoveWhereToNewLineIndent.Checked)
                fo.QueriesPlaceWhereIndentType = WhereIndentType.Indent;

            fo.QueriesPlaceWhereFixedIndentSize = (int)seDataFormatDataStatementsMoveWhereToNewLineIndent.Value;
            fo.QueriesPlaceOrderByOnNewLine = chkDataFormatDataStatementsMoveOrderByToNewLine.Checked;

            // ORDER BY can align with the keyword, with WHERE, or use a fixed indent.
            if (rbtDataFormatDataStatementsMoveOrderByToNewLineAlignWithKeyword.Checked)
                fo.QueriesPlaceOrderByIndentType = OrderByIndentType.AlignWithKeyword;
            if (rbtDataFormatDataStatementsMoveOrderByToNewLineAlignWithWhere.Checked)
                fo.QueriesPlaceOrderByIndentType = OrderByIndentType.AlignWithWhere;
            if (rbtDataFormatDataStatementsMoveOrderByToNewLineIndent.Checked)
                fo.QueriesPlaceOrderByIndentType = OrderByIndentType.Indent;

            fo.QueriesPlaceOrderByFixedIndentSize = (int)seDataFormatDataStatementsMoveOrderByToNewLineIndent.Value;
            fo.QueriesPlaceSetOnNewLine = chkDataFormatDataStatementsMoveSetToNewLine.Checked;

            // SET follows the same two-choice pattern as FROM, and its indent size below is stored
            // unconditionally.
            if (rbtDataFormatDataStatementsMoveSetToNewLineAlignWithKeyword.Checked)
                fo.QueriesPlaceSetIndentType = SetIndentType.AlignWithKeyword;
            if (rbtDataFormatDataStatementsMoveSetToNewLineIndent.Checked)
                fo.QueriesPlaceSetIndentType = SetIndentType.Indent;

            fo.QueriesPlaceSetFixedIndentSize = (int)seDataFormatDataStatementsMoveSetToNewLineIndent.Value;

            fo.QueriesAliasesAlignAllAliasNames = chkDataAliasesAlignallAliasesNames.Checked;
            fo.QueriesAliasesAlwaysUseAsForAliases = chkDataAliasesAlwaysUseAsForAliasesInSelectStatemtnts.Checked;

            fo.QueriesAliasesPlaceAsOnNewLine = chkDataAliasesPlaceAsOnNewLine.Checked;

            // The AS indent type is only written when one of its radio buttons is checked,
            // independent of whether AS is placed on a new line.
            if (rbtDataAliasesPlaceAsOnNewLineAlignwithKeyword.Checked)
                fo.QueriesAliasesPlaceAsIndentType = AsIndentType.AlignWithKeyword;
            if (rbtDataAliasesPlaceAsOnNewLineIndent.Checked)
                fo.QueriesAliasesPlaceAsIndentType = AsIndentType.Indent;
                
            fo.QueriesAliasesPlaceAsFixedIndentSize = (int)seDataAliasesPlaceAsOnNewLineIndent.Value;
            fo.QueriesOtherAlwaysUseIntoInInsertStatements = axChkDataOtherAlyawsUseINTOInINSERT.Checked;
            fo.AlignSelectWithInsert = axChkAlignSelectWithInsert.Checked;

            // Body placement, body indent and indent size are three independent settings, so the
            // size is saved even when indenting is off.
            fo.DefinitionsPlaceBodyOnNewLine = chkSchemaPlaceBodyOnNewLine.Checked;
            fo.DefinitionsPlaceBodyOnNewLineIndent = chkSchemaIndentBody.Checked;
            fo.DefinitionsPlaceBodyOnNewLineIndentSize = (int)seSchemaIndentBody.Value;
        }

        /// <summary>
        /// Sets minimal and maximal value for spin edits
        /// </summary>
        protected void LoadMinMaxForNums()
        {
            // Minimum statement length is bounded to 15 through 160, while every indent-size
            // editor below is bounded to 0 through 20.
            seDataFormatDataStatementsOnlyLongerThan.Properties.MinValue = 15;
            seDataFormatDataStatementsOnlyLongerThan.Properties.MaxValue = 160;
            // A minimum of 0 allows an indent size of zero.
            seDataFormatDataStatementsMoveFromToNewLineIndent.Properties.MinValue = 0;
            seDataFormatDataStatementsMoveFromToNewLineIndent.Properties.MaxValue = 20;
            seDataFormatDataStatementsMoveWhereToNewLineIndent.Properties.MinValue = 0;
            seDataFormatDataStatementsMoveWhereToNewLineIndent.Properties.MaxValue = 20;
            seDataFormatDataStatementsMoveOrderByToNewLineIndent.Properties.MinValue = 0;
            seDataFormatDataStatementsMoveOrderByToNewLineIndent.Properties.MaxValue = 20;
            seDataFormatDataStatementsMoveSetToNewLineIndent.Properties.MinValue = 0;
            seDataFormatDataStatementsMoveSetToNewLineIndent.Properties.MaxValue = 20;

            seDataAliasesPlaceAsOnNewLineIndent.Properties.MinValue = 0;
            seDataAliasesPlaceAsOnNewLineIndent.Properties.MaxValue = 20;

            seSchemaIndentBody.Properties.MinValue = 0;
            seSchemaIndentBody.Properties.MaxValue = 20;
            
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"><see langword="true"/> if managed resources should be disposed; otherwise, <see langword="false"/></param>
        protected override void Dispose(bool disposing)
        {
            // components is null when the tab created no container; when disposing is false,
            // managed objects are not touched.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base cleanup runs in both cases, whether disposing is true or false.
            base.Dispose(disposing);
        }
    }
}
