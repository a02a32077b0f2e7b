/*
 * Binds the joins section of a formatting profile to the option controls that the designer part of
 * this class lays out. FetchProfile copies profile fields into checkboxes, radio buttons and their
 * number boxes. StoreProfile writes the control state back, using the same profile field for each
 * option, so a profile survives a load and save unchanged. SetupHierarchy records which options
 * sit under which parent checkbox. SetupSiblings groups the radio buttons that each pick one value
 * of a single enum. LoadMinMaxForNums sets the ranges of the number boxes, and SetToolTipsText
 * attaches resource text to each option control.
 */
namespace SelsaRen.Refactor.Controls.Options
{
    using SelsaRen.Common.Formatting.Formatting;
    using SelsaRen.Common.Formatting.Formatting.Enums;
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Inherits RefactorSettingsPanel, main joins panel
    /// </summary>
    public partial class Joins : RefactorSettingsPanel
    {
        /// <summary>
        /// ctor for Joins user control
        /// </summary>
        public Joins()
        {
            // InitializeComponent must run first because it creates every control field that the
            // overrides below dereference; until it has run those fields are null.
            InitializeComponent();

            SetupTab();
        }

        /// <summary>
        /// Sets appropriate parents for child controls
        /// </summary>
        protected override void SetupHierarchy()
        {
            // The tree built here has chkJoinsFormatJoins as its root over six option checkboxes.
            // The first-table checkbox owns the align/indent radio pair, and the JOIN keyword
            // checkbox owns its two align radios and its indent box. The joined-object checkbox
            // owns its indent box, and the ON and nested-join checkboxes each own three radios and
            // an indent box. The length threshold checkbox has no children.
            this.chkJoinsMoveJoinToNewLine.AddChildren(new System.Collections.Generic.List<Common.Formatting.UI.Controls.AxControl>()
            { this.rbtJoinsPlaceJoinAlign,this.rbtJoinsPlaceJoinIndent });

            this.chkJoinsPlaceJoinedObjOnNewLine.AddChild(this.chkJoinsPlaceJoinedObjOnNewLineIndent);

            this.chkJoinsPlaceJoinKeywordOnNewLine.AddChildren(new System.Collections.Generic.List<Common.Formatting.UI.Controls.AxControl>()
            { this.rbtJoinsAlignJoinKeywordWithFromKeyword, this.rbtJoinsAlignJoinKeywordWithTable,this.chkJoinsPlaceJoinKeywordOnNewLineIndent});

            this.chkJoinsPlaceOnOnNewLine.AddChildren(new System.Collections.Generic.List<Common.Formatting.UI.Controls.AxControl>()
            { this.rbtJoinsPlaceOnOnNewLineAlignWithJoin, this.rbtJoinsPlaceOnOnNewLineAlignWithFirstTable, this.rbtJoinsAlignOnKeywordWithFromKeyword, this.chkJoinsPlaceOnOnNewLineIndent});

            this.chkJoinsPlaceNestedJoinOperationsOnSeparateLines.AddChildren(new System.Collections.Generic.List<Common.Formatting.UI.Controls.AxControl>()
            { this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithJoin, this.chkJoinsPlaceNestedJoinOperationsOnSeparateLinesIndent,this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithFirstTable,this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithPreviousKeyword});

            // The root is linked last, after each of its six children has received its own
            // children above.
            this.chkJoinsFormatJoins.AddChildren(new System.Collections.Generic.List<Common.Formatting.UI.Controls.AxControl>()
            { this.chkJoinsOnlyFormatLongerThan,this.chkJoinsMoveJoinToNewLine, this.chkJoinsPlaceJoinKeywordOnNewLine, this.chkJoinsPlaceJoinedObjOnNewLine, this.chkJoinsPlaceOnOnNewLine, this.chkJoinsPlaceNestedJoinOperationsOnSeparateLines});
        }

