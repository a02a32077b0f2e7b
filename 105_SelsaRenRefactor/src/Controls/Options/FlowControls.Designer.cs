using System.Windows.Forms;
using SelsaRen.Common.Formatting.UI.Controls;

namespace SelsaRen.Refactor.Controls.Options
{
    public class FlowControls : RefactorSettingsPanel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public FlowControls()
        {
            InitializeComponent();

            SetupTab();
        }

        /// <summary>
        /// Sets up parent-child controls hierarchy
        /// </summary>
        protected override void SetupHierarchy()
        {
            chkFlowPlaceWHENOnANewLine.AddChild(chkFlowPlaceWHENOnANewLineIndent);
            chkFlowPlaceTHENOnANewLine.AddChild(chkFlowPlaceTHENOnANewLineIndent);
            chkFlowPlaceELSEOnANewLine.AddChild(chkFlowPlaceELSEOnANewLineIndent);
        }

        protected override void SetupSiblings()
        {
        }

        /// <summary>
        /// Sets up tool tip texts
        /// </summary>
        protected override void SetToolTipsText()
        {
            // Flow Controls
            chkFlowPlaceWHENOnANewLine.ToolTipText = Properties.FormattingTooltips.FLOW_CONTROL_PLACE_WHEN_ON_NEW_LINE;
            chkFlowPlaceWHENOnANewLineIndent.ToolTipText = Properties.FormattingTooltips.FLOW_CONTROL_PLACE_WHEN_ON_NEW_LINE_INDENT_X_SPACES_TABS;
            chkFlowPlaceELSEOnANewLine.ToolTipText = Properties.FormattingTooltips.FLOW_CONTROL_PLACE_ELSE_ON_NEW_LINE;
            chkFlowPlaceELSEOnANewLineIndent.ToolTipText = Properties.FormattingTooltips.FLOW_CONTROL_PLACE_ELSE_ON_NEW_LINE_INDENT_X_SPACES_TABS;
            chkFlowPlaceTHENOnANewLine.ToolTipText = Properties.FormattingTooltips.FLOW_CONTROL_PLACE_THEN_ON_NEW_LINE;
            chkFlowPlaceTHENOnANewLineIndent.ToolTipText = Properties.FormattingTooltips.FLOW_CONTROL_PLACE_THEN_ON_NEW_LINE_INDENT_X_SPACES_TABS;
            chkFlowAlwaysUseBEInIF.ToolTipText = Properties.FormattingTooltips.FLOW_CONTROL_ALWAYS_USE_BEGIN_AND_IN_IF;
            chkFlowAlwaysUseBEInSP.ToolTipText = Properties.FormattingTooltips.FLOW_CONTROL_ALWAYS_USE_BEGIN_AND_IN_SP;
        }

        /// <summary>
        /// Fetches profile representing user formatting options
        /// </summary>
        /// <param name="fo">User format options object</param>
        public override void FetchProfile(SelsaRen.Common.Formatting.Formatting.FormattingOptions fo)
        {
            DeAssignCommonEvents(null);
            FormattingOptions = fo;

            chkFlowIndentWithinBeginEnd.Value = fo.KeywordsIndentWithinBeginEndSpaceCount;
            chkFlowIndentWithinBeginEnd.Checked = fo.KeywordsIndentWithinBeginEnd;

            chkFlowIndentBeginEnd.Value = fo.KeywordsIndentBeginEndSpaceCount;
            chkFlowIndentBeginEnd.Checked = fo.KeywordsIndentBeginEnd;

            chkFlowAlwaysUseBEInSP.Checked = fo.KeywordsAlwaysUseBeginAndEndInCreateProc;
            chkFlowAlwaysUseBEInIF.Checked = fo.KeywordsAlwaysUseBeginAndEndInIfStatement;

            chkFlowPlaceELSEOnANewLineIndent.Value = fo.KeywordsIndentElseSpaceCount;
            chkFlowPlaceELSEOnANewLineIndent.Checked = fo.KeywordsIndentElse;
            chkFlowPlaceELSEOnANewLine.Checked = fo.KeywordsPlaceElseOnNewLine;
            chkFlowPlaceTHENOnANewLineIndent.Value = fo.KeywordsIndentThenSpaceCount;
            chkFlowPlaceTHENOnANewLineIndent.Checked = fo.KeywordsIndentThen;
            chkFlowPlaceTHENOnANewLine.Checked = fo.KeywordsPlaceThenOnNewLine;
            chkFlowPlaceWHENOnANewLineIndent.Value = fo.KeywordsIndentWhenSpaceCount;
            chkFlowPlaceWHENOnANewLineIndent.Checked = fo.KeywordsIndentWhen;
            chkFlowPlaceWHENOnANewLine.Checked = fo.KeywordsPlaceWhenOnNewLine;

            chkFlowConditionBodyStatementIndent.Checked = fo.ConditionBodyStatementIndent;
            chkFlowConditionBodyStatementIndent.IntUpDown.Value = fo.ConditionBodyStatementIndentSize;
            chkFlowConditionBodyStatementIndent.ToolTipText = Properties.FormattingTooltips.FLOW_CONDITION_BODY_INDENT;

            AssignCommonEvents(null);
            base.OnSettingsChanged(new System.EventArgs());
        }

