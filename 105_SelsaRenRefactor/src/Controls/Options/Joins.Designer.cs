namespace SelsaRen.Refactor.Controls.Options
{
    partial class Joins
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tablePanelJoins = new System.Windows.Forms.TableLayoutPanel();
            this.chkJoinsPlaceNestedJoinOperationsOnSeparateLinesIndent = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBoxIntUpDown();
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithFirstTable = new SelsaRen.Common.Formatting.UI.Controls.AxRadioButton();
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithJoin = new SelsaRen.Common.Formatting.UI.Controls.AxRadioButton();
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithPreviousKeyword = new SelsaRen.Common.Formatting.UI.Controls.AxRadioButton();
            this.chkJoinsPlaceNestedJoinOperationsOnSeparateLines = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBox();
            this.chkJoinsPlaceOnOnNewLineIndent = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBoxIntUpDown();
            this.rbtJoinsPlaceOnOnNewLineAlignWithFirstTable = new SelsaRen.Common.Formatting.UI.Controls.AxRadioButton();
            this.rbtJoinsPlaceOnOnNewLineAlignWithJoin = new SelsaRen.Common.Formatting.UI.Controls.AxRadioButton();
            this.rbtJoinsAlignOnKeywordWithFromKeyword = new SelsaRen.Common.Formatting.UI.Controls.AxRadioButton();
            this.chkJoinsPlaceOnOnNewLine = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBox();
            this.chkJoinsPlaceJoinedObjOnNewLineIndent = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBoxIntUpDown();
            this.chkJoinsPlaceJoinedObjOnNewLine = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBox();
            this.chkJoinsPlaceJoinKeywordOnNewLineIndent = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBoxIntUpDown();
            this.rbtJoinsAlignJoinKeywordWithTable = new SelsaRen.Common.Formatting.UI.Controls.AxRadioButton();
            this.rbtJoinsAlignJoinKeywordWithFromKeyword = new SelsaRen.Common.Formatting.UI.Controls.AxRadioButton();
            this.chkJoinsPlaceJoinKeywordOnNewLine = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBox();
            this.rbtJoinsPlaceJoinIndent = new SelsaRen.Common.Formatting.UI.Controls.AxRadioButtonIntUpDown();
            this.rbtJoinsPlaceJoinAlign = new SelsaRen.Common.Formatting.UI.Controls.AxRadioButton();
            this.chkJoinsMoveJoinToNewLine = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBox();
            this.chkJoinsOnlyFormatLongerThan = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBoxIntUpDown();
            this.chkJoinsFormatJoins = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBox();
            this.lblJoinsJoins = new System.Windows.Forms.Label();
            this.tablePanelJoins.SuspendLayout();
            this.SuspendLayout();
            // 
            // tablePanelJoins
            // 
            this.tablePanelJoins.ColumnCount = 4;
            this.tablePanelJoins.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tablePanelJoins.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tablePanelJoins.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tablePanelJoins.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tablePanelJoins.Controls.Add(this.chkJoinsPlaceNestedJoinOperationsOnSeparateLinesIndent, 2, 21);
            this.tablePanelJoins.Controls.Add(this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithFirstTable, 2, 20);
            this.tablePanelJoins.Controls.Add(this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithJoin, 2, 19);
            this.tablePanelJoins.Controls.Add(this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithPreviousKeyword, 2, 18);
            this.tablePanelJoins.Controls.Add(this.chkJoinsPlaceNestedJoinOperationsOnSeparateLines, 1, 17);
            this.tablePanelJoins.Controls.Add(this.chkJoinsPlaceOnOnNewLineIndent, 2, 16);
            this.tablePanelJoins.Controls.Add(this.rbtJoinsPlaceOnOnNewLineAlignWithFirstTable, 1, 15);
            this.tablePanelJoins.Controls.Add(this.rbtJoinsPlaceOnOnNewLineAlignWithJoin, 1, 14);
            this.tablePanelJoins.Controls.Add(this.rbtJoinsAlignOnKeywordWithFromKeyword, 1, 13);
            this.tablePanelJoins.Controls.Add(this.chkJoinsPlaceOnOnNewLine, 0, 12);
            this.tablePanelJoins.Controls.Add(this.chkJoinsPlaceJoinedObjOnNewLineIndent, 2, 11);
            this.tablePanelJoins.Controls.Add(this.chkJoinsPlaceJoinedObjOnNewLine, 1, 10);
            this.tablePanelJoins.Controls.Add(this.chkJoinsPlaceJoinKeywordOnNewLineIndent, 2, 9);
            this.tablePanelJoins.Controls.Add(this.rbtJoinsAlignJoinKeywordWithTable, 2, 8);
            this.tablePanelJoins.Controls.Add(this.rbtJoinsAlignJoinKeywordWithFromKeyword, 2, 7);
            this.tablePanelJoins.Controls.Add(this.chkJoinsPlaceJoinKeywordOnNewLine, 1, 6);
            this.tablePanelJoins.Controls.Add(this.rbtJoinsPlaceJoinIndent, 0, 5);
            this.tablePanelJoins.Controls.Add(this.rbtJoinsPlaceJoinAlign, 2, 4);
            this.tablePanelJoins.Controls.Add(this.chkJoinsMoveJoinToNewLine, 1, 3);
            this.tablePanelJoins.Controls.Add(this.chkJoinsOnlyFormatLongerThan, 1, 2);
            this.tablePanelJoins.Controls.Add(this.chkJoinsFormatJoins, 0, 1);
            this.tablePanelJoins.Controls.Add(this.lblJoinsJoins, 0, 0);
            this.tablePanelJoins.Location = new System.Drawing.Point(0, 0);
            this.tablePanelJoins.Name = "tablePanelJoins";
            this.tablePanelJoins.RowCount = 22;
            this.tablePanelJoins.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tablePanelJoins.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tablePanelJoins.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tablePanelJoins.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tablePanelJoins.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.tablePanelJoins.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tablePanelJoins.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tablePanelJoins.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.tablePanelJoins.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.tablePanelJoins.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tablePanelJoins.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tablePanelJoins.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tablePanelJoins.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tablePanelJoins.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.tablePanelJoins.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.tablePanelJoins.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.tablePanelJoins.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tablePanelJoins.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tablePanelJoins.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.tablePanelJoins.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.tablePanelJoins.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.tablePanelJoins.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tablePanelJoins.Size = new System.Drawing.Size(407, 484);
            this.tablePanelJoins.TabIndex = 243;
            // 
            // chkJoinsPlaceNestedJoinOperationsOnSeparateLinesIndent
            // 
            this.chkJoinsPlaceNestedJoinOperationsOnSeparateLinesIndent.AutoSize = false;
            this.chkJoinsPlaceNestedJoinOperationsOnSeparateLinesIndent.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkJoinsPlaceNestedJoinOperationsOnSeparateLinesIndent.AxParent = null;
            this.chkJoinsPlaceNestedJoinOperationsOnSeparateLinesIndent.BackColor = System.Drawing.Color.White;
            this.chkJoinsPlaceNestedJoinOperationsOnSeparateLinesIndent.CheckBoxManualWidth = 75;
            this.chkJoinsPlaceNestedJoinOperationsOnSeparateLinesIndent.Checked = false;
            this.tablePanelJoins.SetColumnSpan(this.chkJoinsPlaceNestedJoinOperationsOnSeparateLinesIndent, 2);
            this.chkJoinsPlaceNestedJoinOperationsOnSeparateLinesIndent.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkJoinsPlaceNestedJoinOperationsOnSeparateLinesIndent.IntUpDownWidth = 43;
            this.chkJoinsPlaceNestedJoinOperationsOnSeparateLinesIndent.Location = new System.Drawing.Point(41, 421);
            this.chkJoinsPlaceNestedJoinOperationsOnSeparateLinesIndent.Margin = new System.Windows.Forms.Padding(1);
            this.chkJoinsPlaceNestedJoinOperationsOnSeparateLinesIndent.MaximumSize = new System.Drawing.Size(0, 22);
            this.chkJoinsPlaceNestedJoinOperationsOnSeparateLinesIndent.MinimumSize = new System.Drawing.Size(250, 22);
            this.chkJoinsPlaceNestedJoinOperationsOnSeparateLinesIndent.Name = "chkJoinsPlaceNestedJoinOperationsOnSeparateLinesIndent";
            this.chkJoinsPlaceNestedJoinOperationsOnSeparateLinesIndent.Padding = new System.Windows.Forms.Padding(60, 0, 0, 0);
            this.chkJoinsPlaceNestedJoinOperationsOnSeparateLinesIndent.Size = new System.Drawing.Size(380, 22);
            this.chkJoinsPlaceNestedJoinOperationsOnSeparateLinesIndent.TabIndex = 249;
            this.chkJoinsPlaceNestedJoinOperationsOnSeparateLinesIndent.TextLeft = "Indent";
            this.chkJoinsPlaceNestedJoinOperationsOnSeparateLinesIndent.TextRight = "spaces";
            this.chkJoinsPlaceNestedJoinOperationsOnSeparateLinesIndent.ToolTipVisible = true;
            this.chkJoinsPlaceNestedJoinOperationsOnSeparateLinesIndent.Value = 4;
            // 
            // rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithFirstTable
            // 
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithFirstTable.AutoSize = false;
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithFirstTable.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithFirstTable.AxParent = null;
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithFirstTable.BackColor = System.Drawing.Color.White;
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithFirstTable.Checked = false;
            this.tablePanelJoins.SetColumnSpan(this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithFirstTable, 2);
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithFirstTable.Dock = System.Windows.Forms.DockStyle.Top;
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithFirstTable.Location = new System.Drawing.Point(41, 404);
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithFirstTable.Margin = new System.Windows.Forms.Padding(1);
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithFirstTable.MaximumSize = new System.Drawing.Size(0, 17);
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithFirstTable.MinimumSize = new System.Drawing.Size(0, 17);
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithFirstTable.Name = "rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithFirstTable";
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithFirstTable.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithFirstTable.Size = new System.Drawing.Size(380, 17);
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithFirstTable.TabIndex = 248;
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithFirstTable.TextLeft = "Align with first table";
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithFirstTable.ToolTipVisible = true;
            // 
            // rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithJoin
            // 
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithJoin.AutoSize = false;
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithJoin.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithJoin.AxParent = null;
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithJoin.BackColor = System.Drawing.Color.White;
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithJoin.Checked = false;
            this.tablePanelJoins.SetColumnSpan(this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithJoin, 2);
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithJoin.Dock = System.Windows.Forms.DockStyle.Top;
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithJoin.Location = new System.Drawing.Point(41, 387);
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithJoin.Margin = new System.Windows.Forms.Padding(1);
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithJoin.MaximumSize = new System.Drawing.Size(0, 17);
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithJoin.MinimumSize = new System.Drawing.Size(0, 17);
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithJoin.Name = "rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithJoin";
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithJoin.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithJoin.Size = new System.Drawing.Size(380, 17);
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithJoin.TabIndex = 247;
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithJoin.TextLeft = "Align with previous JOIN keyword";
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithJoin.ToolTipVisible = true;
            // 
            // rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithPreviousKeyword
            // 
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithPreviousKeyword.AutoSize = false;
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithPreviousKeyword.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithPreviousKeyword.AxParent = null;
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithPreviousKeyword.BackColor = System.Drawing.Color.White;
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithPreviousKeyword.Checked = false;
            this.tablePanelJoins.SetColumnSpan(this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithPreviousKeyword, 2);
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithPreviousKeyword.Dock = System.Windows.Forms.DockStyle.Top;
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithPreviousKeyword.Location = new System.Drawing.Point(41, 370);
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithPreviousKeyword.Margin = new System.Windows.Forms.Padding(1);
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithPreviousKeyword.MaximumSize = new System.Drawing.Size(0, 17);
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithPreviousKeyword.MinimumSize = new System.Drawing.Size(0, 17);
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithPreviousKeyword.Name = "rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithPreviousKeyword";
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithPreviousKeyword.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithPreviousKeyword.Size = new System.Drawing.Size(380, 17);
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithPreviousKeyword.TabIndex = 246;
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithPreviousKeyword.TextLeft = "Align with the beginning of the previous keyword";
            this.rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithPreviousKeyword.ToolTipVisible = true;
            // 
            // chkJoinsPlaceNestedJoinOperationsOnSeparateLines
            // 
            this.chkJoinsPlaceNestedJoinOperationsOnSeparateLines.AutoSize = false;
            this.chkJoinsPlaceNestedJoinOperationsOnSeparateLines.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkJoinsPlaceNestedJoinOperationsOnSeparateLines.AxParent = null;
            this.chkJoinsPlaceNestedJoinOperationsOnSeparateLines.BackColor = System.Drawing.Color.White;
            this.chkJoinsPlaceNestedJoinOperationsOnSeparateLines.CheckBoxManualWidth = 258;
            this.chkJoinsPlaceNestedJoinOperationsOnSeparateLines.Checked = false;
            this.tablePanelJoins.SetColumnSpan(this.chkJoinsPlaceNestedJoinOperationsOnSeparateLines, 3);
            this.chkJoinsPlaceNestedJoinOperationsOnSeparateLines.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkJoinsPlaceNestedJoinOperationsOnSeparateLines.Location = new System.Drawing.Point(21, 348);
            this.chkJoinsPlaceNestedJoinOperationsOnSeparateLines.Margin = new System.Windows.Forms.Padding(1);
            this.chkJoinsPlaceNestedJoinOperationsOnSeparateLines.MaximumSize = new System.Drawing.Size(0, 19);
            this.chkJoinsPlaceNestedJoinOperationsOnSeparateLines.MinimumSize = new System.Drawing.Size(280, 22);
            this.chkJoinsPlaceNestedJoinOperationsOnSeparateLines.Name = "chkJoinsPlaceNestedJoinOperationsOnSeparateLines";
            this.chkJoinsPlaceNestedJoinOperationsOnSeparateLines.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.chkJoinsPlaceNestedJoinOperationsOnSeparateLines.Size = new System.Drawing.Size(400, 22);
            this.chkJoinsPlaceNestedJoinOperationsOnSeparateLines.TabIndex = 245;
            this.chkJoinsPlaceNestedJoinOperationsOnSeparateLines.TextLeft = "Place nested join operations on separate lines";
            this.chkJoinsPlaceNestedJoinOperationsOnSeparateLines.ToolTipVisible = true;
            // 
            // chkJoinsPlaceOnOnNewLineIndent
            // 
            this.chkJoinsPlaceOnOnNewLineIndent.AutoSize = false;
            this.chkJoinsPlaceOnOnNewLineIndent.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkJoinsPlaceOnOnNewLineIndent.AxParent = null;
            this.chkJoinsPlaceOnOnNewLineIndent.BackColor = System.Drawing.Color.White;
            this.chkJoinsPlaceOnOnNewLineIndent.CheckBoxManualWidth = 75;
            this.chkJoinsPlaceOnOnNewLineIndent.Checked = false;
            this.tablePanelJoins.SetColumnSpan(this.chkJoinsPlaceOnOnNewLineIndent, 2);
            this.chkJoinsPlaceOnOnNewLineIndent.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkJoinsPlaceOnOnNewLineIndent.IntUpDownWidth = 43;
            this.chkJoinsPlaceOnOnNewLineIndent.Location = new System.Drawing.Point(41, 326);
            this.chkJoinsPlaceOnOnNewLineIndent.Margin = new System.Windows.Forms.Padding(1);
            this.chkJoinsPlaceOnOnNewLineIndent.MaximumSize = new System.Drawing.Size(0, 22);
            this.chkJoinsPlaceOnOnNewLineIndent.MinimumSize = new System.Drawing.Size(250, 22);
            this.chkJoinsPlaceOnOnNewLineIndent.Name = "chkJoinsPlaceOnOnNewLineIndent";
            this.chkJoinsPlaceOnOnNewLineIndent.Padding = new System.Windows.Forms.Padding(60, 0, 0, 0);
            this.chkJoinsPlaceOnOnNewLineIndent.Size = new System.Drawing.Size(380, 22);
            this.chkJoinsPlaceOnOnNewLineIndent.TabIndex = 244;
            this.chkJoinsPlaceOnOnNewLineIndent.TextLeft = "Indent";
            this.chkJoinsPlaceOnOnNewLineIndent.TextRight = "spaces";
            this.chkJoinsPlaceOnOnNewLineIndent.ToolTipVisible = true;
            this.chkJoinsPlaceOnOnNewLineIndent.Value = 4;
            // 
            // rbtJoinsPlaceOnOnNewLineAlignWithFirstTable
            // 
            this.rbtJoinsPlaceOnOnNewLineAlignWithFirstTable.AutoSize = false;
            this.rbtJoinsPlaceOnOnNewLineAlignWithFirstTable.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.rbtJoinsPlaceOnOnNewLineAlignWithFirstTable.AxParent = null;
            this.rbtJoinsPlaceOnOnNewLineAlignWithFirstTable.BackColor = System.Drawing.Color.White;
            this.rbtJoinsPlaceOnOnNewLineAlignWithFirstTable.Checked = false;
            this.tablePanelJoins.SetColumnSpan(this.rbtJoinsPlaceOnOnNewLineAlignWithFirstTable, 3);
            this.rbtJoinsPlaceOnOnNewLineAlignWithFirstTable.Dock = System.Windows.Forms.DockStyle.Top;
            this.rbtJoinsPlaceOnOnNewLineAlignWithFirstTable.Location = new System.Drawing.Point(21, 309);
            this.rbtJoinsPlaceOnOnNewLineAlignWithFirstTable.Margin = new System.Windows.Forms.Padding(1);
            this.rbtJoinsPlaceOnOnNewLineAlignWithFirstTable.MaximumSize = new System.Drawing.Size(0, 17);
            this.rbtJoinsPlaceOnOnNewLineAlignWithFirstTable.MinimumSize = new System.Drawing.Size(0, 17);
            this.rbtJoinsPlaceOnOnNewLineAlignWithFirstTable.Name = "rbtJoinsPlaceOnOnNewLineAlignWithFirstTable";
            this.rbtJoinsPlaceOnOnNewLineAlignWithFirstTable.Padding = new System.Windows.Forms.Padding(40, 0, 0, 0);
            this.rbtJoinsPlaceOnOnNewLineAlignWithFirstTable.Size = new System.Drawing.Size(400, 17);
            this.rbtJoinsPlaceOnOnNewLineAlignWithFirstTable.TabIndex = 243;
            this.rbtJoinsPlaceOnOnNewLineAlignWithFirstTable.TextLeft = "Align with first table";
            this.rbtJoinsPlaceOnOnNewLineAlignWithFirstTable.ToolTipVisible = true;
            // 
            // rbtJoinsPlaceOnOnNewLineAlignWithJoin
            // 
            this.rbtJoinsPlaceOnOnNewLineAlignWithJoin.AutoSize = false;
            this.rbtJoinsPlaceOnOnNewLineAlignWithJoin.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.rbtJoinsPlaceOnOnNewLineAlignWithJoin.AxParent = null;
            this.rbtJoinsPlaceOnOnNewLineAlignWithJoin.BackColor = System.Drawing.Color.White;
            this.rbtJoinsPlaceOnOnNewLineAlignWithJoin.Checked = false;
            this.tablePanelJoins.SetColumnSpan(this.rbtJoinsPlaceOnOnNewLineAlignWithJoin, 3);
            this.rbtJoinsPlaceOnOnNewLineAlignWithJoin.Dock = System.Windows.Forms.DockStyle.Top;
            this.rbtJoinsPlaceOnOnNewLineAlignWithJoin.Location = new System.Drawing.Point(21, 292);
            this.rbtJoinsPlaceOnOnNewLineAlignWithJoin.Margin = new System.Windows.Forms.Padding(1);
            this.rbtJoinsPlaceOnOnNewLineAlignWithJoin.MaximumSize = new System.Drawing.Size(0, 17);
            this.rbtJoinsPlaceOnOnNewLineAlignWithJoin.MinimumSize = new System.Drawing.Size(0, 17);
            this.rbtJoinsPlaceOnOnNewLineAlignWithJoin.Name = "rbtJoinsPlaceOnOnNewLineAlignWithJoin";
            this.rbtJoinsPlaceOnOnNewLineAlignWithJoin.Padding = new System.Windows.Forms.Padding(40, 0, 0, 0);
            this.rbtJoinsPlaceOnOnNewLineAlignWithJoin.Size = new System.Drawing.Size(400, 17);
            this.rbtJoinsPlaceOnOnNewLineAlignWithJoin.TabIndex = 242;
            this.rbtJoinsPlaceOnOnNewLineAlignWithJoin.TextLeft = "Align with JOIN keyword";
            this.rbtJoinsPlaceOnOnNewLineAlignWithJoin.ToolTipVisible = true;
            // 
            // rbtJoinsAlignOnKeywordWithFromKeyword
            // 
            this.rbtJoinsAlignOnKeywordWithFromKeyword.AutoSize = false;
            this.rbtJoinsAlignOnKeywordWithFromKeyword.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.rbtJoinsAlignOnKeywordWithFromKeyword.AxParent = null;
            this.rbtJoinsAlignOnKeywordWithFromKeyword.BackColor = System.Drawing.Color.White;
            this.rbtJoinsAlignOnKeywordWithFromKeyword.Checked = false;
            this.tablePanelJoins.SetColumnSpan(this.rbtJoinsAlignOnKeywordWithFromKeyword, 3);
            this.rbtJoinsAlignOnKeywordWithFromKeyword.Dock = System.Windows.Forms.DockStyle.Top;
            this.rbtJoinsAlignOnKeywordWithFromKeyword.Location = new System.Drawing.Point(21, 275);
            this.rbtJoinsAlignOnKeywordWithFromKeyword.Margin = new System.Windows.Forms.Padding(1);
            this.rbtJoinsAlignOnKeywordWithFromKeyword.MaximumSize = new System.Drawing.Size(0, 17);
            this.rbtJoinsAlignOnKeywordWithFromKeyword.MinimumSize = new System.Drawing.Size(0, 17);
            this.rbtJoinsAlignOnKeywordWithFromKeyword.Name = "rbtJoinsAlignOnKeywordWithFromKeyword";
            this.rbtJoinsAlignOnKeywordWithFromKeyword.Padding = new System.Windows.Forms.Padding(40, 0, 0, 0);
            this.rbtJoinsAlignOnKeywordWithFromKeyword.Size = new System.Drawing.Size(400, 17);
            this.rbtJoinsAlignOnKeywordWithFromKeyword.TabIndex = 241;
            this.rbtJoinsAlignOnKeywordWithFromKeyword.TextLeft = "Align with the beginning of the previous keyword";
            this.rbtJoinsAlignOnKeywordWithFromKeyword.ToolTipVisible = true;
            // 
            // chkJoinsPlaceOnOnNewLine
            // 
            this.chkJoinsPlaceOnOnNewLine.AutoSize = false;
            this.chkJoinsPlaceOnOnNewLine.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkJoinsPlaceOnOnNewLine.AxParent = null;
            this.chkJoinsPlaceOnOnNewLine.BackColor = System.Drawing.Color.White;
            this.chkJoinsPlaceOnOnNewLine.CheckBoxManualWidth = 131;
            this.chkJoinsPlaceOnOnNewLine.Checked = false;
            this.tablePanelJoins.SetColumnSpan(this.chkJoinsPlaceOnOnNewLine, 4);
            this.chkJoinsPlaceOnOnNewLine.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkJoinsPlaceOnOnNewLine.Location = new System.Drawing.Point(1, 253);
            this.chkJoinsPlaceOnOnNewLine.Margin = new System.Windows.Forms.Padding(1);
            this.chkJoinsPlaceOnOnNewLine.MaximumSize = new System.Drawing.Size(0, 19);
            this.chkJoinsPlaceOnOnNewLine.MinimumSize = new System.Drawing.Size(153, 22);
            this.chkJoinsPlaceOnOnNewLine.Name = "chkJoinsPlaceOnOnNewLine";
            this.chkJoinsPlaceOnOnNewLine.Padding = new System.Windows.Forms.Padding(40, 0, 0, 0);
            this.chkJoinsPlaceOnOnNewLine.Size = new System.Drawing.Size(420, 22);
            this.chkJoinsPlaceOnOnNewLine.TabIndex = 240;
            this.chkJoinsPlaceOnOnNewLine.TextLeft = "Place ON on new line";
            this.chkJoinsPlaceOnOnNewLine.ToolTipVisible = true;
            // 
            // chkJoinsPlaceJoinedObjOnNewLineIndent
            // 
            this.chkJoinsPlaceJoinedObjOnNewLineIndent.AutoSize = false;
            this.chkJoinsPlaceJoinedObjOnNewLineIndent.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkJoinsPlaceJoinedObjOnNewLineIndent.AxParent = null;
            this.chkJoinsPlaceJoinedObjOnNewLineIndent.BackColor = System.Drawing.Color.White;
            this.chkJoinsPlaceJoinedObjOnNewLineIndent.CheckBoxManualWidth = 75;
            this.chkJoinsPlaceJoinedObjOnNewLineIndent.Checked = false;
            this.tablePanelJoins.SetColumnSpan(this.chkJoinsPlaceJoinedObjOnNewLineIndent, 2);
            this.chkJoinsPlaceJoinedObjOnNewLineIndent.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkJoinsPlaceJoinedObjOnNewLineIndent.IntUpDownWidth = 43;
            this.chkJoinsPlaceJoinedObjOnNewLineIndent.Location = new System.Drawing.Point(41, 231);
            this.chkJoinsPlaceJoinedObjOnNewLineIndent.Margin = new System.Windows.Forms.Padding(1);
            this.chkJoinsPlaceJoinedObjOnNewLineIndent.MaximumSize = new System.Drawing.Size(0, 22);
            this.chkJoinsPlaceJoinedObjOnNewLineIndent.MinimumSize = new System.Drawing.Size(250, 22);
            this.chkJoinsPlaceJoinedObjOnNewLineIndent.Name = "chkJoinsPlaceJoinedObjOnNewLineIndent";
            this.chkJoinsPlaceJoinedObjOnNewLineIndent.Padding = new System.Windows.Forms.Padding(60, 0, 0, 0);
            this.chkJoinsPlaceJoinedObjOnNewLineIndent.Size = new System.Drawing.Size(380, 22);
            this.chkJoinsPlaceJoinedObjOnNewLineIndent.TabIndex = 239;
            this.chkJoinsPlaceJoinedObjOnNewLineIndent.TextLeft = "Indent";
            this.chkJoinsPlaceJoinedObjOnNewLineIndent.TextRight = "spaces";
            this.chkJoinsPlaceJoinedObjOnNewLineIndent.ToolTipVisible = true;
            this.chkJoinsPlaceJoinedObjOnNewLineIndent.Value = 4;
            // 
            // chkJoinsPlaceJoinedObjOnNewLine
            // 
            this.chkJoinsPlaceJoinedObjOnNewLine.AutoSize = false;
            this.chkJoinsPlaceJoinedObjOnNewLine.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkJoinsPlaceJoinedObjOnNewLine.AxParent = null;
            this.chkJoinsPlaceJoinedObjOnNewLine.BackColor = System.Drawing.Color.White;
            this.chkJoinsPlaceJoinedObjOnNewLine.CheckBoxManualWidth = 182;
            this.chkJoinsPlaceJoinedObjOnNewLine.Checked = false;
            this.tablePanelJoins.SetColumnSpan(this.chkJoinsPlaceJoinedObjOnNewLine, 3);
            this.chkJoinsPlaceJoinedObjOnNewLine.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkJoinsPlaceJoinedObjOnNewLine.Location = new System.Drawing.Point(21, 209);
            this.chkJoinsPlaceJoinedObjOnNewLine.Margin = new System.Windows.Forms.Padding(1);
            this.chkJoinsPlaceJoinedObjOnNewLine.MaximumSize = new System.Drawing.Size(0, 19);
            this.chkJoinsPlaceJoinedObjOnNewLine.MinimumSize = new System.Drawing.Size(204, 22);
            this.chkJoinsPlaceJoinedObjOnNewLine.Name = "chkJoinsPlaceJoinedObjOnNewLine";
            this.chkJoinsPlaceJoinedObjOnNewLine.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.chkJoinsPlaceJoinedObjOnNewLine.Size = new System.Drawing.Size(400, 22);
            this.chkJoinsPlaceJoinedObjOnNewLine.TabIndex = 238;
            this.chkJoinsPlaceJoinedObjOnNewLine.TextLeft = "Place joined object on new line";
            this.chkJoinsPlaceJoinedObjOnNewLine.ToolTipVisible = true;
            // 
            // chkJoinsPlaceJoinKeywordOnNewLineIndent
            // 
            this.chkJoinsPlaceJoinKeywordOnNewLineIndent.AutoSize = false;
            this.chkJoinsPlaceJoinKeywordOnNewLineIndent.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkJoinsPlaceJoinKeywordOnNewLineIndent.AxParent = null;
            this.chkJoinsPlaceJoinKeywordOnNewLineIndent.BackColor = System.Drawing.Color.White;
            this.chkJoinsPlaceJoinKeywordOnNewLineIndent.CheckBoxManualWidth = 75;
            this.chkJoinsPlaceJoinKeywordOnNewLineIndent.Checked = false;
            this.tablePanelJoins.SetColumnSpan(this.chkJoinsPlaceJoinKeywordOnNewLineIndent, 2);
            this.chkJoinsPlaceJoinKeywordOnNewLineIndent.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkJoinsPlaceJoinKeywordOnNewLineIndent.IntUpDownWidth = 43;
            this.chkJoinsPlaceJoinKeywordOnNewLineIndent.Location = new System.Drawing.Point(41, 187);
            this.chkJoinsPlaceJoinKeywordOnNewLineIndent.Margin = new System.Windows.Forms.Padding(1);
            this.chkJoinsPlaceJoinKeywordOnNewLineIndent.MaximumSize = new System.Drawing.Size(228, 22);
            this.chkJoinsPlaceJoinKeywordOnNewLineIndent.MinimumSize = new System.Drawing.Size(228, 22);
            this.chkJoinsPlaceJoinKeywordOnNewLineIndent.Name = "chkJoinsPlaceJoinKeywordOnNewLineIndent";
            this.chkJoinsPlaceJoinKeywordOnNewLineIndent.Padding = new System.Windows.Forms.Padding(60, 0, 0, 0);
            this.chkJoinsPlaceJoinKeywordOnNewLineIndent.Size = new System.Drawing.Size(228, 22);
            this.chkJoinsPlaceJoinKeywordOnNewLineIndent.TabIndex = 237;
            this.chkJoinsPlaceJoinKeywordOnNewLineIndent.TextLeft = "Indent";
            this.chkJoinsPlaceJoinKeywordOnNewLineIndent.TextRight = "spaces";
            this.chkJoinsPlaceJoinKeywordOnNewLineIndent.ToolTipVisible = true;
            this.chkJoinsPlaceJoinKeywordOnNewLineIndent.Value = 4;
            // 
            // rbtJoinsAlignJoinKeywordWithTable
            // 
            this.rbtJoinsAlignJoinKeywordWithTable.AutoSize = false;
            this.rbtJoinsAlignJoinKeywordWithTable.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.rbtJoinsAlignJoinKeywordWithTable.AxParent = null;
            this.rbtJoinsAlignJoinKeywordWithTable.BackColor = System.Drawing.Color.White;
            this.rbtJoinsAlignJoinKeywordWithTable.Checked = false;
            this.tablePanelJoins.SetColumnSpan(this.rbtJoinsAlignJoinKeywordWithTable, 2);
            this.rbtJoinsAlignJoinKeywordWithTable.Dock = System.Windows.Forms.DockStyle.Top;
            this.rbtJoinsAlignJoinKeywordWithTable.Location = new System.Drawing.Point(41, 170);
            this.rbtJoinsAlignJoinKeywordWithTable.Margin = new System.Windows.Forms.Padding(1);
            this.rbtJoinsAlignJoinKeywordWithTable.MaximumSize = new System.Drawing.Size(0, 17);
            this.rbtJoinsAlignJoinKeywordWithTable.MinimumSize = new System.Drawing.Size(0, 17);
            this.rbtJoinsAlignJoinKeywordWithTable.Name = "rbtJoinsAlignJoinKeywordWithTable";
            this.rbtJoinsAlignJoinKeywordWithTable.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.rbtJoinsAlignJoinKeywordWithTable.Size = new System.Drawing.Size(380, 17);
            this.rbtJoinsAlignJoinKeywordWithTable.TabIndex = 236;
            this.rbtJoinsAlignJoinKeywordWithTable.TextLeft = "Align with first table";
            this.rbtJoinsAlignJoinKeywordWithTable.ToolTipVisible = true;
            // 
            // rbtJoinsAlignJoinKeywordWithFromKeyword
            // 
            this.rbtJoinsAlignJoinKeywordWithFromKeyword.AutoSize = false;
            this.rbtJoinsAlignJoinKeywordWithFromKeyword.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.rbtJoinsAlignJoinKeywordWithFromKeyword.AxParent = null;
            this.rbtJoinsAlignJoinKeywordWithFromKeyword.BackColor = System.Drawing.Color.White;
            this.rbtJoinsAlignJoinKeywordWithFromKeyword.Checked = false;
            this.tablePanelJoins.SetColumnSpan(this.rbtJoinsAlignJoinKeywordWithFromKeyword, 2);
            this.rbtJoinsAlignJoinKeywordWithFromKeyword.Dock = System.Windows.Forms.DockStyle.Top;
            this.rbtJoinsAlignJoinKeywordWithFromKeyword.Location = new System.Drawing.Point(41, 153);
            this.rbtJoinsAlignJoinKeywordWithFromKeyword.Margin = new System.Windows.Forms.Padding(1);
            this.rbtJoinsAlignJoinKeywordWithFromKeyword.MaximumSize = new System.Drawing.Size(0, 17);
            this.rbtJoinsAlignJoinKeywordWithFromKeyword.MinimumSize = new System.Drawing.Size(0, 17);
            this.rbtJoinsAlignJoinKeywordWithFromKeyword.Name = "rbtJoinsAlignJoinKeywordWithFromKeyword";
            this.rbtJoinsAlignJoinKeywordWithFromKeyword.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.rbtJoinsAlignJoinKeywordWithFromKeyword.Size = new System.Drawing.Size(380, 17);
            this.rbtJoinsAlignJoinKeywordWithFromKeyword.TabIndex = 235;
            this.rbtJoinsAlignJoinKeywordWithFromKeyword.TextLeft = "Align with the beginning of the previous keyword";
            this.rbtJoinsAlignJoinKeywordWithFromKeyword.ToolTipVisible = true;
            // 
            // chkJoinsPlaceJoinKeywordOnNewLine
            // 
            this.chkJoinsPlaceJoinKeywordOnNewLine.AutoSize = false;
            this.chkJoinsPlaceJoinKeywordOnNewLine.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkJoinsPlaceJoinKeywordOnNewLine.AxParent = null;
            this.chkJoinsPlaceJoinKeywordOnNewLine.BackColor = System.Drawing.Color.White;
            this.chkJoinsPlaceJoinKeywordOnNewLine.CheckBoxManualWidth = 181;
            this.chkJoinsPlaceJoinKeywordOnNewLine.Checked = false;
            this.tablePanelJoins.SetColumnSpan(this.chkJoinsPlaceJoinKeywordOnNewLine, 3);
            this.chkJoinsPlaceJoinKeywordOnNewLine.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkJoinsPlaceJoinKeywordOnNewLine.Location = new System.Drawing.Point(21, 131);
            this.chkJoinsPlaceJoinKeywordOnNewLine.Margin = new System.Windows.Forms.Padding(1);
            this.chkJoinsPlaceJoinKeywordOnNewLine.MaximumSize = new System.Drawing.Size(0, 19);
            this.chkJoinsPlaceJoinKeywordOnNewLine.MinimumSize = new System.Drawing.Size(203, 22);
            this.chkJoinsPlaceJoinKeywordOnNewLine.Name = "chkJoinsPlaceJoinKeywordOnNewLine";
            this.chkJoinsPlaceJoinKeywordOnNewLine.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.chkJoinsPlaceJoinKeywordOnNewLine.Size = new System.Drawing.Size(400, 22);
            this.chkJoinsPlaceJoinKeywordOnNewLine.TabIndex = 234;
            this.chkJoinsPlaceJoinKeywordOnNewLine.TextLeft = "Place JOIN keyword in new line";
            this.chkJoinsPlaceJoinKeywordOnNewLine.ToolTipVisible = true;
            // 
            // rbtJoinsPlaceJoinIndent
            // 
            this.rbtJoinsPlaceJoinIndent.AutoSize = false;
            this.rbtJoinsPlaceJoinIndent.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.rbtJoinsPlaceJoinIndent.AxParent = null;
            this.rbtJoinsPlaceJoinIndent.BackColor = System.Drawing.Color.White;
            this.rbtJoinsPlaceJoinIndent.Checked = false;
            this.tablePanelJoins.SetColumnSpan(this.rbtJoinsPlaceJoinIndent, 4);
            this.rbtJoinsPlaceJoinIndent.Dock = System.Windows.Forms.DockStyle.Top;
            this.rbtJoinsPlaceJoinIndent.IntUpDownWidth = 43;
            this.rbtJoinsPlaceJoinIndent.Location = new System.Drawing.Point(1, 109);
            this.rbtJoinsPlaceJoinIndent.Margin = new System.Windows.Forms.Padding(1);
            this.rbtJoinsPlaceJoinIndent.MaximumSize = new System.Drawing.Size(0, 22);
            this.rbtJoinsPlaceJoinIndent.MinimumSize = new System.Drawing.Size(250, 22);
            this.rbtJoinsPlaceJoinIndent.Name = "rbtJoinsPlaceJoinIndent";
            this.rbtJoinsPlaceJoinIndent.Padding = new System.Windows.Forms.Padding(60, 0, 0, 0);
            this.rbtJoinsPlaceJoinIndent.Size = new System.Drawing.Size(420, 22);
            this.rbtJoinsPlaceJoinIndent.TabIndex = 232;
            this.rbtJoinsPlaceJoinIndent.TextLeft = "Indent";
            this.rbtJoinsPlaceJoinIndent.TextRight = "spaces";
            this.rbtJoinsPlaceJoinIndent.ToolTipVisible = true;
            this.rbtJoinsPlaceJoinIndent.Value = 4;
            // 
            // rbtJoinsPlaceJoinAlign
            // 
            this.rbtJoinsPlaceJoinAlign.AutoSize = false;
            this.rbtJoinsPlaceJoinAlign.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.rbtJoinsPlaceJoinAlign.AxParent = null;
            this.rbtJoinsPlaceJoinAlign.BackColor = System.Drawing.Color.White;
            this.rbtJoinsPlaceJoinAlign.Checked = false;
            this.tablePanelJoins.SetColumnSpan(this.rbtJoinsPlaceJoinAlign, 2);
            this.rbtJoinsPlaceJoinAlign.Dock = System.Windows.Forms.DockStyle.Top;
            this.rbtJoinsPlaceJoinAlign.Location = new System.Drawing.Point(41, 92);
            this.rbtJoinsPlaceJoinAlign.Margin = new System.Windows.Forms.Padding(1);
            this.rbtJoinsPlaceJoinAlign.MaximumSize = new System.Drawing.Size(0, 17);
            this.rbtJoinsPlaceJoinAlign.MinimumSize = new System.Drawing.Size(0, 17);
            this.rbtJoinsPlaceJoinAlign.Name = "rbtJoinsPlaceJoinAlign";
            this.rbtJoinsPlaceJoinAlign.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.rbtJoinsPlaceJoinAlign.Size = new System.Drawing.Size(380, 17);
            this.rbtJoinsPlaceJoinAlign.TabIndex = 231;
            this.rbtJoinsPlaceJoinAlign.TextLeft = "Align with previous keyword";
            this.rbtJoinsPlaceJoinAlign.ToolTipVisible = true;
            // 
            // chkJoinsMoveJoinToNewLine
            // 
            this.chkJoinsMoveJoinToNewLine.AutoSize = false;
            this.chkJoinsMoveJoinToNewLine.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkJoinsMoveJoinToNewLine.AxParent = null;
            this.chkJoinsMoveJoinToNewLine.BackColor = System.Drawing.Color.White;
            this.chkJoinsMoveJoinToNewLine.CheckBoxManualWidth = 163;
            this.chkJoinsMoveJoinToNewLine.Checked = false;
            this.tablePanelJoins.SetColumnSpan(this.chkJoinsMoveJoinToNewLine, 3);
            this.chkJoinsMoveJoinToNewLine.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkJoinsMoveJoinToNewLine.Location = new System.Drawing.Point(21, 70);
            this.chkJoinsMoveJoinToNewLine.Margin = new System.Windows.Forms.Padding(1);
            this.chkJoinsMoveJoinToNewLine.MaximumSize = new System.Drawing.Size(0, 19);
            this.chkJoinsMoveJoinToNewLine.MinimumSize = new System.Drawing.Size(185, 22);
            this.chkJoinsMoveJoinToNewLine.Name = "chkJoinsMoveJoinToNewLine";
            this.chkJoinsMoveJoinToNewLine.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.chkJoinsMoveJoinToNewLine.Size = new System.Drawing.Size(400, 22);
            this.chkJoinsMoveJoinToNewLine.TabIndex = 230;
            this.chkJoinsMoveJoinToNewLine.TextLeft = "Place first table on new line";
            this.chkJoinsMoveJoinToNewLine.ToolTipVisible = true;
            // 
            // chkJoinsOnlyFormatLongerThan
            // 
            this.chkJoinsOnlyFormatLongerThan.AutoSize = false;
            this.chkJoinsOnlyFormatLongerThan.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkJoinsOnlyFormatLongerThan.AxParent = null;
            this.chkJoinsOnlyFormatLongerThan.BackColor = System.Drawing.Color.White;
            this.chkJoinsOnlyFormatLongerThan.CheckBoxManualWidth = 249;
            this.chkJoinsOnlyFormatLongerThan.Checked = false;
            this.tablePanelJoins.SetColumnSpan(this.chkJoinsOnlyFormatLongerThan, 3);
            this.chkJoinsOnlyFormatLongerThan.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkJoinsOnlyFormatLongerThan.IntUpDownWidth = 43;
            this.chkJoinsOnlyFormatLongerThan.Location = new System.Drawing.Point(21, 48);
            this.chkJoinsOnlyFormatLongerThan.Margin = new System.Windows.Forms.Padding(1);
            this.chkJoinsOnlyFormatLongerThan.MaximumSize = new System.Drawing.Size(400, 22);
            this.chkJoinsOnlyFormatLongerThan.MinimumSize = new System.Drawing.Size(400, 22);
            this.chkJoinsOnlyFormatLongerThan.Name = "chkJoinsOnlyFormatLongerThan";
            this.chkJoinsOnlyFormatLongerThan.Padding = new System.Windows.Forms.Padding(40, 0, 0, 0);
            this.chkJoinsOnlyFormatLongerThan.Size = new System.Drawing.Size(400, 22);
            this.chkJoinsOnlyFormatLongerThan.TabIndex = 229;
            this.chkJoinsOnlyFormatLongerThan.TextLeft = "Format each JOIN statement longer than";
            this.chkJoinsOnlyFormatLongerThan.TextRight = "characters";
            this.chkJoinsOnlyFormatLongerThan.ToolTipVisible = true;
            this.chkJoinsOnlyFormatLongerThan.Value = 4;
            // 
            // chkJoinsFormatJoins
            // 
            this.chkJoinsFormatJoins.AutoSize = false;
            this.chkJoinsFormatJoins.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkJoinsFormatJoins.AxParent = null;
            this.chkJoinsFormatJoins.BackColor = System.Drawing.Color.White;
            this.chkJoinsFormatJoins.CheckBoxManualWidth = 85;
            this.chkJoinsFormatJoins.Checked = false;
            this.tablePanelJoins.SetColumnSpan(this.chkJoinsFormatJoins, 4);
            this.chkJoinsFormatJoins.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkJoinsFormatJoins.Location = new System.Drawing.Point(1, 26);
            this.chkJoinsFormatJoins.Margin = new System.Windows.Forms.Padding(1);
            this.chkJoinsFormatJoins.MaximumSize = new System.Drawing.Size(0, 19);
            this.chkJoinsFormatJoins.MinimumSize = new System.Drawing.Size(107, 22);
            this.chkJoinsFormatJoins.Name = "chkJoinsFormatJoins";
            this.chkJoinsFormatJoins.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.chkJoinsFormatJoins.Size = new System.Drawing.Size(420, 22);
            this.chkJoinsFormatJoins.TabIndex = 212;
            this.chkJoinsFormatJoins.TextLeft = "Format joins";
            this.chkJoinsFormatJoins.ToolTipVisible = true;
            // 
            // lblJoinsJoins
            // 
            this.lblJoinsJoins.AutoSize = true;
            this.lblJoinsJoins.BackColor = System.Drawing.Color.Transparent;
            this.tablePanelJoins.SetColumnSpan(this.lblJoinsJoins, 4);
            this.lblJoinsJoins.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblJoinsJoins.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblJoinsJoins.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lblJoinsJoins.Location = new System.Drawing.Point(1, 1);
            this.lblJoinsJoins.Margin = new System.Windows.Forms.Padding(1);
            this.lblJoinsJoins.Name = "lblJoinsJoins";
            this.lblJoinsJoins.Size = new System.Drawing.Size(420, 21);
            this.lblJoinsJoins.TabIndex = 211;
            this.lblJoinsJoins.Text = "Joins";
            // 
            // Joins
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tablePanelJoins);
            this.Name = "Joins";
            this.Size = new System.Drawing.Size(971, 515);
            this.tablePanelJoins.ResumeLayout(false);
            this.tablePanelJoins.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tablePanelJoins;
        private SelsaRen.Common.Formatting.UI.Controls.AxCheckBoxIntUpDown chkJoinsPlaceNestedJoinOperationsOnSeparateLinesIndent;
        private SelsaRen.Common.Formatting.UI.Controls.AxRadioButton rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithFirstTable;
        private SelsaRen.Common.Formatting.UI.Controls.AxRadioButton rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithJoin;
        private SelsaRen.Common.Formatting.UI.Controls.AxRadioButton rbtJoinsPlaceNestedJoinOperationsOnSeparateLinesAlignWithPreviousKeyword;
        private SelsaRen.Common.Formatting.UI.Controls.AxCheckBox chkJoinsPlaceNestedJoinOperationsOnSeparateLines;
        private SelsaRen.Common.Formatting.UI.Controls.AxCheckBoxIntUpDown chkJoinsPlaceOnOnNewLineIndent;
        private SelsaRen.Common.Formatting.UI.Controls.AxRadioButton rbtJoinsPlaceOnOnNewLineAlignWithFirstTable;
        private SelsaRen.Common.Formatting.UI.Controls.AxRadioButton rbtJoinsPlaceOnOnNewLineAlignWithJoin;
        private SelsaRen.Common.Formatting.UI.Controls.AxRadioButton rbtJoinsAlignOnKeywordWithFromKeyword;
        private SelsaRen.Common.Formatting.UI.Controls.AxCheckBox chkJoinsPlaceOnOnNewLine;
        private SelsaRen.Common.Formatting.UI.Controls.AxCheckBoxIntUpDown chkJoinsPlaceJoinedObjOnNewLineIndent;
        private SelsaRen.Common.Formatting.UI.Controls.AxCheckBox chkJoinsPlaceJoinedObjOnNewLine;
        private SelsaRen.Common.Formatting.UI.Controls.AxCheckBoxIntUpDown chkJoinsPlaceJoinKeywordOnNewLineIndent;
        private SelsaRen.Common.Formatting.UI.Controls.AxRadioButton rbtJoinsAlignJoinKeywordWithTable;
        private SelsaRen.Common.Formatting.UI.Controls.AxRadioButton rbtJoinsAlignJoinKeywordWithFromKeyword;
        private SelsaRen.Common.Formatting.UI.Controls.AxCheckBox chkJoinsPlaceJoinKeywordOnNewLine;
        private SelsaRen.Common.Formatting.UI.Controls.AxRadioButtonIntUpDown rbtJoinsPlaceJoinIndent;
        private SelsaRen.Common.Formatting.UI.Controls.AxRadioButton rbtJoinsPlaceJoinAlign;
        private SelsaRen.Common.Formatting.UI.Controls.AxCheckBox chkJoinsMoveJoinToNewLine;
        private SelsaRen.Common.Formatting.UI.Controls.AxCheckBoxIntUpDown chkJoinsOnlyFormatLongerThan;
        private SelsaRen.Common.Formatting.UI.Controls.AxCheckBox chkJoinsFormatJoins;
        private System.Windows.Forms.Label lblJoinsJoins;
    }
}