        /// <summary>
        /// Connects radio buttons that belong to the same group as siblings
        /// </summary>
        protected override void SetupSiblings()
        {
            //Need to manuall connect radio buttons in the container, so they are properly displayed
            Common.Formatting.UI.Controls.AxControl.ConnectSibilings(new System.Collections.Generic.List<Common.Formatting.UI.Controls.AxControl>()
            { this.rbtJoinsPlaceJoinAlign, this.rbtJoinsPlaceJoinIndent});
            // The JOIN keyword alignment pair; the JOIN keyword indent checkbox is not in this
            // group, so it can be checked together with either alignment.
            Common.Formatting.UI.Controls.AxControl.ConnectSibilings(new System.Collections.Generic.List<Common.Formatting.UI.Controls.AxControl>()
            { this.rbtJoinsAlignJoinKeywordWithFromKeyword, this.rbtJoinsAlignJoinKeywordWithTable});
            // The three ON alignment radios together form one group that maps to the single
            // OnKeywordIndentType field in StoreProfile.
            Common.Formatting.UI.Controls.AxControl.ConnectSibilings(new System.Collections.Generic.List<Common.Formatting.UI.Controls.AxControl>()
            { this.rbtJoinsPlaceOnOnNewLineAlignWithJoin, this.rbtJoinsPlaceOnOnNewLineAlignWithFirstTable, this.rbtJoinsAlignOnKeywordWithFromKeyword});
            // The three nested-join alignment radios; as with ON, the indent checkbox stays
            // outside the group and maps to its own flag.
            Common.Formatting.UI.Controls.AxControl.ConnectSibilings(new System.Collections.Generic.List<Common.Formatting.UI.Controls.AxControl>()
            { this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithJoin, this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithFirstTable, this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithPreviousKeyword});
        }

