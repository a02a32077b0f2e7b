/*
 * Mirrors one FormattingOptions object's general settings (indentation, wrapping, spacing, empty
 * lines, data types, brackets and terminators) in a scrolling column of checkboxes, radio buttons
 * and number spinners. FetchProfile loads the option values into the controls and StoreProfile
 * writes the controls back into the options passed by reference. SetupHierarchy links dependent
 * controls under the control they belong to, and SetupSiblings pairs up the alternative radio
 * buttons. The constructor builds the controls first and only then calls SetupTab, and the
 * remaining overrides set tooltip texts and numeric ranges on those same control fields.
 */
namespace SelsaRen.Refactor.Controls.Options
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.ComponentModel;
    using SelsaRen.Common.Formatting.Formatting;
    using AC = SelsaRen.Common.Formatting.UI.Controls;
    using ARP = SelsaRen.Refactor.Properties;
    using ARC = SelsaRen.Refactor.Controls.Options;
    using AFE = SelsaRen.Common.Formatting.Formatting.Enums;
    using ACTR = SelsaRen.Common.Formatting.UI.Controls.ToolTipRect;


    public class General : ARC.RefactorSettingsPanel
    {
        #region Fields (31)

        /// <summary>
        /// Designer container, disposed in Dispose only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private AC.AxCheckBox chkGeneralEncloseColumnsInBrackets;
        private AC.AxCheckBox chkGeneralEncloseIdentifiersInBrackets;
        private AC.AxCheckBox chkGeneralAlwaysUseStatementTerminator;
        private AC.AxCheckBox chkGeneralRemoveBracketsSystemName;
        private AC.AxCheckBox chkGeneralRemoveUnnecessaryBrackets;
        private System.Windows.Forms.Label lblGeneralMiscellaneous;
        private AC.AxLabelIntUpDown axSqlDataTypesIndentUpDown;
        private AC.AxRadioButton axRbSqlDataTypesAlignRight;
        private AC.AxRadioButton axRbSqlDataTypesAlignLeft;
        private AC.AxCheckBox axCbSqlDataTypesOnOff;
        private System.Windows.Forms.Label lblDataTpyes;
        private AC.AxCheckBox chkGeneralKeepEmptyLinesBeforeAfterScript;
        private AC.AxCheckBox chkGeneralInsertEmptyLineBeforeEachStatement;
        private AC.AxRadioButton rbtGeneralChangeSeveralEmptyLinesIntoOne;
        private AC.AxCheckBox chkGeneralKeepEmptyLinesBeforeEachStatement;
        private AC.AxCheckBox chkGeneralKeepEmptyLinesAroundComments;
        private AC.AxRadioButton rbtGeneralRemoveEmptyLines;
        private AC.AxCheckBox chkGeneralManageEmptyLines;
        private System.Windows.Forms.Label lblGeneralEmptyLines;
        private AC.AxCheckBox chkGeneralAddSpacesAfterCommas;
        private AC.AxCheckBox chkGeneralAddSpacesBeforeCommas;
        private AC.AxCheckBox chkGeneralAddSpacesAroundAssignmentOperators;
        private System.Windows.Forms.Label lblGeneralSpacing;
        private AC.AxCheckBoxIntUpDown chkGeneralWrapLinesLongerThan;
        private System.Windows.Forms.Label lblWrapping;
        private AC.AxCheckBox chkSmartIndent;
        private AC.AxLabelIntUpDown lblTabsEqual;
        private AC.AxRadioButton rbtGeneralIndentUsingTabs;
        private AC.AxRadioButton rbtGeneralIndentUsingSpaces;
        private System.Windows.Forms.Label lblGeneralIndention;
        #endregion Fields


        #region Constructors (1)

        public General()
        {
            // Creates every control field before SetupTab runs, so the setup works against
            // controls that already exist.
            InitializeComponent();
            SetupTab();
        }

        #endregion Constructors


        #region Protected methods (7)

        /// <summary>
        /// Registers dependent controls under the option they belong to, such as the tab-width
        /// spinner under the tabs radio button and the data type alignment and indent controls
        /// under the data type checkbox.
        /// </summary>
        protected override void SetupHierarchy()
        {
            rbtGeneralIndentUsingTabs.AddChild(lblTabsEqual);
            chkGeneralManageEmptyLines.AddChildren(new System.Collections.Generic.List<AC.AxControl> { rbtGeneralRemoveEmptyLines, rbtGeneralChangeSeveralEmptyLinesIntoOne });
            axCbSqlDataTypesOnOff.AddChildren(new System.Collections.Generic.List<AC.AxControl> { axRbSqlDataTypesAlignLeft, axRbSqlDataTypesAlignRight, axSqlDataTypesIndentUpDown });
            // The remove-empty-lines radio is itself a child of the manage-empty-lines checkbox,
            // so the two keep-empty-lines checkboxes sit two levels below that checkbox.
            rbtGeneralRemoveEmptyLines.AddChildren(new System.Collections.Generic.List<AC.AxControl> { chkGeneralKeepEmptyLinesAroundComments, chkGeneralKeepEmptyLinesBeforeEachStatement });
        }


        /// <summary>
        /// Groups each pair of alternatives: spaces and tabs, remove and collapse for empty lines,
        /// and left and right for data type alignment.
        /// </summary>
        protected override void SetupSiblings()
        {
            AC.AxControl.ConnectSibilings(new System.Collections.Generic.List<AC.AxControl> { rbtGeneralIndentUsingSpaces, rbtGeneralIndentUsingTabs });
            AC.AxControl.ConnectSibilings(new System.Collections.Generic.List<AC.AxControl>() { rbtGeneralRemoveEmptyLines, rbtGeneralChangeSeveralEmptyLinesIntoOne });
            AC.AxControl.ConnectSibilings(new System.Collections.Generic.List<AC.AxControl>() { axRbSqlDataTypesAlignLeft, axRbSqlDataTypesAlignRight });
        }


        public override void StoreProfile(ref FormattingOptions fo)
        {
            // The base panel stores its own part of the options before this panel writes the
            // general settings.
            base.StoreProfile(ref fo);

            // The indent type is written only for a checked radio. If neither is checked, the
            // previous GeneralIndentType survives, and if both were checked, Tabs would win
            // because it is assigned last.
            if (rbtGeneralIndentUsingSpaces.Checked) fo.GeneralIndentType = AFE.IndentType.Spaces;
            if (rbtGeneralIndentUsingTabs.Checked) fo.GeneralIndentType = AFE.IndentType.Tabs;
            // The tab width is stored even when spaces are selected, so the value is kept when the
            // user switches back to tabs.
            fo.GeneralSpaceCountInTab = lblTabsEqual.Value;
            fo.GeneralWrapText = chkGeneralWrapLinesLongerThan.Checked;
            // The wrap length is stored whether or not wrapping is enabled, so the number is not
            // lost while the checkbox is off.
            fo.GeneralCharactersToWrap = chkGeneralWrapLinesLongerThan.Value;

            fo.SmartIndent = chkSmartIndent.Checked;

            fo.GeneralAddSpacesAroundAssignmentOperators = chkGeneralAddSpacesAroundAssignmentOperators.Checked;
            fo.GeneralAddSpacesAfterCommas = chkGeneralAddSpacesAfterCommas.Checked;
            fo.GeneralAddSpacesBeforeCommas = chkGeneralAddSpacesBeforeCommas.Checked;

            fo.GeneralManageWhiteSpace = chkGeneralManageEmptyLines.Checked;

            // As with indentation, the whitespace mode changes only for a checked radio. If
            // neither is checked, the earlier value stays, and the collapse option, written later,
            // would override remove.
            if (rbtGeneralRemoveEmptyLines.Checked) fo.GeneralManageWhiteSpaceType = AFE.ManageWhiteSpaceType.RemoveEmptyLines;

            // Both keep flags are saved whichever empty-line mode is selected.
            fo.GeneralKeepEmptyLineAroundComments = chkGeneralKeepEmptyLinesAroundComments.Checked;
            fo.GeneralKeepEmptyLineBeforeStatement = chkGeneralKeepEmptyLinesBeforeEachStatement.Checked;

            if (rbtGeneralChangeSeveralEmptyLinesIntoOne.Checked) fo.GeneralManageWhiteSpaceType = AFE.ManageWhiteSpaceType.ChangeSeveralEmptyLinesIntoOneEmptyLine;

            fo.GeneralInsertEmptyLineBeforeEachStatement = chkGeneralInsertEmptyLineBeforeEachStatement.Checked;
            fo.GeneralKeepEmptyLinesBeforeAfterScript = chkGeneralKeepEmptyLinesBeforeAfterScript.Checked;

            fo.GeneralRemoveUnnecessaryBrackets = chkGeneralRemoveUnnecessaryBrackets.Checked;
            fo.GeneralRemoveBracketsSystemName = chkGeneralRemoveBracketsSystemName.Checked;
            fo.GeneralAddStatementTerminator = chkGeneralAlwaysUseStatementTerminator.Checked;
            fo.GeneralEncloseIdentifiersInBrackets = chkGeneralEncloseIdentifiersInBrackets.Checked;
            fo.GeneralEncloseColumnsInBrackets = chkGeneralEncloseColumnsInBrackets.Checked;

            fo.SqlTypesFormatting = axCbSqlDataTypesOnOff.Checked;
            // The same rule applies to alignment: with neither radio checked, SqlTypeAlign keeps
            // its old value, and Right overrides Left if both are set.
            if (axRbSqlDataTypesAlignLeft.Checked) fo.SqlTypeAlign = AFE.SqlTypesAlign.Left;
            if (axRbSqlDataTypesAlignRight.Checked) fo.SqlTypeAlign = AFE.SqlTypesAlign.Right;
            fo.SqlTypesIndenSize = axSqlDataTypesIndentUpDown.Value;
        }


        public override void FetchProfile(FormattingOptions fo)
        {
            // Common event handlers are detached while the controls are loaded one by one and
            // reattached after the last assignment, so the intermediate control changes happen
            // without those handlers.
            DeAssignCommonEvents(null);

            // Keeps the passed options as the panel's current FormattingOptions.
            this.FormattingOptions = fo;

            chkGeneralRemoveBracketsSystemName.Checked = fo.GeneralRemoveBracketsSystemName;
            chkGeneralRemoveUnnecessaryBrackets.Checked = fo.GeneralRemoveUnnecessaryBrackets;
            chkGeneralAlwaysUseStatementTerminator.Checked = fo.GeneralAddStatementTerminator;
            chkGeneralEncloseIdentifiersInBrackets.Checked = fo.GeneralEncloseIdentifiersInBrackets;
            chkGeneralEncloseColumnsInBrackets.Checked = fo.GeneralEncloseColumnsInBrackets;
            axSqlDataTypesIndentUpDown.Value = fo.SqlTypesIndenSize;
            // Both radios are derived from the one enum value. If SqlTypeAlign is neither Left nor
            // Right, both end up unchecked, and a later StoreProfile then leaves the alignment as
            // it was.
            axRbSqlDataTypesAlignLeft.Checked = fo.SqlTypeAlign == AFE.SqlTypesAlign.Left;
            axRbSqlDataTypesAlignRight.Checked = fo.SqlTypeAlign == AFE.SqlTypesAlign.Right;
            // The parent checkbox is set after its alignment and indent children, as with the
            // manage-empty-lines checkbox further down.
            axCbSqlDataTypesOnOff.Checked = fo.SqlTypesFormatting;
            chkGeneralInsertEmptyLineBeforeEachStatement.Checked = fo.GeneralInsertEmptyLineBeforeEachStatement;
            chkGeneralKeepEmptyLinesBeforeAfterScript.Checked = fo.GeneralKeepEmptyLinesBeforeAfterScript;
            rbtGeneralChangeSeveralEmptyLinesIntoOne.Checked = fo.GeneralManageWhiteSpaceType == AFE.ManageWhiteSpaceType.ChangeSeveralEmptyLinesIntoOneEmptyLine;
            chkGeneralKeepEmptyLinesAroundComments.Checked = fo.GeneralKeepEmptyLineAroundComments;
            chkGeneralKeepEmptyLinesBeforeEachStatement.Checked = fo.GeneralKeepEmptyLineBeforeStatement;
            rbtGeneralRemoveEmptyLines.Checked = fo.GeneralManageWhiteSpaceType == AFE.ManageWhiteSpaceType.RemoveEmptyLines;
            chkGeneralManageEmptyLines.Checked = fo.GeneralManageWhiteSpace;
            chkGeneralAddSpacesAroundAssignmentOperators.Checked = fo.GeneralAddSpacesAroundAssignmentOperators;
            chkGeneralAddSpacesAfterCommas.Checked = fo.GeneralAddSpacesAfterCommas;
            chkGeneralAddSpacesBeforeCommas.Checked = fo.GeneralAddSpacesBeforeCommas;
            // The spinner value is assigned before the checkbox state that goes with it.
            chkGeneralWrapLinesLongerThan.Value = fo.GeneralCharactersToWrap;
            chkGeneralWrapLinesLongerThan.Checked = fo.GeneralWrapText;
            lblTabsEqual.Value = fo.GeneralSpaceCountInTab;
            // If GeneralIndentType is neither Tabs nor Spaces, both radios are left unchecked.
            rbtGeneralIndentUsingTabs.Checked = fo.GeneralIndentType == AFE.IndentType.Tabs;
            rbtGeneralIndentUsingSpaces.Checked = fo.GeneralIndentType == AFE.IndentType.Spaces;
            chkSmartIndent.Checked = fo.SmartIndent;

            AssignCommonEvents(null);

            // Raises a single settings-changed notification once the whole profile is loaded,
            // rather than one per control.
            OnSettingsChanged(new System.EventArgs());
        }


        /// <summary>
        /// Copies tooltip texts from the formatting tooltip resources onto each option control.
        /// </summary>
        protected override void SetToolTipsText()
        {
            rbtGeneralIndentUsingSpaces.ToolTipText = ARP.FormattingTooltips.GENERAL_INDENT_USING_SPACES;
            rbtGeneralIndentUsingTabs.ToolTipText = ARP.FormattingTooltips.GENERAL_INDENT_USING_TABS;
            lblTabsEqual.ToolTipText = ARP.FormattingTooltips.GENERAL_TABS_EQUAL_X_SPACES;
            chkGeneralWrapLinesLongerThan.ToolTipText = ARP.FormattingTooltips.GENERAL_WRAPPING_LINES_LONGER_THAN_X_CHARACTERS;
            chkGeneralAddSpacesAroundAssignmentOperators.ToolTipText = ARP.FormattingTooltips.GENERAL_ADD_SPACES_AROUND_ASSIGNMENT_OPERATORS;
            chkGeneralAddSpacesAfterCommas.ToolTipText = ARP.FormattingTooltips.GENERAL_ADD_SPACES_AFTER_COMMAS;
            chkGeneralAddSpacesBeforeCommas.ToolTipText = ARP.FormattingTooltips.GENERAL_ADD_SPACES_BEFORE_COMMAS;
            rbtGeneralRemoveEmptyLines.ToolTipText = ARP.FormattingTooltips.GENERAL_REMOVE_EMPTY_LINES;
            chkGeneralKeepEmptyLinesAroundComments.ToolTipText = ARP.FormattingTooltips.GENERAL_REMOVE_EMPTY_LINES_KEEP_EMPTY_LINES_BEFORE_AFTER_COMMENTS;
            chkGeneralKeepEmptyLinesBeforeEachStatement.ToolTipText = ARP.FormattingTooltips.GENERAL_REMOVE_EMPTY_LINES_KEEP_EMPTY_LINES_BEFORE_EACH_STATEMENT;
            rbtGeneralChangeSeveralEmptyLinesIntoOne.ToolTipText = ARP.FormattingTooltips.GENERAL_CHANGE_SEVERAL_EMPTY_LINES_INTO_ONE_EMPTY_LINE;
            chkGeneralKeepEmptyLinesBeforeAfterScript.ToolTipText = ARP.FormattingTooltips.GENERAL_KEEP_EMPTY_LINES_BEFORE_AFTER_SCRIPT;
            chkGeneralInsertEmptyLineBeforeEachStatement.ToolTipText = ARP.FormattingTooltips.INSERT_EMPTY_LINE_BEFORE_EACH_STATEMENTS;
            chkSmartIndent.ToolTipText = ARP.FormattingTooltips.SMART_INDENT;
            chkGeneralRemoveUnnecessaryBrackets.ToolTipText = ARP.FormattingTooltips.GENERAL_REMOVE_UNNECESSARY_BRACKETS;
            chkGeneralRemoveBracketsSystemName.ToolTipText = ARP.FormattingTooltips.GENERAL_REMOVE_UNNECESSARY_BRACKETS;
            chkGeneralAlwaysUseStatementTerminator.ToolTipText = ARP.FormattingTooltips.GENERAL_ALWAYS_USE_STATEMENT_TERMINATOR;
            chkGeneralEncloseIdentifiersInBrackets.ToolTipText = ARP.FormattingTooltips.GENERAL_ENCLOSE_IDENTIFIERS_IN_BRACKETS;
            chkGeneralEncloseColumnsInBrackets.ToolTipText = ARP.FormattingTooltips.GENERAL_ENCLOSE_COLUMNS_IN_BRACKETS;
            axCbSqlDataTypesOnOff.ToolTipText = ARP.FormattingTooltips.SQL_TYPES_FORMATTING_ON_OFF;
            axRbSqlDataTypesAlignLeft.ToolTipText = ARP.FormattingTooltips.SQL_TYPES_ALIGN_LEFT;
            axRbSqlDataTypesAlignRight.ToolTipText = ARP.FormattingTooltips.SQL_TYPES_ALIGN_RIGHT;
            axSqlDataTypesIndentUpDown.ToolTipText = ARP.FormattingTooltips.SQL_TYPES_INDENT_SIZE;
        }


        protected override void LoadMinMaxForNums()
        {
            // Tab width is limited to 1 through 10 spaces.
            lblTabsEqual.Minimum = 1;
            lblTabsEqual.Maximum = 10;

            // Wrap length starts at 20 characters and has no practical upper limit. The data type
            // indent range of 1 to 99 is set in InitializeComponent instead.
            chkGeneralWrapLinesLongerThan.Minimum = 20;
            chkGeneralWrapLinesLongerThan.Maximum = int.MaxValue;
        }


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not when called from a
            // finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Protected methods


        #region Private methods (1)

        /// <summary>
        /// Designer-generated layout in which every control is docked to the top inside one
        /// SuspendLayout/ResumeLayout batch. The Controls.Add calls run from the bottom of the
        /// panel to the top, as the Location values show: the first added sits at y 643 and the
        /// last at y 0. A new row must therefore be added in reverse of its visual position.
        /// Indentation of 20, 40 or 60 pixels through left padding shows each control's depth in
        /// the hierarchy built by SetupHierarchy.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblGeneralMiscellaneous = new System.Windows.Forms.Label();
            this.axSqlDataTypesIndentUpDown = new SelsaRen.Common.Formatting.UI.Controls.AxLabelIntUpDown();
            this.axRbSqlDataTypesAlignRight = new SelsaRen.Common.Formatting.UI.Controls.AxRadioButton();
            this.axRbSqlDataTypesAlignLeft = new SelsaRen.Common.Formatting.UI.Controls.AxRadioButton();
            this.axCbSqlDataTypesOnOff = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBox();
            this.lblDataTpyes = new System.Windows.Forms.Label();
            this.lblGeneralEmptyLines = new System.Windows.Forms.Label();
            this.chkGeneralInsertEmptyLineBeforeEachStatement = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBox();
            this.lblGeneralSpacing = new System.Windows.Forms.Label();
            this.lblGeneralIndention = new System.Windows.Forms.Label();
            this.rbtGeneralIndentUsingSpaces = new SelsaRen.Common.Formatting.UI.Controls.AxRadioButton();
            this.rbtGeneralIndentUsingTabs = new SelsaRen.Common.Formatting.UI.Controls.AxRadioButton();
            this.lblTabsEqual = new SelsaRen.Common.Formatting.UI.Controls.AxLabelIntUpDown();
            this.lblWrapping = new System.Windows.Forms.Label();
            this.chkGeneralKeepEmptyLinesAroundComments = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBox();
            this.chkGeneralKeepEmptyLinesBeforeEachStatement = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBox();
            this.rbtGeneralChangeSeveralEmptyLinesIntoOne = new SelsaRen.Common.Formatting.UI.Controls.AxRadioButton();
            this.chkGeneralManageEmptyLines = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBox();
            this.rbtGeneralRemoveEmptyLines = new SelsaRen.Common.Formatting.UI.Controls.AxRadioButton();
            this.chkGeneralWrapLinesLongerThan = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBoxIntUpDown();
            this.chkGeneralAddSpacesAroundAssignmentOperators = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBox();
            this.chkGeneralAddSpacesBeforeCommas = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBox();
            this.chkGeneralAddSpacesAfterCommas = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBox();
            this.chkGeneralRemoveUnnecessaryBrackets = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBox();
            this.chkGeneralRemoveBracketsSystemName = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBox();
            this.chkGeneralAlwaysUseStatementTerminator = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBox();
            this.chkGeneralEncloseIdentifiersInBrackets = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBox();
            this.chkGeneralEncloseColumnsInBrackets = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBox();
            this.chkSmartIndent = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBox();
            this.chkGeneralKeepEmptyLinesBeforeAfterScript = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBox();
            this.SuspendLayout();
            // 
            // lblGeneralMiscellaneous
            // 
            this.lblGeneralMiscellaneous.AutoSize = true;
            this.lblGeneralMiscellaneous.BackColor = System.Drawing.Color.Transparent;
            this.lblGeneralMiscellaneous.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblGeneralMiscellaneous.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGeneralMiscellaneous.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.lblGeneralMiscellaneous.Location = new System.Drawing.Point(0, 532);
            this.lblGeneralMiscellaneous.Margin = new System.Windows.Forms.Padding(1);
            this.lblGeneralMiscellaneous.Name = "lblGeneralMiscellaneous";
            this.lblGeneralMiscellaneous.Padding = new System.Windows.Forms.Padding(0, 10, 0, 4);
            this.lblGeneralMiscellaneous.Size = new System.Drawing.Size(108, 35);
            this.lblGeneralMiscellaneous.TabIndex = 210;
            this.lblGeneralMiscellaneous.Text = "Miscellaneous";
            // 
            // axSqlDataTypesIndentUpDown
            // 
            this.axSqlDataTypesIndentUpDown.AutoSize = false;
            this.axSqlDataTypesIndentUpDown.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.axSqlDataTypesIndentUpDown.AxParent = null;
            this.axSqlDataTypesIndentUpDown.BackColor = System.Drawing.Color.White;
            this.axSqlDataTypesIndentUpDown.Checked = true;
            this.axSqlDataTypesIndentUpDown.Dock = System.Windows.Forms.DockStyle.Top;
            this.axSqlDataTypesIndentUpDown.IntUpDownWidth = 35;
            this.axSqlDataTypesIndentUpDown.Location = new System.Drawing.Point(0, 510);
            this.axSqlDataTypesIndentUpDown.Margin = new System.Windows.Forms.Padding(1);
            this.axSqlDataTypesIndentUpDown.Maximum = 99;
            this.axSqlDataTypesIndentUpDown.MaximumSize = new System.Drawing.Size(178, 22);
            this.axSqlDataTypesIndentUpDown.Minimum = 1;
            this.axSqlDataTypesIndentUpDown.MinimumSize = new System.Drawing.Size(189, 22);
            this.axSqlDataTypesIndentUpDown.Name = "axSqlDataTypesIndentUpDown";
            this.axSqlDataTypesIndentUpDown.Padding = new System.Windows.Forms.Padding(40, 0, 0, 0);
            this.axSqlDataTypesIndentUpDown.Size = new System.Drawing.Size(189, 22);
            this.axSqlDataTypesIndentUpDown.TabIndex = 215;
            this.axSqlDataTypesIndentUpDown.TextLeft = "Indent";
            this.axSqlDataTypesIndentUpDown.TextRight = "spaces";
            this.axSqlDataTypesIndentUpDown.ToolTipVisible = true;
            this.axSqlDataTypesIndentUpDown.Value = 4;
            // 
            // axRbSqlDataTypesAlignRight
            // 
            this.axRbSqlDataTypesAlignRight.AutoSize = false;
            this.axRbSqlDataTypesAlignRight.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.axRbSqlDataTypesAlignRight.AxParent = null;
            this.axRbSqlDataTypesAlignRight.BackColor = System.Drawing.Color.White;
            this.axRbSqlDataTypesAlignRight.Checked = false;
            this.axRbSqlDataTypesAlignRight.Dock = System.Windows.Forms.DockStyle.Top;
            this.axRbSqlDataTypesAlignRight.Location = new System.Drawing.Point(0, 493);
            this.axRbSqlDataTypesAlignRight.Margin = new System.Windows.Forms.Padding(1);
            this.axRbSqlDataTypesAlignRight.MaximumSize = new System.Drawing.Size(0, 17);
            this.axRbSqlDataTypesAlignRight.MinimumSize = new System.Drawing.Size(0, 17);
            this.axRbSqlDataTypesAlignRight.Name = "axRbSqlDataTypesAlignRight";
            this.axRbSqlDataTypesAlignRight.Padding = new System.Windows.Forms.Padding(40, 0, 0, 0);
            this.axRbSqlDataTypesAlignRight.Size = new System.Drawing.Size(344, 17);
            this.axRbSqlDataTypesAlignRight.TabIndex = 214;
            this.axRbSqlDataTypesAlignRight.TextLeft = "Right align";
            this.axRbSqlDataTypesAlignRight.ToolTipVisible = true;
            // 
            // axRbSqlDataTypesAlignLeft
            // 
            this.axRbSqlDataTypesAlignLeft.AutoSize = false;
            this.axRbSqlDataTypesAlignLeft.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.axRbSqlDataTypesAlignLeft.AxParent = null;
            this.axRbSqlDataTypesAlignLeft.BackColor = System.Drawing.Color.White;
            this.axRbSqlDataTypesAlignLeft.Checked = false;
            this.axRbSqlDataTypesAlignLeft.Dock = System.Windows.Forms.DockStyle.Top;
            this.axRbSqlDataTypesAlignLeft.Location = new System.Drawing.Point(0, 476);
            this.axRbSqlDataTypesAlignLeft.Margin = new System.Windows.Forms.Padding(1);
            this.axRbSqlDataTypesAlignLeft.MaximumSize = new System.Drawing.Size(0, 17);
            this.axRbSqlDataTypesAlignLeft.MinimumSize = new System.Drawing.Size(0, 17);
            this.axRbSqlDataTypesAlignLeft.Name = "axRbSqlDataTypesAlignLeft";
            this.axRbSqlDataTypesAlignLeft.Padding = new System.Windows.Forms.Padding(40, 0, 0, 0);
            this.axRbSqlDataTypesAlignLeft.Size = new System.Drawing.Size(344, 17);
            this.axRbSqlDataTypesAlignLeft.TabIndex = 213;
            this.axRbSqlDataTypesAlignLeft.TextLeft = "Left align";
            this.axRbSqlDataTypesAlignLeft.ToolTipVisible = true;
            // 
            // axCbSqlDataTypesOnOff
            // 
            this.axCbSqlDataTypesOnOff.AutoSize = false;
            this.axCbSqlDataTypesOnOff.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.axCbSqlDataTypesOnOff.AxParent = null;
            this.axCbSqlDataTypesOnOff.BackColor = System.Drawing.Color.White;
            this.axCbSqlDataTypesOnOff.CheckBoxManualWidth = 113;
            this.axCbSqlDataTypesOnOff.Checked = false;
            this.axCbSqlDataTypesOnOff.Dock = System.Windows.Forms.DockStyle.Top;
            this.axCbSqlDataTypesOnOff.Location = new System.Drawing.Point(0, 454);
            this.axCbSqlDataTypesOnOff.Margin = new System.Windows.Forms.Padding(1);
            this.axCbSqlDataTypesOnOff.MaximumSize = new System.Drawing.Size(0, 19);
            this.axCbSqlDataTypesOnOff.MinimumSize = new System.Drawing.Size(135, 22);
            this.axCbSqlDataTypesOnOff.Name = "axCbSqlDataTypesOnOff";
            this.axCbSqlDataTypesOnOff.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.axCbSqlDataTypesOnOff.Size = new System.Drawing.Size(344, 22);
            this.axCbSqlDataTypesOnOff.TabIndex = 212;
            this.axCbSqlDataTypesOnOff.TextLeft = "Format data types";
            this.axCbSqlDataTypesOnOff.ToolTipVisible = true;
            // 
            // lblDataTpyes
            // 
            this.lblDataTpyes.AutoSize = true;
            this.lblDataTpyes.BackColor = System.Drawing.Color.Transparent;
            this.lblDataTpyes.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblDataTpyes.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDataTpyes.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.lblDataTpyes.Location = new System.Drawing.Point(0, 419);
            this.lblDataTpyes.Margin = new System.Windows.Forms.Padding(1);
            this.lblDataTpyes.Name = "lblDataTpyes";
            this.lblDataTpyes.Padding = new System.Windows.Forms.Padding(0, 10, 0, 4);
            this.lblDataTpyes.Size = new System.Drawing.Size(83, 35);
            this.lblDataTpyes.TabIndex = 211;
            this.lblDataTpyes.Text = "Data types";
            // 
            // lblGeneralEmptyLines
            // 
            this.lblGeneralEmptyLines.AutoSize = true;
            this.lblGeneralEmptyLines.BackColor = System.Drawing.Color.Transparent;
            this.lblGeneralEmptyLines.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblGeneralEmptyLines.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGeneralEmptyLines.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.lblGeneralEmptyLines.Location = new System.Drawing.Point(0, 249);
            this.lblGeneralEmptyLines.Margin = new System.Windows.Forms.Padding(1);
            this.lblGeneralEmptyLines.Name = "lblGeneralEmptyLines";
            this.lblGeneralEmptyLines.Padding = new System.Windows.Forms.Padding(0, 10, 0, 4);
            this.lblGeneralEmptyLines.Size = new System.Drawing.Size(90, 35);
            this.lblGeneralEmptyLines.TabIndex = 210;
            this.lblGeneralEmptyLines.Text = "Empty lines";
            // 
            // chkGeneralInsertEmptyLineBeforeEachStatement
            // 
            this.chkGeneralInsertEmptyLineBeforeEachStatement.AutoSize = false;
            this.chkGeneralInsertEmptyLineBeforeEachStatement.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkGeneralInsertEmptyLineBeforeEachStatement.AxParent = null;
            this.chkGeneralInsertEmptyLineBeforeEachStatement.BackColor = System.Drawing.Color.White;
            this.chkGeneralInsertEmptyLineBeforeEachStatement.CheckBoxManualWidth = 224;
            this.chkGeneralInsertEmptyLineBeforeEachStatement.Checked = false;
            this.chkGeneralInsertEmptyLineBeforeEachStatement.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkGeneralInsertEmptyLineBeforeEachStatement.Location = new System.Drawing.Point(0, 375);
            this.chkGeneralInsertEmptyLineBeforeEachStatement.Margin = new System.Windows.Forms.Padding(1);
            this.chkGeneralInsertEmptyLineBeforeEachStatement.MaximumSize = new System.Drawing.Size(0, 19);
            this.chkGeneralInsertEmptyLineBeforeEachStatement.MinimumSize = new System.Drawing.Size(246, 22);
            this.chkGeneralInsertEmptyLineBeforeEachStatement.Name = "chkGeneralInsertEmptyLineBeforeEachStatement";
            this.chkGeneralInsertEmptyLineBeforeEachStatement.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.chkGeneralInsertEmptyLineBeforeEachStatement.Size = new System.Drawing.Size(344, 22);
            this.chkGeneralInsertEmptyLineBeforeEachStatement.TabIndex = 317;
            this.chkGeneralInsertEmptyLineBeforeEachStatement.TextLeft = "Insert empty line before each statement";
            this.chkGeneralInsertEmptyLineBeforeEachStatement.ToolTipVisible = true;
            // 
            // lblGeneralSpacing
            // 
            this.lblGeneralSpacing.AutoSize = true;
            this.lblGeneralSpacing.BackColor = System.Drawing.Color.Transparent;
            this.lblGeneralSpacing.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblGeneralSpacing.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGeneralSpacing.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.lblGeneralSpacing.Location = new System.Drawing.Point(0, 157);
            this.lblGeneralSpacing.Margin = new System.Windows.Forms.Padding(1);
            this.lblGeneralSpacing.Name = "lblGeneralSpacing";
            this.lblGeneralSpacing.Padding = new System.Windows.Forms.Padding(0, 10, 0, 4);
            this.lblGeneralSpacing.Size = new System.Drawing.Size(65, 35);
            this.lblGeneralSpacing.TabIndex = 210;
            this.lblGeneralSpacing.Text = "Spacing";
            // 
            // lblGeneralIndention
            // 
            this.lblGeneralIndention.AutoSize = true;
            this.lblGeneralIndention.BackColor = System.Drawing.Color.Transparent;
            this.lblGeneralIndention.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblGeneralIndention.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGeneralIndention.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.lblGeneralIndention.Location = new System.Drawing.Point(0, 0);
            this.lblGeneralIndention.Margin = new System.Windows.Forms.Padding(1);
            this.lblGeneralIndention.Name = "lblGeneralIndention";
            this.lblGeneralIndention.Padding = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.lblGeneralIndention.Size = new System.Drawing.Size(76, 25);
            this.lblGeneralIndention.TabIndex = 211;
            this.lblGeneralIndention.Text = "Indention";
            // 
            // rbtGeneralIndentUsingSpaces
            // 
            this.rbtGeneralIndentUsingSpaces.AutoSize = false;
            this.rbtGeneralIndentUsingSpaces.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.rbtGeneralIndentUsingSpaces.AxParent = null;
            this.rbtGeneralIndentUsingSpaces.BackColor = System.Drawing.Color.White;
            this.rbtGeneralIndentUsingSpaces.Checked = false;
            this.rbtGeneralIndentUsingSpaces.Dock = System.Windows.Forms.DockStyle.Top;
            this.rbtGeneralIndentUsingSpaces.Location = new System.Drawing.Point(0, 25);
            this.rbtGeneralIndentUsingSpaces.Margin = new System.Windows.Forms.Padding(1);
            this.rbtGeneralIndentUsingSpaces.MaximumSize = new System.Drawing.Size(0, 17);
            this.rbtGeneralIndentUsingSpaces.MinimumSize = new System.Drawing.Size(0, 17);
            this.rbtGeneralIndentUsingSpaces.Name = "rbtGeneralIndentUsingSpaces";
            this.rbtGeneralIndentUsingSpaces.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.rbtGeneralIndentUsingSpaces.Size = new System.Drawing.Size(344, 17);
            this.rbtGeneralIndentUsingSpaces.TabIndex = 212;
            this.rbtGeneralIndentUsingSpaces.TextLeft = "Indent using spaces";
            this.rbtGeneralIndentUsingSpaces.ToolTipVisible = true;
            // 
            // rbtGeneralIndentUsingTabs
            // 
            this.rbtGeneralIndentUsingTabs.AutoSize = false;
            this.rbtGeneralIndentUsingTabs.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.rbtGeneralIndentUsingTabs.AxParent = null;
            this.rbtGeneralIndentUsingTabs.BackColor = System.Drawing.Color.White;
            this.rbtGeneralIndentUsingTabs.Checked = false;
            this.rbtGeneralIndentUsingTabs.Dock = System.Windows.Forms.DockStyle.Top;
            this.rbtGeneralIndentUsingTabs.Location = new System.Drawing.Point(0, 42);
            this.rbtGeneralIndentUsingTabs.Margin = new System.Windows.Forms.Padding(1);
            this.rbtGeneralIndentUsingTabs.MaximumSize = new System.Drawing.Size(0, 17);
            this.rbtGeneralIndentUsingTabs.MinimumSize = new System.Drawing.Size(0, 17);
            this.rbtGeneralIndentUsingTabs.Name = "rbtGeneralIndentUsingTabs";
            this.rbtGeneralIndentUsingTabs.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.rbtGeneralIndentUsingTabs.Size = new System.Drawing.Size(344, 17);
            this.rbtGeneralIndentUsingTabs.TabIndex = 213;
            this.rbtGeneralIndentUsingTabs.TextLeft = "Indent using tabs";
            this.rbtGeneralIndentUsingTabs.ToolTipVisible = true;
            // 
            // lblTabsEqual
            // 
            this.lblTabsEqual.AutoSize = false;
            this.lblTabsEqual.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.lblTabsEqual.AxParent = null;
            this.lblTabsEqual.BackColor = System.Drawing.Color.White;
            this.lblTabsEqual.Checked = true;
            this.lblTabsEqual.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTabsEqual.IntUpDownWidth = 35;
            this.lblTabsEqual.Location = new System.Drawing.Point(0, 59);
            this.lblTabsEqual.Margin = new System.Windows.Forms.Padding(1);
            this.lblTabsEqual.MaximumSize = new System.Drawing.Size(198, 22);
            this.lblTabsEqual.MinimumSize = new System.Drawing.Size(214, 22);
            this.lblTabsEqual.Name = "lblTabsEqual";
            this.lblTabsEqual.Padding = new System.Windows.Forms.Padding(40, 0, 0, 0);
            this.lblTabsEqual.Size = new System.Drawing.Size(214, 22);
            this.lblTabsEqual.TabIndex = 214;
            this.lblTabsEqual.TextLeft = "Tabs equal";
            this.lblTabsEqual.TextRight = "spaces";
            this.lblTabsEqual.ToolTipVisible = true;
            this.lblTabsEqual.Value = 4;
            // 
            // lblWrapping
            // 
            this.lblWrapping.AutoSize = true;
            this.lblWrapping.BackColor = System.Drawing.Color.Transparent;
            this.lblWrapping.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblWrapping.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWrapping.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.lblWrapping.Location = new System.Drawing.Point(0, 100);
            this.lblWrapping.Margin = new System.Windows.Forms.Padding(1);
            this.lblWrapping.Name = "lblWrapping";
            this.lblWrapping.Padding = new System.Windows.Forms.Padding(0, 10, 0, 4);
            this.lblWrapping.Size = new System.Drawing.Size(79, 35);
            this.lblWrapping.TabIndex = 210;
            this.lblWrapping.Text = "Wrapping";
            // 
            // chkGeneralWrapLinesLongerThan
            // 
            this.chkGeneralWrapLinesLongerThan.AutoSize = false;
            this.chkGeneralWrapLinesLongerThan.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkGeneralWrapLinesLongerThan.AxParent = null;
            this.chkGeneralWrapLinesLongerThan.BackColor = System.Drawing.Color.White;
            this.chkGeneralWrapLinesLongerThan.CheckBoxManualWidth = 160;
            this.chkGeneralWrapLinesLongerThan.Checked = false;
            this.chkGeneralWrapLinesLongerThan.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkGeneralWrapLinesLongerThan.IntUpDownWidth = 34;
            this.chkGeneralWrapLinesLongerThan.Location = new System.Drawing.Point(0, 135);
            this.chkGeneralWrapLinesLongerThan.Margin = new System.Windows.Forms.Padding(1);
            this.chkGeneralWrapLinesLongerThan.MaximumSize = new System.Drawing.Size(278, 22);
            this.chkGeneralWrapLinesLongerThan.MinimumSize = new System.Drawing.Size(278, 22);
            this.chkGeneralWrapLinesLongerThan.Name = "chkGeneralWrapLinesLongerThan";
            this.chkGeneralWrapLinesLongerThan.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.chkGeneralWrapLinesLongerThan.Size = new System.Drawing.Size(278, 22);
            this.chkGeneralWrapLinesLongerThan.TabIndex = 215;
            this.chkGeneralWrapLinesLongerThan.TextLeft = "Wrap lines longer than";
            this.chkGeneralWrapLinesLongerThan.TextRight = "spaces";
            this.chkGeneralWrapLinesLongerThan.ToolTipVisible = true;
            this.chkGeneralWrapLinesLongerThan.Value = 4;
            // 
            // chkGeneralAddSpacesAroundAssignmentOperators
            // 
            this.chkGeneralAddSpacesAroundAssignmentOperators.AutoSize = false;
            this.chkGeneralAddSpacesAroundAssignmentOperators.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkGeneralAddSpacesAroundAssignmentOperators.AxParent = null;
            this.chkGeneralAddSpacesAroundAssignmentOperators.BackColor = System.Drawing.Color.White;
            this.chkGeneralAddSpacesAroundAssignmentOperators.CheckBoxManualWidth = 235;
            this.chkGeneralAddSpacesAroundAssignmentOperators.Checked = false;
            this.chkGeneralAddSpacesAroundAssignmentOperators.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkGeneralAddSpacesAroundAssignmentOperators.Location = new System.Drawing.Point(0, 192);
            this.chkGeneralAddSpacesAroundAssignmentOperators.Margin = new System.Windows.Forms.Padding(1);
            this.chkGeneralAddSpacesAroundAssignmentOperators.MaximumSize = new System.Drawing.Size(0, 19);
            this.chkGeneralAddSpacesAroundAssignmentOperators.MinimumSize = new System.Drawing.Size(0, 19);
            this.chkGeneralAddSpacesAroundAssignmentOperators.Name = "chkGeneralAddSpacesAroundAssignmentOperators";
            this.chkGeneralAddSpacesAroundAssignmentOperators.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.chkGeneralAddSpacesAroundAssignmentOperators.Size = new System.Drawing.Size(344, 19);
            this.chkGeneralAddSpacesAroundAssignmentOperators.TabIndex = 218;
            this.chkGeneralAddSpacesAroundAssignmentOperators.TextLeft = "Add spaces around assignment operators";
            this.chkGeneralAddSpacesAroundAssignmentOperators.ToolTipVisible = true;
            // 
            // chkGeneralAddSpacesBeforeCommas
            // 
            this.chkGeneralAddSpacesBeforeCommas.AutoSize = false;
            this.chkGeneralAddSpacesBeforeCommas.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkGeneralAddSpacesBeforeCommas.AxParent = null;
            this.chkGeneralAddSpacesBeforeCommas.BackColor = System.Drawing.Color.White;
            this.chkGeneralAddSpacesBeforeCommas.CheckBoxManualWidth = 160;
            this.chkGeneralAddSpacesBeforeCommas.Checked = false;
            this.chkGeneralAddSpacesBeforeCommas.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkGeneralAddSpacesBeforeCommas.Location = new System.Drawing.Point(0, 211);
            this.chkGeneralAddSpacesBeforeCommas.Margin = new System.Windows.Forms.Padding(1);
            this.chkGeneralAddSpacesBeforeCommas.MaximumSize = new System.Drawing.Size(0, 19);
            this.chkGeneralAddSpacesBeforeCommas.MinimumSize = new System.Drawing.Size(0, 19);
            this.chkGeneralAddSpacesBeforeCommas.Name = "chkGeneralAddSpacesBeforeCommas";
            this.chkGeneralAddSpacesBeforeCommas.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.chkGeneralAddSpacesBeforeCommas.Size = new System.Drawing.Size(344, 19);
            this.chkGeneralAddSpacesBeforeCommas.TabIndex = 221;
            this.chkGeneralAddSpacesBeforeCommas.TextLeft = "Add spaces before commas";
            this.chkGeneralAddSpacesBeforeCommas.ToolTipVisible = true;
            // 
            // chkGeneralAddSpacesAfterCommas
            // 
            this.chkGeneralAddSpacesAfterCommas.AutoSize = false;
            this.chkGeneralAddSpacesAfterCommas.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkGeneralAddSpacesAfterCommas.AxParent = null;
            this.chkGeneralAddSpacesAfterCommas.BackColor = System.Drawing.Color.White;
            this.chkGeneralAddSpacesAfterCommas.CheckBoxManualWidth = 150;
            this.chkGeneralAddSpacesAfterCommas.Checked = false;
            this.chkGeneralAddSpacesAfterCommas.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkGeneralAddSpacesAfterCommas.Location = new System.Drawing.Point(0, 230);
            this.chkGeneralAddSpacesAfterCommas.Margin = new System.Windows.Forms.Padding(1);
            this.chkGeneralAddSpacesAfterCommas.MaximumSize = new System.Drawing.Size(0, 19);
            this.chkGeneralAddSpacesAfterCommas.MinimumSize = new System.Drawing.Size(0, 19);
            this.chkGeneralAddSpacesAfterCommas.Name = "chkGeneralAddSpacesAfterCommas";
            this.chkGeneralAddSpacesAfterCommas.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.chkGeneralAddSpacesAfterCommas.Size = new System.Drawing.Size(344, 19);
            this.chkGeneralAddSpacesAfterCommas.TabIndex = 222;
            this.chkGeneralAddSpacesAfterCommas.TextLeft = "Add spaces after commas";
            this.chkGeneralAddSpacesAfterCommas.ToolTipVisible = true;
            // 
            // chkGeneralKeepEmptyLinesAroundComments
            // 
            this.chkGeneralKeepEmptyLinesAroundComments.AutoSize = false;
            this.chkGeneralKeepEmptyLinesAroundComments.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkGeneralKeepEmptyLinesAroundComments.AxParent = null;
            this.chkGeneralKeepEmptyLinesAroundComments.BackColor = System.Drawing.Color.White;
            this.chkGeneralKeepEmptyLinesAroundComments.CheckBoxManualWidth = 227;
            this.chkGeneralKeepEmptyLinesAroundComments.Checked = false;
            this.chkGeneralKeepEmptyLinesAroundComments.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkGeneralKeepEmptyLinesAroundComments.Location = new System.Drawing.Point(0, 320);
            this.chkGeneralKeepEmptyLinesAroundComments.Margin = new System.Windows.Forms.Padding(1);
            this.chkGeneralKeepEmptyLinesAroundComments.MaximumSize = new System.Drawing.Size(0, 19);
            this.chkGeneralKeepEmptyLinesAroundComments.MinimumSize = new System.Drawing.Size(0, 19);
            this.chkGeneralKeepEmptyLinesAroundComments.Name = "chkGeneralKeepEmptyLinesAroundComments";
            this.chkGeneralKeepEmptyLinesAroundComments.Padding = new System.Windows.Forms.Padding(60, 0, 0, 0);
            this.chkGeneralKeepEmptyLinesAroundComments.Size = new System.Drawing.Size(344, 19);
            this.chkGeneralKeepEmptyLinesAroundComments.TabIndex = 225;
            this.chkGeneralKeepEmptyLinesAroundComments.TextLeft = "Keep empty lines before/after comments";
            this.chkGeneralKeepEmptyLinesAroundComments.ToolTipVisible = true;
            // 
            // chkGeneralKeepEmptyLinesBeforeEachStatement
            // 
            this.chkGeneralKeepEmptyLinesBeforeEachStatement.AutoSize = false;
            this.chkGeneralKeepEmptyLinesBeforeEachStatement.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkGeneralKeepEmptyLinesBeforeEachStatement.AxParent = null;
            this.chkGeneralKeepEmptyLinesBeforeEachStatement.BackColor = System.Drawing.Color.White;
            this.chkGeneralKeepEmptyLinesBeforeEachStatement.CheckBoxManualWidth = 225;
            this.chkGeneralKeepEmptyLinesBeforeEachStatement.Checked = false;
            this.chkGeneralKeepEmptyLinesBeforeEachStatement.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkGeneralKeepEmptyLinesBeforeEachStatement.Location = new System.Drawing.Point(0, 339);
            this.chkGeneralKeepEmptyLinesBeforeEachStatement.Margin = new System.Windows.Forms.Padding(1);
            this.chkGeneralKeepEmptyLinesBeforeEachStatement.MaximumSize = new System.Drawing.Size(0, 19);
            this.chkGeneralKeepEmptyLinesBeforeEachStatement.MinimumSize = new System.Drawing.Size(0, 19);
            this.chkGeneralKeepEmptyLinesBeforeEachStatement.Name = "chkGeneralKeepEmptyLinesBeforeEachStatement";
            this.chkGeneralKeepEmptyLinesBeforeEachStatement.Padding = new System.Windows.Forms.Padding(60, 0, 0, 0);
            this.chkGeneralKeepEmptyLinesBeforeEachStatement.Size = new System.Drawing.Size(344, 19);
            this.chkGeneralKeepEmptyLinesBeforeEachStatement.TabIndex = 226;
            this.chkGeneralKeepEmptyLinesBeforeEachStatement.TextLeft = "Keep empty lines before each statement";
            this.chkGeneralKeepEmptyLinesBeforeEachStatement.ToolTipVisible = true;
            // 
            // rbtGeneralChangeSeveralEmptyLinesIntoOne
            // 
            this.rbtGeneralChangeSeveralEmptyLinesIntoOne.AutoSize = false;
            this.rbtGeneralChangeSeveralEmptyLinesIntoOne.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.rbtGeneralChangeSeveralEmptyLinesIntoOne.AxParent = null;
            this.rbtGeneralChangeSeveralEmptyLinesIntoOne.BackColor = System.Drawing.Color.White;
            this.rbtGeneralChangeSeveralEmptyLinesIntoOne.Checked = false;
            this.rbtGeneralChangeSeveralEmptyLinesIntoOne.Dock = System.Windows.Forms.DockStyle.Top;
            this.rbtGeneralChangeSeveralEmptyLinesIntoOne.Location = new System.Drawing.Point(0, 358);
            this.rbtGeneralChangeSeveralEmptyLinesIntoOne.Margin = new System.Windows.Forms.Padding(1);
            this.rbtGeneralChangeSeveralEmptyLinesIntoOne.MaximumSize = new System.Drawing.Size(0, 17);
            this.rbtGeneralChangeSeveralEmptyLinesIntoOne.MinimumSize = new System.Drawing.Size(0, 17);
            this.rbtGeneralChangeSeveralEmptyLinesIntoOne.Name = "rbtGeneralChangeSeveralEmptyLinesIntoOne";
            this.rbtGeneralChangeSeveralEmptyLinesIntoOne.Padding = new System.Windows.Forms.Padding(40, 0, 0, 0);
            this.rbtGeneralChangeSeveralEmptyLinesIntoOne.Size = new System.Drawing.Size(344, 17);
            this.rbtGeneralChangeSeveralEmptyLinesIntoOne.TabIndex = 227;
            this.rbtGeneralChangeSeveralEmptyLinesIntoOne.TextLeft = "Change several lines into one empty line";
            this.rbtGeneralChangeSeveralEmptyLinesIntoOne.ToolTipVisible = true;
            // 
            // chkGeneralManageEmptyLines
            // 
            this.chkGeneralManageEmptyLines.AutoSize = false;
            this.chkGeneralManageEmptyLines.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkGeneralManageEmptyLines.AxParent = null;
            this.chkGeneralManageEmptyLines.BackColor = System.Drawing.Color.White;
            this.chkGeneralManageEmptyLines.CheckBoxManualWidth = 124;
            this.chkGeneralManageEmptyLines.Checked = false;
            this.chkGeneralManageEmptyLines.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkGeneralManageEmptyLines.Location = new System.Drawing.Point(0, 284);
            this.chkGeneralManageEmptyLines.Margin = new System.Windows.Forms.Padding(1);
            this.chkGeneralManageEmptyLines.MaximumSize = new System.Drawing.Size(0, 19);
            this.chkGeneralManageEmptyLines.MinimumSize = new System.Drawing.Size(0, 19);
            this.chkGeneralManageEmptyLines.Name = "chkGeneralManageEmptyLines";
            this.chkGeneralManageEmptyLines.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.chkGeneralManageEmptyLines.Size = new System.Drawing.Size(344, 19);
            this.chkGeneralManageEmptyLines.TabIndex = 223;
            this.chkGeneralManageEmptyLines.TextLeft = "Manage empty lines";
            this.chkGeneralManageEmptyLines.ToolTipVisible = false;
            // 
            // rbtGeneralRemoveEmptyLines
            // 
            this.rbtGeneralRemoveEmptyLines.AutoSize = false;
            this.rbtGeneralRemoveEmptyLines.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.rbtGeneralRemoveEmptyLines.AxParent = null;
            this.rbtGeneralRemoveEmptyLines.BackColor = System.Drawing.Color.White;
            this.rbtGeneralRemoveEmptyLines.Checked = false;
            this.rbtGeneralRemoveEmptyLines.Dock = System.Windows.Forms.DockStyle.Top;
            this.rbtGeneralRemoveEmptyLines.Location = new System.Drawing.Point(0, 303);
            this.rbtGeneralRemoveEmptyLines.Margin = new System.Windows.Forms.Padding(1);
            this.rbtGeneralRemoveEmptyLines.MaximumSize = new System.Drawing.Size(0, 17);
            this.rbtGeneralRemoveEmptyLines.MinimumSize = new System.Drawing.Size(0, 17);
            this.rbtGeneralRemoveEmptyLines.Name = "rbtGeneralRemoveEmptyLines";
            this.rbtGeneralRemoveEmptyLines.Padding = new System.Windows.Forms.Padding(40, 0, 0, 0);
            this.rbtGeneralRemoveEmptyLines.Size = new System.Drawing.Size(344, 17);
            this.rbtGeneralRemoveEmptyLines.TabIndex = 224;
            this.rbtGeneralRemoveEmptyLines.TextLeft = "Remove empty lines";
            this.rbtGeneralRemoveEmptyLines.ToolTipVisible = true;
            // 
            // chkGeneralRemoveUnnecessaryBrackets
            // 
            this.chkGeneralRemoveUnnecessaryBrackets.AutoSize = false;
            this.chkGeneralRemoveUnnecessaryBrackets.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkGeneralRemoveUnnecessaryBrackets.AxParent = null;
            this.chkGeneralRemoveUnnecessaryBrackets.BackColor = System.Drawing.Color.White;
            this.chkGeneralRemoveUnnecessaryBrackets.CheckBoxManualWidth = 173;
            this.chkGeneralRemoveUnnecessaryBrackets.Checked = false;
            this.chkGeneralRemoveUnnecessaryBrackets.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkGeneralRemoveUnnecessaryBrackets.Location = new System.Drawing.Point(0, 567);
            this.chkGeneralRemoveUnnecessaryBrackets.Margin = new System.Windows.Forms.Padding(1);
            this.chkGeneralRemoveUnnecessaryBrackets.MaximumSize = new System.Drawing.Size(0, 19);
            this.chkGeneralRemoveUnnecessaryBrackets.MinimumSize = new System.Drawing.Size(0, 19);
            this.chkGeneralRemoveUnnecessaryBrackets.Name = "chkGeneralRemoveUnnecessaryBrackets";
            this.chkGeneralRemoveUnnecessaryBrackets.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.chkGeneralRemoveUnnecessaryBrackets.Size = new System.Drawing.Size(344, 19);
            this.chkGeneralRemoveUnnecessaryBrackets.TabIndex = 318;
            this.chkGeneralRemoveUnnecessaryBrackets.TextLeft = "Remove unnecessary brackets";
            this.chkGeneralRemoveUnnecessaryBrackets.ToolTipVisible = true;
            // 
            // chkGeneralRemoveBracketsSystemName
            // 
            this.chkGeneralRemoveBracketsSystemName.AutoSize = false;
            this.chkGeneralRemoveBracketsSystemName.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkGeneralRemoveBracketsSystemName.AxParent = null;
            this.chkGeneralRemoveBracketsSystemName.BackColor = System.Drawing.Color.White;
            this.chkGeneralRemoveBracketsSystemName.CheckBoxManualWidth = 202;
            this.chkGeneralRemoveBracketsSystemName.Checked = false;
            this.chkGeneralRemoveBracketsSystemName.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkGeneralRemoveBracketsSystemName.Location = new System.Drawing.Point(0, 586);
            this.chkGeneralRemoveBracketsSystemName.MaximumSize = new System.Drawing.Size(0, 19);
            this.chkGeneralRemoveBracketsSystemName.MinimumSize = new System.Drawing.Size(0, 19);
            this.chkGeneralRemoveBracketsSystemName.Name = "chkGeneralRemoveBracketsSystemName";
            this.chkGeneralRemoveBracketsSystemName.Padding = new System.Windows.Forms.Padding(40, 0, 0, 0);
            this.chkGeneralRemoveBracketsSystemName.Size = new System.Drawing.Size(344, 19);
            this.chkGeneralRemoveBracketsSystemName.TabIndex = 319;
            this.chkGeneralRemoveBracketsSystemName.TextLeft = "Remove brackets from system name";
            this.chkGeneralRemoveBracketsSystemName.ToolTipVisible = true;
            // 
            // chkGeneralAlwaysUseStatementTerminator
            // 
            this.chkGeneralAlwaysUseStatementTerminator.AutoSize = false;
            this.chkGeneralAlwaysUseStatementTerminator.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkGeneralAlwaysUseStatementTerminator.AxParent = null;
            this.chkGeneralAlwaysUseStatementTerminator.BackColor = System.Drawing.Color.White;
            this.chkGeneralAlwaysUseStatementTerminator.CheckBoxManualWidth = 188;
            this.chkGeneralAlwaysUseStatementTerminator.Checked = false;
            this.chkGeneralAlwaysUseStatementTerminator.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkGeneralAlwaysUseStatementTerminator.Location = new System.Drawing.Point(0, 605);
            this.chkGeneralAlwaysUseStatementTerminator.Margin = new System.Windows.Forms.Padding(1);
            this.chkGeneralAlwaysUseStatementTerminator.MaximumSize = new System.Drawing.Size(0, 19);
            this.chkGeneralAlwaysUseStatementTerminator.MinimumSize = new System.Drawing.Size(0, 19);
            this.chkGeneralAlwaysUseStatementTerminator.Name = "chkGeneralAlwaysUseStatementTerminator";
            this.chkGeneralAlwaysUseStatementTerminator.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.chkGeneralAlwaysUseStatementTerminator.Size = new System.Drawing.Size(344, 19);
            this.chkGeneralAlwaysUseStatementTerminator.TabIndex = 320;
            this.chkGeneralAlwaysUseStatementTerminator.TextLeft = "Always use statement terminator";
            this.chkGeneralAlwaysUseStatementTerminator.ToolTipVisible = true;
            // 
            // chkGeneralEncloseIdentifiersInBrackets
            // 
            this.chkGeneralEncloseIdentifiersInBrackets.AutoSize = false;
            this.chkGeneralEncloseIdentifiersInBrackets.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkGeneralEncloseIdentifiersInBrackets.AxParent = null;
            this.chkGeneralEncloseIdentifiersInBrackets.BackColor = System.Drawing.Color.White;
            this.chkGeneralEncloseIdentifiersInBrackets.CheckBoxManualWidth = 174;
            this.chkGeneralEncloseIdentifiersInBrackets.Checked = false;
            this.chkGeneralEncloseIdentifiersInBrackets.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkGeneralEncloseIdentifiersInBrackets.Location = new System.Drawing.Point(0, 624);
            this.chkGeneralEncloseIdentifiersInBrackets.Margin = new System.Windows.Forms.Padding(1);
            this.chkGeneralEncloseIdentifiersInBrackets.MaximumSize = new System.Drawing.Size(0, 19);
            this.chkGeneralEncloseIdentifiersInBrackets.MinimumSize = new System.Drawing.Size(0, 19);
            this.chkGeneralEncloseIdentifiersInBrackets.Name = "chkGeneralEncloseIdentifiersInBrackets";
            this.chkGeneralEncloseIdentifiersInBrackets.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.chkGeneralEncloseIdentifiersInBrackets.Size = new System.Drawing.Size(344, 19);
            this.chkGeneralEncloseIdentifiersInBrackets.TabIndex = 321;
            this.chkGeneralEncloseIdentifiersInBrackets.TextLeft = "Enclose identifiers in brackets";
            this.chkGeneralEncloseIdentifiersInBrackets.ToolTipVisible = true;
            // 
            // chkGeneralEncloseColumnsInBrackets
            // 
            this.chkGeneralEncloseColumnsInBrackets.AutoSize = false;
            this.chkGeneralEncloseColumnsInBrackets.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkGeneralEncloseColumnsInBrackets.AxParent = null;
            this.chkGeneralEncloseColumnsInBrackets.BackColor = System.Drawing.Color.White;
            this.chkGeneralEncloseColumnsInBrackets.CheckBoxManualWidth = 165;
            this.chkGeneralEncloseColumnsInBrackets.Checked = false;
            this.chkGeneralEncloseColumnsInBrackets.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkGeneralEncloseColumnsInBrackets.Location = new System.Drawing.Point(0, 643);
            this.chkGeneralEncloseColumnsInBrackets.Margin = new System.Windows.Forms.Padding(1);
            this.chkGeneralEncloseColumnsInBrackets.MaximumSize = new System.Drawing.Size(0, 19);
            this.chkGeneralEncloseColumnsInBrackets.MinimumSize = new System.Drawing.Size(0, 19);
            this.chkGeneralEncloseColumnsInBrackets.Name = "chkGeneralEncloseColumnsInBrackets";
            this.chkGeneralEncloseColumnsInBrackets.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.chkGeneralEncloseColumnsInBrackets.Size = new System.Drawing.Size(344, 19);
            this.chkGeneralEncloseColumnsInBrackets.TabIndex = 322;
            this.chkGeneralEncloseColumnsInBrackets.TextLeft = "Enclose columns in brackets";
            this.chkGeneralEncloseColumnsInBrackets.ToolTipVisible = true;
            // 
            // chkSmartIndent
            // 
            this.chkSmartIndent.AutoSize = false;
            this.chkSmartIndent.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkSmartIndent.AxParent = null;
            this.chkSmartIndent.BackColor = System.Drawing.Color.White;
            this.chkSmartIndent.CheckBoxManualWidth = 87;
            this.chkSmartIndent.Checked = false;
            this.chkSmartIndent.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkSmartIndent.Location = new System.Drawing.Point(0, 81);
            this.chkSmartIndent.Margin = new System.Windows.Forms.Padding(4);
            this.chkSmartIndent.MaximumSize = new System.Drawing.Size(0, 19);
            this.chkSmartIndent.MinimumSize = new System.Drawing.Size(0, 19);
            this.chkSmartIndent.Name = "chkSmartIndent";
            this.chkSmartIndent.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.chkSmartIndent.Size = new System.Drawing.Size(344, 19);
            this.chkSmartIndent.TabIndex = 324;
            this.chkSmartIndent.TextLeft = "Smart indent";
            this.chkSmartIndent.ToolTipVisible = true;
            // 
            // chkGeneralKeepEmptyLinesBeforeAfterScript
            // 
            this.chkGeneralKeepEmptyLinesBeforeAfterScript.AutoSize = false;
            this.chkGeneralKeepEmptyLinesBeforeAfterScript.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkGeneralKeepEmptyLinesBeforeAfterScript.AxParent = null;
            this.chkGeneralKeepEmptyLinesBeforeAfterScript.BackColor = System.Drawing.Color.White;
            this.chkGeneralKeepEmptyLinesBeforeAfterScript.CheckBoxManualWidth = 266;
            this.chkGeneralKeepEmptyLinesBeforeAfterScript.Checked = false;
            this.chkGeneralKeepEmptyLinesBeforeAfterScript.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkGeneralKeepEmptyLinesBeforeAfterScript.Location = new System.Drawing.Point(0, 397);
            this.chkGeneralKeepEmptyLinesBeforeAfterScript.Margin = new System.Windows.Forms.Padding(1);
            this.chkGeneralKeepEmptyLinesBeforeAfterScript.MaximumSize = new System.Drawing.Size(0, 19);
            this.chkGeneralKeepEmptyLinesBeforeAfterScript.MinimumSize = new System.Drawing.Size(246, 22);
            this.chkGeneralKeepEmptyLinesBeforeAfterScript.Name = "chkGeneralKeepEmptyLinesBeforeAfterScript";
            this.chkGeneralKeepEmptyLinesBeforeAfterScript.Padding = new System.Windows.Forms.Padding(20, 0, 0, 6);
            this.chkGeneralKeepEmptyLinesBeforeAfterScript.Size = new System.Drawing.Size(344, 22);
            this.chkGeneralKeepEmptyLinesBeforeAfterScript.TabIndex = 325;
            this.chkGeneralKeepEmptyLinesBeforeAfterScript.TextLeft = "Remove empty line(s) before and after the script";
            this.chkGeneralKeepEmptyLinesBeforeAfterScript.ToolTipVisible = true;
            // 
            // General
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.chkGeneralEncloseColumnsInBrackets);
            this.Controls.Add(this.chkGeneralEncloseIdentifiersInBrackets);
            this.Controls.Add(this.chkGeneralAlwaysUseStatementTerminator);
            this.Controls.Add(this.chkGeneralRemoveBracketsSystemName);
            this.Controls.Add(this.chkGeneralRemoveUnnecessaryBrackets);
            this.Controls.Add(this.lblGeneralMiscellaneous);
            this.Controls.Add(this.axSqlDataTypesIndentUpDown);
            this.Controls.Add(this.axRbSqlDataTypesAlignRight);
            this.Controls.Add(this.axRbSqlDataTypesAlignLeft);
            this.Controls.Add(this.axCbSqlDataTypesOnOff);
            this.Controls.Add(this.lblDataTpyes);
            this.Controls.Add(this.chkGeneralKeepEmptyLinesBeforeAfterScript);
            this.Controls.Add(this.chkGeneralInsertEmptyLineBeforeEachStatement);
            this.Controls.Add(this.rbtGeneralChangeSeveralEmptyLinesIntoOne);
            this.Controls.Add(this.chkGeneralKeepEmptyLinesBeforeEachStatement);
            this.Controls.Add(this.chkGeneralKeepEmptyLinesAroundComments);
            this.Controls.Add(this.rbtGeneralRemoveEmptyLines);
            this.Controls.Add(this.chkGeneralManageEmptyLines);
            this.Controls.Add(this.lblGeneralEmptyLines);
            this.Controls.Add(this.chkGeneralAddSpacesAfterCommas);
            this.Controls.Add(this.chkGeneralAddSpacesBeforeCommas);
            this.Controls.Add(this.chkGeneralAddSpacesAroundAssignmentOperators);
            this.Controls.Add(this.lblGeneralSpacing);
            this.Controls.Add(this.chkGeneralWrapLinesLongerThan);
            this.Controls.Add(this.lblWrapping);
            this.Controls.Add(this.chkSmartIndent);
            this.Controls.Add(this.lblTabsEqual);
            this.Controls.Add(this.rbtGeneralIndentUsingTabs);
            this.Controls.Add(this.rbtGeneralIndentUsingSpaces);
            this.Controls.Add(this.lblGeneralIndention);
            this.MinimumSize = new System.Drawing.Size(344, 665);
            this.Name = "General";
            this.Size = new System.Drawing.Size(344, 696);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion Private methods
    }
}