        /// <summary>
        /// Stores profile representing user formatting options
        /// </summary>
        /// <param name="fo">User format options object</param>
        public override void StoreProfile(ref SelsaRen.Common.Formatting.Formatting.FormattingOptions fo)
        {
            base.StoreProfile(ref fo);

            fo.KeywordsPlaceWhenOnNewLine = chkFlowPlaceWHENOnANewLine.Checked;
            fo.KeywordsIndentWhen = chkFlowPlaceWHENOnANewLineIndent.Checked;
            fo.KeywordsIndentWhenSpaceCount = chkFlowPlaceWHENOnANewLineIndent.Value;
            fo.KeywordsPlaceElseOnNewLine = chkFlowPlaceELSEOnANewLine.Checked;
            fo.KeywordsIndentElse = chkFlowPlaceELSEOnANewLineIndent.Checked;
            fo.KeywordsIndentElseSpaceCount = chkFlowPlaceELSEOnANewLineIndent.Value;
            fo.KeywordsPlaceThenOnNewLine = chkFlowPlaceTHENOnANewLine.Checked;
            fo.KeywordsIndentThen = chkFlowPlaceTHENOnANewLineIndent.Checked;
            fo.KeywordsIndentThenSpaceCount = chkFlowPlaceTHENOnANewLineIndent.Value;

            fo.KeywordsAlwaysUseBeginAndEndInIfStatement = chkFlowAlwaysUseBEInIF.Checked;
            fo.KeywordsAlwaysUseBeginAndEndInCreateProc = chkFlowAlwaysUseBEInSP.Checked;

            fo.KeywordsIndentBeginEnd = chkFlowIndentBeginEnd.Checked;
            fo.KeywordsIndentBeginEndSpaceCount = chkFlowIndentBeginEnd.Value;
            fo.KeywordsIndentWithinBeginEnd = chkFlowIndentWithinBeginEnd.Checked;
            fo.KeywordsIndentWithinBeginEndSpaceCount = chkFlowIndentWithinBeginEnd.Value;

            fo.ConditionBodyStatementIndent = chkFlowConditionBodyStatementIndent.Checked;
            fo.ConditionBodyStatementIndentSize = chkFlowConditionBodyStatementIndent.IntUpDown.Value;
        }