        /// <summary>
        /// Per formatting options sets appropriate tool tips
        /// </summary>
        protected override void SetToolTipsText()
        {
            // Each option control gets its text from a FormattingTooltips resource property; the
            // heading label gets none.
            this.chkJoinsFormatJoins.ToolTipText = Properties.FormattingTooltips.JOINS_FORMAT_JOINS;
            this.chkJoinsOnlyFormatLongerThan.ToolTipText = Properties.FormattingTooltips.JOINS_ONLY_FORMAT_LONGER;
            this.chkJoinsMoveJoinToNewLine.ToolTipText = Properties.FormattingTooltips.JOINS_MOVE_JOIN_OPERATIONS_TO_NEW_LINE;
            this.rbtJoinsPlaceJoinAlign.ToolTipText = Properties.FormattingTooltips.JOINS_MOVE_JOIN_OPERATIONS_TO_NEW_LINE_ALIGN_WITH_PREVIOUS_KEYWORD;
            this.rbtJoinsPlaceJoinIndent.ToolTipText = Properties.FormattingTooltips.JOINS_PLACE_JOINED_OBJECT_TO_NEW_LINE_INDENT_X_SPACES_TABS;
            this.chkJoinsPlaceJoinKeywordOnNewLine.ToolTipText = Properties.FormattingTooltips.JOINS_JOIN_KEYWORD_PLACE_ON_NEW_LINE;
            this.rbtJoinsAlignJoinKeywordWithFromKeyword.ToolTipText = Properties.FormattingTooltips.JOINS_JOIN_KEYWORD_ALIGN_WITH_PRECEDING_KEYWORD;
            this.rbtJoinsAlignJoinKeywordWithTable.ToolTipText = Properties.FormattingTooltips.JOINS_JOIN_KEYWORD_ALIGN_ALIGN_WITH_FIRST_TABLE;
            this.chkJoinsPlaceJoinKeywordOnNewLineIndent.ToolTipText = Properties.FormattingTooltips.JOINS_JOIN_KEYWORD_INDENT;
            this.chkJoinsPlaceJoinedObjOnNewLine.ToolTipText = Properties.FormattingTooltips.JOINS_JOINED_OBJECT_PLACE_ON_NEW_LINE;
            this.chkJoinsPlaceJoinedObjOnNewLineIndent.ToolTipText = Properties.FormattingTooltips.JOINS_JOINED_OBJECT_INDENT;
            this.chkJoinsPlaceOnOnNewLine.ToolTipText = Properties.FormattingTooltips.JOINS_PLACE_ON_ON_NEW_LINE;
            this.rbtJoinsPlaceOnOnNewLineAlignWithJoin.ToolTipText = Properties.FormattingTooltips.JOINS_PLACE_ON_ON_NEW_LINE_ALIGN_WITH_JOIN_KEYWORD;
            this.chkJoinsPlaceOnOnNewLineIndent.ToolTipText = Properties.FormattingTooltips.JOINS_PLACE_ON_ON_NEW_LINE_INDENT_X_SPACES_TABAS;
            this.rbtJoinsPlaceOnOnNewLineAlignWithFirstTable.ToolTipText = Properties.FormattingTooltips.JOINS_PLACE_ON_ON_NEW_LINE_ALIGN_WITH_FIRST_TABLE;
            // Although its name says FromKeyword, this radio is the ON option that FetchProfile
            // and StoreProfile map to OnKeywordIndentType.AlignWithBeginningOfPreviousKeyword.
            this.rbtJoinsAlignOnKeywordWithFromKeyword.ToolTipText = Properties.FormattingTooltips.JOINS_PLACE_ON_ON_NEW_LINE_ALIGN_WITH_BEGINNING_KEYWORD;
            this.chkJoinsPlaceNestedJoinOperationsOnSeparateLines.ToolTipText = Properties.FormattingTooltips.JOINS_PLACE_NESTED_JOIN_OPERATIONS_ON_SEPARATE_LINES;
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithJoin.ToolTipText = Properties.FormattingTooltips.JOINS_PLACE_NESTED_JOIN_OPERATIONS_ON_SEPARATE_LINES_ALIGN_WITH_PREVIOUS_JOIN_KEYWORD;
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithFirstTable.ToolTipText = Properties.FormattingTooltips.JOINS_PLACE_NESTED_JOIN_OPERATIONS_ON_SEPARATE_LINES_ALIGN_WITH_FIRST_TABLE;
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithPreviousKeyword.ToolTipText = Properties.FormattingTooltips.JOINS_PLACE_NESTED_JOIN_OPERATIONS_ON_SEPARATE_LINES_ALIGN_WITH_PREVIOUS_KEYWORD;
            this.chkJoinsPlaceNestedJoinOperationsOnSeparateLinesIndent.ToolTipText = Properties.FormattingTooltips.JOINS_PLACE_NESTED_JOIN_OPERATIONS_ON_SEPARATE_LINES_INDENT_X_SPACES_TABS;
        }

        /// <summary>
        /// Per formatting options set appropriate checkmarks and values
        /// </summary>
        public override void FetchProfile(SelsaRen.Common.Formatting.Formatting.FormattingOptions fo)
        {
            // All writes to control state sit between DeAssignCommonEvents here and
            // AssignCommonEvents below; the method then raises OnSettingsChanged once itself.
            this.DeAssignCommonEvents();

            // Keeps the passed profile on the panel; the controls below are filled directly from
            // fo.
            this.FormattingOptions = fo;

            // Within each option the number is set before the checked state, and sub-options are
            // set before their parent checkbox, ending with the root chkJoinsFormatJoins.
            this.chkJoinsPlaceNestedJoinOperationsOnSeparateLinesIndent.IntUpDown.Value = fo.JoinsPlaceNestedJoinStatementsFixedIndentSize;
            this.chkJoinsPlaceNestedJoinOperationsOnSeparateLinesIndent.Checked = fo.JoinsPlaceNestedJoinStatementsFixedIndent;
            // Each radio is checked by comparing the enum for equality. Only the matching radio is
            // checked, and a value that matches none leaves the whole group unchecked. Example:
            // NestedJoinStatementsIndentType.AlignWithFirstTable checks only the radio set on the
            // next line.
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithJoin.Checked = fo.JoinsPlaceNestedJoinStatementsIndentType == NestedJoinStatementsIndentType.AlignWithPreviousJoinKeyword;
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithFirstTable.Checked = fo.JoinsPlaceNestedJoinStatementsIndentType == NestedJoinStatementsIndentType.AlignWithFirstTable;
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithPreviousKeyword.Checked = fo.JoinsPlaceNestedJoinStatementsIndentType == NestedJoinStatementsIndentType.AlignWithPreviousKeyword;
            this.chkJoinsPlaceNestedJoinOperationsOnSeparateLines.Checked = fo.JoinsPlaceNestedJoinStatementsOnSeparateLines;
            this.rbtJoinsPlaceOnOnNewLineAlignWithJoin.Checked = fo.JoinsPlaceOnKeywordIndentType == OnKeywordIndentType.AlignWithJoinKeyword;
            this.rbtJoinsPlaceOnOnNewLineAlignWithFirstTable.Checked = fo.JoinsPlaceOnKeywordIndentType == OnKeywordIndentType.AlignWithFirstTable;
            this.rbtJoinsAlignOnKeywordWithFromKeyword.Checked = fo.JoinsPlaceOnKeywordIndentType == OnKeywordIndentType.AlignWithBeginningOfPreviousKeyword;
            this.chkJoinsPlaceOnOnNewLineIndent.IntUpDown.Value = fo.JoinsPlaceOnKeywordFixedIndentSize;
            this.chkJoinsPlaceOnOnNewLineIndent.Checked = fo.JoinsPlaceOnKeywordFixedIndent;
            this.chkJoinsPlaceOnOnNewLine.Checked = fo.JoinsPlaceOnKeywordOnNewLine;
            this.chkJoinsPlaceJoinedObjOnNewLineIndent.Value = fo.JoinsPlaceJoinObjectFixedIndentSize2;
            this.chkJoinsPlaceJoinedObjOnNewLineIndent.Checked = fo.JoinsPlaceJoinObjectIndent2;
            this.chkJoinsPlaceJoinedObjOnNewLine.Checked = fo.JoinsPlaceJoinObjectOnNewLine2;
            // In the JOIN keyword group, AlignWithTable drives the first-table radio and
            // AlignWithKeyword drives the radio named ...FromKeyword.
            this.rbtJoinsAlignJoinKeywordWithTable.Checked = fo.JoinsJoinKeywordAlignment == JoinKeywordAlignment.AlignWithTable;
            this.chkJoinsPlaceJoinKeywordOnNewLineIndent.Value = fo.JoinsPlaceJoinKeywordFixedIndentSize;
            this.chkJoinsPlaceJoinKeywordOnNewLineIndent.Checked = fo.JoinsPlaceJoinKeywordIndent;
            this.rbtJoinsAlignJoinKeywordWithFromKeyword.Checked = fo.JoinsJoinKeywordAlignment == JoinKeywordAlignment.AlignWithKeyword;
            this.chkJoinsPlaceJoinKeywordOnNewLine.Checked = fo.JoinsPlaceJoinKeywordOnNewLine;
            this.rbtJoinsPlaceJoinIndent.Value = fo.JoinsJoinStatementsFixedIndentSize;
            this.rbtJoinsPlaceJoinIndent.Checked = fo.JoinsJoinStatementsIndentType == JoinStatementsIndentType.Fixed;
            this.rbtJoinsPlaceJoinAlign.Checked = fo.JoinsJoinStatementsIndentType == JoinStatementsIndentType.AlignWithPreviousKeyword;
            // The checkbox captioned "Place first table on new line" carries
            // JoinsMoveJoinOperationToNewLine, and its two child radios carry
            // JoinsJoinStatementsIndentType.
            this.chkJoinsMoveJoinToNewLine.Checked = fo.JoinsMoveJoinOperationToNewLine;
            // The threshold number goes to JoinsExceptFormatJoinsStatementMinLength and its
            // checkbox to JoinsExceptFormatJoinsStatementWithLength.
            this.chkJoinsOnlyFormatLongerThan.Value = fo.JoinsExceptFormatJoinsStatementMinLength;
            this.chkJoinsOnlyFormatLongerThan.Checked = fo.JoinsExceptFormatJoinsStatementWithLength;
            this.chkJoinsFormatJoins.Checked = fo.JoinsFormatJoinStatements;

            this.AssignCommonEvents();

            // Raised after every control holds the profile values and the common events are
            // assigned again.
            this.OnSettingsChanged(new EventArgs());
        }