        /// <summary>
        /// Sets min/max values for multiple check boxes
        /// </summary>
        protected override void LoadMinMaxForNums()
        {
            chkFlowPlaceWHENOnANewLineIndent.Minimum = 0;
            chkFlowPlaceWHENOnANewLineIndent.Maximum = 20;
            chkFlowPlaceTHENOnANewLineIndent.Minimum = 0;
            chkFlowPlaceTHENOnANewLineIndent.Maximum = 20;
            chkFlowPlaceELSEOnANewLineIndent.Minimum = 0;
            chkFlowPlaceELSEOnANewLineIndent.Maximum = 20;
            chkFlowConditionBodyStatementIndent.IntUpDown.Minimum = 0;
            chkFlowConditionBodyStatementIndent.IntUpDown.Maximum = 20;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tablePanelFlowControl = new System.Windows.Forms.TableLayoutPanel();
            this.chkFlowConditionBodyStatementIndent = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBoxIntUpDown();
            this.chkFlowIndentWithinBeginEnd = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBoxIntUpDown();
            this.chkFlowIndentBeginEnd = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBoxIntUpDown();
            this.chkFlowAlwaysUseBEInSP = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBox();
            this.chkFlowAlwaysUseBEInIF = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBox();
            this.lblFlowControlsBeginAndEnd = new System.Windows.Forms.Label();
            this.chkFlowPlaceELSEOnANewLineIndent = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBoxIntUpDown();
            this.chkFlowPlaceELSEOnANewLine = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBox();
            this.chkFlowPlaceTHENOnANewLineIndent = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBoxIntUpDown();
            this.chkFlowPlaceTHENOnANewLine = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBox();
            this.chkFlowPlaceWHENOnANewLineIndent = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBoxIntUpDown();
            this.chkFlowPlaceWHENOnANewLine = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBox();
            this.lblFlowControlsConditionKeywords = new System.Windows.Forms.Label();
            this.tablePanelFlowControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // tablePanelFlowControl
            // 
            this.tablePanelFlowControl.ColumnCount = 4;
            this.tablePanelFlowControl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tablePanelFlowControl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tablePanelFlowControl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tablePanelFlowControl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tablePanelFlowControl.Controls.Add(this.chkFlowConditionBodyStatementIndent, 0, 13);
            this.tablePanelFlowControl.Controls.Add(this.chkFlowIndentWithinBeginEnd, 0, 12);
            this.tablePanelFlowControl.Controls.Add(this.chkFlowIndentBeginEnd, 0, 11);
            this.tablePanelFlowControl.Controls.Add(this.chkFlowAlwaysUseBEInSP, 0, 10);
            this.tablePanelFlowControl.Controls.Add(this.chkFlowAlwaysUseBEInIF, 0, 9);
            this.tablePanelFlowControl.Controls.Add(this.lblFlowControlsBeginAndEnd, 0, 8);
            this.tablePanelFlowControl.Controls.Add(this.chkFlowPlaceELSEOnANewLineIndent, 1, 6);
            this.tablePanelFlowControl.Controls.Add(this.chkFlowPlaceELSEOnANewLine, 0, 5);
            this.tablePanelFlowControl.Controls.Add(this.chkFlowPlaceTHENOnANewLineIndent, 1, 4);
            this.tablePanelFlowControl.Controls.Add(this.chkFlowPlaceTHENOnANewLine, 0, 3);
            this.tablePanelFlowControl.Controls.Add(this.chkFlowPlaceWHENOnANewLineIndent, 1, 2);
            this.tablePanelFlowControl.Controls.Add(this.chkFlowPlaceWHENOnANewLine, 0, 1);
            this.tablePanelFlowControl.Controls.Add(this.lblFlowControlsConditionKeywords, 0, 0);
            this.tablePanelFlowControl.Location = new System.Drawing.Point(0, 0);
            this.tablePanelFlowControl.Name = "tablePanelFlowControl";
            this.tablePanelFlowControl.RowCount = 14;
            this.tablePanelFlowControl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tablePanelFlowControl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tablePanelFlowControl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tablePanelFlowControl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tablePanelFlowControl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tablePanelFlowControl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tablePanelFlowControl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tablePanelFlowControl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 9F));
            this.tablePanelFlowControl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tablePanelFlowControl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tablePanelFlowControl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tablePanelFlowControl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tablePanelFlowControl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tablePanelFlowControl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tablePanelFlowControl.Size = new System.Drawing.Size(403, 350);
            this.tablePanelFlowControl.TabIndex = 346;
            // 
            // chkFlowConditionBodyStatementIndent
            // 
            this.chkFlowConditionBodyStatementIndent.AutoSize = false;
            this.chkFlowConditionBodyStatementIndent.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkFlowConditionBodyStatementIndent.AxParent = null;
            this.chkFlowConditionBodyStatementIndent.BackColor = System.Drawing.Color.White;
            this.chkFlowConditionBodyStatementIndent.CheckBoxManualWidth = 211;
            this.chkFlowConditionBodyStatementIndent.Checked = false;
            this.tablePanelFlowControl.SetColumnSpan(this.chkFlowConditionBodyStatementIndent, 4);
            this.chkFlowConditionBodyStatementIndent.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.chkFlowConditionBodyStatementIndent.IntUpDownWidth = 43;
            this.chkFlowConditionBodyStatementIndent.Location = new System.Drawing.Point(1, 280);
            this.chkFlowConditionBodyStatementIndent.Margin = new System.Windows.Forms.Padding(1);
            this.chkFlowConditionBodyStatementIndent.MaximumSize = new System.Drawing.Size(0, 22);
            this.chkFlowConditionBodyStatementIndent.MinimumSize = new System.Drawing.Size(350, 22);
            this.chkFlowConditionBodyStatementIndent.Name = "chkFlowConditionBodyStatementIndent";
            this.chkFlowConditionBodyStatementIndent.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.chkFlowConditionBodyStatementIndent.Size = new System.Drawing.Size(350, 22);
            this.chkFlowConditionBodyStatementIndent.TabIndex = 353;
            this.chkFlowConditionBodyStatementIndent.TextLeft = "Indent condition body statement";
            this.chkFlowConditionBodyStatementIndent.TextRight = "spaces";
            this.chkFlowConditionBodyStatementIndent.ToolTipText = "Indent condition body statement";
            this.chkFlowConditionBodyStatementIndent.ToolTipVisible = true;
            this.chkFlowConditionBodyStatementIndent.Value = 4;
            // 
            // chkFlowIndentWithinBeginEnd
            // 
            this.chkFlowIndentWithinBeginEnd.AutoSize = false;
            this.chkFlowIndentWithinBeginEnd.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkFlowIndentWithinBeginEnd.AxParent = null;
            this.chkFlowIndentWithinBeginEnd.BackColor = System.Drawing.Color.White;
            this.chkFlowIndentWithinBeginEnd.CheckBoxManualWidth = 258;
            this.chkFlowIndentWithinBeginEnd.Checked = false;
            this.tablePanelFlowControl.SetColumnSpan(this.chkFlowIndentWithinBeginEnd, 4);
            this.chkFlowIndentWithinBeginEnd.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkFlowIndentWithinBeginEnd.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.chkFlowIndentWithinBeginEnd.IntUpDownWidth = 43;
            this.chkFlowIndentWithinBeginEnd.Location = new System.Drawing.Point(1, 258);
            this.chkFlowIndentWithinBeginEnd.Margin = new System.Windows.Forms.Padding(1);
            this.chkFlowIndentWithinBeginEnd.MaximumSize = new System.Drawing.Size(373, 22);
            this.chkFlowIndentWithinBeginEnd.MinimumSize = new System.Drawing.Size(373, 22);
            this.chkFlowIndentWithinBeginEnd.Name = "chkFlowIndentWithinBeginEnd";
            this.chkFlowIndentWithinBeginEnd.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.chkFlowIndentWithinBeginEnd.Size = new System.Drawing.Size(373, 22);
            this.chkFlowIndentWithinBeginEnd.TabIndex = 352;
            this.chkFlowIndentWithinBeginEnd.TextLeft = "Indent code within BEGIN and END blocks";
            this.chkFlowIndentWithinBeginEnd.TextRight = "spaces";
            this.chkFlowIndentWithinBeginEnd.ToolTipText = "Indents the code within BEGIN and END keywords by <x> spaces/tabs from the beginni" +
    "ng of the statement";
            this.chkFlowIndentWithinBeginEnd.ToolTipVisible = true;
            this.chkFlowIndentWithinBeginEnd.Value = 4;
            // 
            // chkFlowIndentBeginEnd
            // 
            this.chkFlowIndentBeginEnd.AutoSize = false;
            this.chkFlowIndentBeginEnd.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkFlowIndentBeginEnd.AxParent = null;
            this.chkFlowIndentBeginEnd.BackColor = System.Drawing.Color.White;
            this.chkFlowIndentBeginEnd.CheckBoxManualWidth = 194;
            this.chkFlowIndentBeginEnd.Checked = false;
            this.tablePanelFlowControl.SetColumnSpan(this.chkFlowIndentBeginEnd, 4);
            this.chkFlowIndentBeginEnd.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkFlowIndentBeginEnd.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.chkFlowIndentBeginEnd.IntUpDownWidth = 43;
            this.chkFlowIndentBeginEnd.Location = new System.Drawing.Point(1, 236);
            this.chkFlowIndentBeginEnd.Margin = new System.Windows.Forms.Padding(1);
            this.chkFlowIndentBeginEnd.MaximumSize = new System.Drawing.Size(308, 22);
            this.chkFlowIndentBeginEnd.MinimumSize = new System.Drawing.Size(308, 22);
            this.chkFlowIndentBeginEnd.Name = "chkFlowIndentBeginEnd";
            this.chkFlowIndentBeginEnd.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.chkFlowIndentBeginEnd.Size = new System.Drawing.Size(308, 22);
            this.chkFlowIndentBeginEnd.TabIndex = 351;
            this.chkFlowIndentBeginEnd.TextLeft = "Indent BEGIN and END blocks";
            this.chkFlowIndentBeginEnd.TextRight = "spaces";
            this.chkFlowIndentBeginEnd.ToolTipText = "Indents a BEGIN and END keywords and the code within them by <x> spaces/tabs from" +
    " the beginning of the statement";
            this.chkFlowIndentBeginEnd.ToolTipVisible = true;
            this.chkFlowIndentBeginEnd.Value = 4;
            // 
            // chkFlowAlwaysUseBEInSP
            // 
            this.chkFlowAlwaysUseBEInSP.AutoSize = false;
            this.chkFlowAlwaysUseBEInSP.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkFlowAlwaysUseBEInSP.AxParent = null;
            this.chkFlowAlwaysUseBEInSP.BackColor = System.Drawing.Color.White;
            this.chkFlowAlwaysUseBEInSP.CheckBoxManualWidth = 270;
            this.chkFlowAlwaysUseBEInSP.Checked = false;
            this.tablePanelFlowControl.SetColumnSpan(this.chkFlowAlwaysUseBEInSP, 4);
            this.chkFlowAlwaysUseBEInSP.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkFlowAlwaysUseBEInSP.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.chkFlowAlwaysUseBEInSP.Location = new System.Drawing.Point(1, 214);
            this.chkFlowAlwaysUseBEInSP.Margin = new System.Windows.Forms.Padding(1);
            this.chkFlowAlwaysUseBEInSP.MaximumSize = new System.Drawing.Size(0, 26);
            this.chkFlowAlwaysUseBEInSP.MinimumSize = new System.Drawing.Size(292, 22);
            this.chkFlowAlwaysUseBEInSP.Name = "chkFlowAlwaysUseBEInSP";
            this.chkFlowAlwaysUseBEInSP.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.chkFlowAlwaysUseBEInSP.Size = new System.Drawing.Size(401, 22);
            this.chkFlowAlwaysUseBEInSP.TabIndex = 350;
            this.chkFlowAlwaysUseBEInSP.TextLeft = "Always use BEGIN and END in stored procedures";
            this.chkFlowAlwaysUseBEInSP.ToolTipText = "Adds BEGIN and END to all stored procedure statements, if they don\'t exist";
            this.chkFlowAlwaysUseBEInSP.ToolTipVisible = true;
            // 
            // chkFlowAlwaysUseBEInIF
            // 
            this.chkFlowAlwaysUseBEInIF.AutoSize = false;
            this.chkFlowAlwaysUseBEInIF.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkFlowAlwaysUseBEInIF.AxParent = null;
            this.chkFlowAlwaysUseBEInIF.BackColor = System.Drawing.Color.White;
            this.chkFlowAlwaysUseBEInIF.CheckBoxManualWidth = 244;
            this.chkFlowAlwaysUseBEInIF.Checked = false;
            this.tablePanelFlowControl.SetColumnSpan(this.chkFlowAlwaysUseBEInIF, 4);
            this.chkFlowAlwaysUseBEInIF.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkFlowAlwaysUseBEInIF.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.chkFlowAlwaysUseBEInIF.Location = new System.Drawing.Point(1, 192);
            this.chkFlowAlwaysUseBEInIF.Margin = new System.Windows.Forms.Padding(1);
            this.chkFlowAlwaysUseBEInIF.MaximumSize = new System.Drawing.Size(0, 26);
            this.chkFlowAlwaysUseBEInIF.MinimumSize = new System.Drawing.Size(266, 22);
            this.chkFlowAlwaysUseBEInIF.Name = "chkFlowAlwaysUseBEInIF";
            this.chkFlowAlwaysUseBEInIF.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.chkFlowAlwaysUseBEInIF.Size = new System.Drawing.Size(401, 22);
            this.chkFlowAlwaysUseBEInIF.TabIndex = 349;
            this.chkFlowAlwaysUseBEInIF.TextLeft = "Always use BEGIN and END in IF statements";
            this.chkFlowAlwaysUseBEInIF.ToolTipText = "Adds BEGIN and END to all IF statements, if they don\'t exist";
            this.chkFlowAlwaysUseBEInIF.ToolTipVisible = true;
            // 
            // lblFlowControlsBeginAndEnd
            // 
            this.lblFlowControlsBeginAndEnd.AutoSize = true;
            this.lblFlowControlsBeginAndEnd.BackColor = System.Drawing.Color.Transparent;
            this.tablePanelFlowControl.SetColumnSpan(this.lblFlowControlsBeginAndEnd, 4);
            this.lblFlowControlsBeginAndEnd.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblFlowControlsBeginAndEnd.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblFlowControlsBeginAndEnd.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lblFlowControlsBeginAndEnd.Location = new System.Drawing.Point(1, 167);
            this.lblFlowControlsBeginAndEnd.Margin = new System.Windows.Forms.Padding(1);
            this.lblFlowControlsBeginAndEnd.Name = "lblFlowControlsBeginAndEnd";
            this.lblFlowControlsBeginAndEnd.Size = new System.Drawing.Size(401, 21);
            this.lblFlowControlsBeginAndEnd.TabIndex = 348;
            this.lblFlowControlsBeginAndEnd.Text = "BEGIN and END";
            // 
            // chkFlowPlaceELSEOnANewLineIndent
            // 
            this.chkFlowPlaceELSEOnANewLineIndent.AutoSize = false;
            this.chkFlowPlaceELSEOnANewLineIndent.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkFlowPlaceELSEOnANewLineIndent.AxParent = null;
            this.chkFlowPlaceELSEOnANewLineIndent.BackColor = System.Drawing.Color.White;
            this.chkFlowPlaceELSEOnANewLineIndent.CheckBoxManualWidth = 75;
            this.chkFlowPlaceELSEOnANewLineIndent.Checked = false;
            this.tablePanelFlowControl.SetColumnSpan(this.chkFlowPlaceELSEOnANewLineIndent, 3);
            this.chkFlowPlaceELSEOnANewLineIndent.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkFlowPlaceELSEOnANewLineIndent.IntUpDownWidth = 43;
            this.chkFlowPlaceELSEOnANewLineIndent.Location = new System.Drawing.Point(21, 136);
            this.chkFlowPlaceELSEOnANewLineIndent.Margin = new System.Windows.Forms.Padding(1);
            this.chkFlowPlaceELSEOnANewLineIndent.MaximumSize = new System.Drawing.Size(202, 22);
            this.chkFlowPlaceELSEOnANewLineIndent.MinimumSize = new System.Drawing.Size(202, 22);
            this.chkFlowPlaceELSEOnANewLineIndent.Name = "chkFlowPlaceELSEOnANewLineIndent";
            this.chkFlowPlaceELSEOnANewLineIndent.Padding = new System.Windows.Forms.Padding(40, 0, 0, 0);
            this.chkFlowPlaceELSEOnANewLineIndent.Size = new System.Drawing.Size(202, 22);
            this.chkFlowPlaceELSEOnANewLineIndent.TabIndex = 347;
            this.chkFlowPlaceELSEOnANewLineIndent.TextLeft = "Indent";
            this.chkFlowPlaceELSEOnANewLineIndent.TextRight = "spaces";
            this.chkFlowPlaceELSEOnANewLineIndent.ToolTipVisible = true;
            this.chkFlowPlaceELSEOnANewLineIndent.Value = 4;
            // 
            // chkFlowPlaceELSEOnANewLine
            // 
            this.chkFlowPlaceELSEOnANewLine.AutoSize = false;
            this.chkFlowPlaceELSEOnANewLine.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkFlowPlaceELSEOnANewLine.AxParent = null;
            this.chkFlowPlaceELSEOnANewLine.BackColor = System.Drawing.Color.White;
            this.chkFlowPlaceELSEOnANewLine.CheckBoxManualWidth = 146;
            this.chkFlowPlaceELSEOnANewLine.Checked = false;
            this.tablePanelFlowControl.SetColumnSpan(this.chkFlowPlaceELSEOnANewLine, 4);
            this.chkFlowPlaceELSEOnANewLine.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkFlowPlaceELSEOnANewLine.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.chkFlowPlaceELSEOnANewLine.Location = new System.Drawing.Point(1, 114);
            this.chkFlowPlaceELSEOnANewLine.Margin = new System.Windows.Forms.Padding(1);
            this.chkFlowPlaceELSEOnANewLine.MaximumSize = new System.Drawing.Size(0, 19);
            this.chkFlowPlaceELSEOnANewLine.MinimumSize = new System.Drawing.Size(168, 22);
            this.chkFlowPlaceELSEOnANewLine.Name = "chkFlowPlaceELSEOnANewLine";
            this.chkFlowPlaceELSEOnANewLine.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.chkFlowPlaceELSEOnANewLine.Size = new System.Drawing.Size(401, 22);
            this.chkFlowPlaceELSEOnANewLine.TabIndex = 346;
            this.chkFlowPlaceELSEOnANewLine.TextLeft = "Place ELSE on a new line";
            this.chkFlowPlaceELSEOnANewLine.ToolTipText = null;
            this.chkFlowPlaceELSEOnANewLine.ToolTipVisible = true;
            // 
            // chkFlowPlaceTHENOnANewLineIndent
            // 
            this.chkFlowPlaceTHENOnANewLineIndent.AutoSize = false;
            this.chkFlowPlaceTHENOnANewLineIndent.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkFlowPlaceTHENOnANewLineIndent.AxParent = null;
            this.chkFlowPlaceTHENOnANewLineIndent.BackColor = System.Drawing.Color.White;
            this.chkFlowPlaceTHENOnANewLineIndent.CheckBoxManualWidth = 75;
            this.chkFlowPlaceTHENOnANewLineIndent.Checked = false;
            this.tablePanelFlowControl.SetColumnSpan(this.chkFlowPlaceTHENOnANewLineIndent, 3);
            this.chkFlowPlaceTHENOnANewLineIndent.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkFlowPlaceTHENOnANewLineIndent.IntUpDownWidth = 43;
            this.chkFlowPlaceTHENOnANewLineIndent.Location = new System.Drawing.Point(21, 92);
            this.chkFlowPlaceTHENOnANewLineIndent.Margin = new System.Windows.Forms.Padding(1);
            this.chkFlowPlaceTHENOnANewLineIndent.MaximumSize = new System.Drawing.Size(202, 22);
            this.chkFlowPlaceTHENOnANewLineIndent.MinimumSize = new System.Drawing.Size(202, 22);
            this.chkFlowPlaceTHENOnANewLineIndent.Name = "chkFlowPlaceTHENOnANewLineIndent";
            this.chkFlowPlaceTHENOnANewLineIndent.Padding = new System.Windows.Forms.Padding(40, 0, 0, 0);
            this.chkFlowPlaceTHENOnANewLineIndent.Size = new System.Drawing.Size(202, 22);
            this.chkFlowPlaceTHENOnANewLineIndent.TabIndex = 345;
            this.chkFlowPlaceTHENOnANewLineIndent.TextLeft = "Indent";
            this.chkFlowPlaceTHENOnANewLineIndent.TextRight = "spaces";
            this.chkFlowPlaceTHENOnANewLineIndent.ToolTipVisible = true;
            this.chkFlowPlaceTHENOnANewLineIndent.Value = 4;
            // 
            // chkFlowPlaceTHENOnANewLine
            // 
            this.chkFlowPlaceTHENOnANewLine.AutoSize = false;
            this.chkFlowPlaceTHENOnANewLine.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkFlowPlaceTHENOnANewLine.AxParent = null;
            this.chkFlowPlaceTHENOnANewLine.BackColor = System.Drawing.Color.White;
            this.chkFlowPlaceTHENOnANewLine.CheckBoxManualWidth = 150;
            this.chkFlowPlaceTHENOnANewLine.Checked = false;
            this.tablePanelFlowControl.SetColumnSpan(this.chkFlowPlaceTHENOnANewLine, 4);
            this.chkFlowPlaceTHENOnANewLine.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkFlowPlaceTHENOnANewLine.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.chkFlowPlaceTHENOnANewLine.Location = new System.Drawing.Point(1, 70);
            this.chkFlowPlaceTHENOnANewLine.Margin = new System.Windows.Forms.Padding(1);
            this.chkFlowPlaceTHENOnANewLine.MaximumSize = new System.Drawing.Size(0, 19);
            this.chkFlowPlaceTHENOnANewLine.MinimumSize = new System.Drawing.Size(172, 22);
            this.chkFlowPlaceTHENOnANewLine.Name = "chkFlowPlaceTHENOnANewLine";
            this.chkFlowPlaceTHENOnANewLine.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.chkFlowPlaceTHENOnANewLine.Size = new System.Drawing.Size(401, 22);
            this.chkFlowPlaceTHENOnANewLine.TabIndex = 344;
            this.chkFlowPlaceTHENOnANewLine.TextLeft = "Place THEN on a new line";
            this.chkFlowPlaceTHENOnANewLine.ToolTipText = null;
            this.chkFlowPlaceTHENOnANewLine.ToolTipVisible = true;
            // 
            // chkFlowPlaceWHENOnANewLineIndent
            // 
            this.chkFlowPlaceWHENOnANewLineIndent.AutoSize = false;
            this.chkFlowPlaceWHENOnANewLineIndent.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkFlowPlaceWHENOnANewLineIndent.AxParent = null;
            this.chkFlowPlaceWHENOnANewLineIndent.BackColor = System.Drawing.Color.White;
            this.chkFlowPlaceWHENOnANewLineIndent.CheckBoxManualWidth = 75;
            this.chkFlowPlaceWHENOnANewLineIndent.Checked = false;
            this.tablePanelFlowControl.SetColumnSpan(this.chkFlowPlaceWHENOnANewLineIndent, 3);
            this.chkFlowPlaceWHENOnANewLineIndent.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkFlowPlaceWHENOnANewLineIndent.IntUpDownWidth = 43;
            this.chkFlowPlaceWHENOnANewLineIndent.Location = new System.Drawing.Point(21, 48);
            this.chkFlowPlaceWHENOnANewLineIndent.Margin = new System.Windows.Forms.Padding(1);
            this.chkFlowPlaceWHENOnANewLineIndent.MaximumSize = new System.Drawing.Size(202, 22);
            this.chkFlowPlaceWHENOnANewLineIndent.MinimumSize = new System.Drawing.Size(202, 22);
            this.chkFlowPlaceWHENOnANewLineIndent.Name = "chkFlowPlaceWHENOnANewLineIndent";
            this.chkFlowPlaceWHENOnANewLineIndent.Padding = new System.Windows.Forms.Padding(40, 0, 0, 0);
            this.chkFlowPlaceWHENOnANewLineIndent.Size = new System.Drawing.Size(202, 22);
            this.chkFlowPlaceWHENOnANewLineIndent.TabIndex = 343;
            this.chkFlowPlaceWHENOnANewLineIndent.TextLeft = "Indent";
            this.chkFlowPlaceWHENOnANewLineIndent.TextRight = "spaces";
            this.chkFlowPlaceWHENOnANewLineIndent.ToolTipVisible = true;
            this.chkFlowPlaceWHENOnANewLineIndent.Value = 4;
            // 
            // chkFlowPlaceWHENOnANewLine
            // 
            this.chkFlowPlaceWHENOnANewLine.AutoSize = false;
            this.chkFlowPlaceWHENOnANewLine.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkFlowPlaceWHENOnANewLine.AxParent = null;
            this.chkFlowPlaceWHENOnANewLine.BackColor = System.Drawing.Color.White;
            this.chkFlowPlaceWHENOnANewLine.CheckBoxManualWidth = 156;
            this.chkFlowPlaceWHENOnANewLine.Checked = false;
            this.tablePanelFlowControl.SetColumnSpan(this.chkFlowPlaceWHENOnANewLine, 4);
            this.chkFlowPlaceWHENOnANewLine.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkFlowPlaceWHENOnANewLine.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.chkFlowPlaceWHENOnANewLine.Location = new System.Drawing.Point(1, 26);
            this.chkFlowPlaceWHENOnANewLine.Margin = new System.Windows.Forms.Padding(1);
            this.chkFlowPlaceWHENOnANewLine.MaximumSize = new System.Drawing.Size(0, 19);
            this.chkFlowPlaceWHENOnANewLine.MinimumSize = new System.Drawing.Size(178, 22);
            this.chkFlowPlaceWHENOnANewLine.Name = "chkFlowPlaceWHENOnANewLine";
            this.chkFlowPlaceWHENOnANewLine.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.chkFlowPlaceWHENOnANewLine.Size = new System.Drawing.Size(401, 22);
            this.chkFlowPlaceWHENOnANewLine.TabIndex = 342;
            this.chkFlowPlaceWHENOnANewLine.TextLeft = "Place WHEN on a new line";
            this.chkFlowPlaceWHENOnANewLine.ToolTipText = null;
            this.chkFlowPlaceWHENOnANewLine.ToolTipVisible = true;
            // 
            // lblFlowControlsConditionKeywords
            // 
            this.lblFlowControlsConditionKeywords.AutoSize = true;
            this.lblFlowControlsConditionKeywords.BackColor = System.Drawing.Color.Transparent;
            this.tablePanelFlowControl.SetColumnSpan(this.lblFlowControlsConditionKeywords, 4);
            this.lblFlowControlsConditionKeywords.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblFlowControlsConditionKeywords.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblFlowControlsConditionKeywords.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lblFlowControlsConditionKeywords.Location = new System.Drawing.Point(1, 1);
            this.lblFlowControlsConditionKeywords.Margin = new System.Windows.Forms.Padding(1);
            this.lblFlowControlsConditionKeywords.Name = "lblFlowControlsConditionKeywords";
            this.lblFlowControlsConditionKeywords.Size = new System.Drawing.Size(401, 21);
            this.lblFlowControlsConditionKeywords.TabIndex = 341;
            this.lblFlowControlsConditionKeywords.Text = "Condition keywords";
            // 
            // FlowControls
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tablePanelFlowControl);
            this.Name = "FlowControls";
            this.Size = new System.Drawing.Size(915, 370);
            this.tablePanelFlowControl.ResumeLayout(false);
            this.tablePanelFlowControl.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private TableLayoutPanel tablePanelFlowControl;
        private AxCheckBoxIntUpDown chkFlowConditionBodyStatementIndent;
        private AxCheckBoxIntUpDown chkFlowIndentWithinBeginEnd;
        private AxCheckBoxIntUpDown chkFlowIndentBeginEnd;
        private AxCheckBox chkFlowAlwaysUseBEInSP;
        private AxCheckBox chkFlowAlwaysUseBEInIF;
        private Label lblFlowControlsBeginAndEnd;
        private AxCheckBoxIntUpDown chkFlowPlaceELSEOnANewLineIndent;
        private AxCheckBox chkFlowPlaceELSEOnANewLine;
        private AxCheckBoxIntUpDown chkFlowPlaceTHENOnANewLineIndent;
        private AxCheckBox chkFlowPlaceTHENOnANewLine;
        private AxCheckBoxIntUpDown chkFlowPlaceWHENOnANewLineIndent;
        private AxCheckBox chkFlowPlaceWHENOnANewLine;
        private Label lblFlowControlsConditionKeywords;
    }
}