        /// <summary>
        /// Stores the values of the child controls into the formatting options profile
        /// </summary>
        public override void StoreProfile(ref SelsaRen.Common.Formatting.Formatting.FormattingOptions fo)
        {
            // The base runs first, so any field it writes that also appears below ends up with
            // this panel's value.
            base.StoreProfile(ref fo);


            fo.JoinsFormatJoinStatements = this.chkJoinsFormatJoins.Checked;
            fo.JoinsExceptFormatJoinsStatementWithLength = this.chkJoinsOnlyFormatLongerThan.Checked;
            fo.JoinsExceptFormatJoinsStatementMinLength = this.chkJoinsOnlyFormatLongerThan.Value;
            fo.JoinsMoveJoinOperationToNewLine = this.chkJoinsMoveJoinToNewLine.Checked;
            // The two ifs are independent. When neither radio is checked,
            // fo.JoinsJoinStatementsIndentType keeps whatever value it held before this call.
            if (this.rbtJoinsPlaceJoinAlign.Checked)
            {
                fo.JoinsJoinStatementsIndentType = JoinStatementsIndentType.AlignWithPreviousKeyword;
            }
            if (this.rbtJoinsPlaceJoinIndent.Checked)
            {
                fo.JoinsJoinStatementsIndentType = JoinStatementsIndentType.Fixed;
            }
            // The fixed indent size is stored whichever radio is chosen, so a count of 4 is still
            // restored after the user switches to align and back.
            fo.JoinsJoinStatementsFixedIndentSize = this.rbtJoinsPlaceJoinIndent.Value;
            fo.JoinsPlaceJoinObjectOnNewLine2 = this.chkJoinsPlaceJoinedObjOnNewLine.Checked;
            fo.JoinsPlaceJoinObjectIndent2 = this.chkJoinsPlaceJoinedObjOnNewLineIndent.Checked;
            fo.JoinsPlaceJoinObjectFixedIndentSize2 = this.chkJoinsPlaceJoinedObjOnNewLineIndent.Value;
            fo.JoinsPlaceJoinKeywordOnNewLine = this.chkJoinsPlaceJoinKeywordOnNewLine.Checked;
            // Same pattern for JOIN keyword alignment: if neither radio is checked, the previous
            // JoinsJoinKeywordAlignment stays in fo.
            if (this.rbtJoinsAlignJoinKeywordWithFromKeyword.Checked)
            {
                fo.JoinsJoinKeywordAlignment = JoinKeywordAlignment.AlignWithKeyword;
            }
            if (this.rbtJoinsAlignJoinKeywordWithTable.Checked)
            {
                fo.JoinsJoinKeywordAlignment = JoinKeywordAlignment.AlignWithTable;
            }
            fo.JoinsPlaceJoinKeywordIndent = this.chkJoinsPlaceJoinKeywordOnNewLineIndent.Checked;
            fo.JoinsPlaceJoinKeywordFixedIndentSize = this.chkJoinsPlaceJoinKeywordOnNewLineIndent.Value;
            fo.JoinsPlaceOnKeywordOnNewLine = this.chkJoinsPlaceOnOnNewLine.Checked;
            // This else-if chain tests AlignWithJoin, then the beginning of the previous keyword,
            // then the first table; the first checked radio wins, and if none is checked the old
            // value remains. Example: a profile loaded with AlignWithFirstTable checked only the
            // first-table radio, so the first two tests fail and the third writes
            // AlignWithFirstTable back.
            if (this.rbtJoinsPlaceOnOnNewLineAlignWithJoin.Checked)
            {
                fo.JoinsPlaceOnKeywordIndentType = OnKeywordIndentType.AlignWithJoinKeyword;
            }
            else  if (this.rbtJoinsAlignOnKeywordWithFromKeyword.Checked)
            {
                fo.JoinsPlaceOnKeywordIndentType = OnKeywordIndentType.AlignWithBeginningOfPreviousKeyword;
            }
            else if (this.rbtJoinsPlaceOnOnNewLineAlignWithFirstTable.Checked)
            {
                fo.JoinsPlaceOnKeywordIndentType = OnKeywordIndentType.AlignWithFirstTable;
            }
            // As with the JOIN keyword indent, the ON fixed-indent flag and size are stored apart
            // from the alignment choice. The size is read through IntUpDown.Value, the same member
            // FetchProfile writes.
            fo.JoinsPlaceOnKeywordFixedIndent = this.chkJoinsPlaceOnOnNewLineIndent.Checked;
            fo.JoinsPlaceOnKeywordFixedIndentSize = this.chkJoinsPlaceOnOnNewLineIndent.IntUpDown.Value;
            fo.JoinsPlaceNestedJoinStatementsOnSeparateLines = this.chkJoinsPlaceNestedJoinOperationsOnSeparateLines.Checked;
            // The nested-join chain checks the previous JOIN keyword, then the previous keyword,
            // then the first table. The first checked radio in that order wins, and if none is
            // checked the old value is kept.
            if (this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithJoin.Checked)
            {
                fo.JoinsPlaceNestedJoinStatementsIndentType = NestedJoinStatementsIndentType.AlignWithPreviousJoinKeyword;
            }
            else if (this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithPreviousKeyword.Checked)
            {
                fo.JoinsPlaceNestedJoinStatementsIndentType = NestedJoinStatementsIndentType.AlignWithPreviousKeyword;
            }
            else if (this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithFirstTable.Checked)
            {
                fo.JoinsPlaceNestedJoinStatementsIndentType = NestedJoinStatementsIndentType.AlignWithFirstTable;
            }
            fo.JoinsPlaceNestedJoinStatementsFixedIndent = this.chkJoinsPlaceNestedJoinOperationsOnSeparateLinesIndent.Checked;
            fo.JoinsPlaceNestedJoinStatementsFixedIndentSize = this.chkJoinsPlaceNestedJoinOperationsOnSeparateLinesIndent.IntUpDown.Value;
        }

        /// <summary>
        /// Sets min and max values for controls that require that
        /// </summary>
        protected override void LoadMinMaxForNums()
        {
            // The "longer than" threshold is limited to 15–160 characters, and each indent count
            // below is limited to 0–20.
            this.chkJoinsOnlyFormatLongerThan.Minimum = 15;
            this.chkJoinsOnlyFormatLongerThan.Maximum = 160;
            this.rbtJoinsPlaceJoinIndent.Minimum = 0;
            this.rbtJoinsPlaceJoinIndent.Maximum = 20;
            this.chkJoinsPlaceJoinedObjOnNewLineIndent.Minimum = 0;
            this.chkJoinsPlaceJoinedObjOnNewLineIndent.Maximum = 20;
            // The ON and nested-join ranges are set through IntUpDown, the member that
            // FetchProfile and StoreProfile use for those two values.
            this.chkJoinsPlaceOnOnNewLineIndent.IntUpDown.Minimum = 0;
            this.chkJoinsPlaceOnOnNewLineIndent.IntUpDown.Maximum = 20;
            this.chkJoinsPlaceNestedJoinOperationsOnSeparateLinesIndent.IntUpDown.Minimum = 0;
            this.chkJoinsPlaceNestedJoinOperationsOnSeparateLinesIndent.IntUpDown.Maximum = 20;
        }
    }
}
