namespace SelsaRen.Refactor.Controls.Options
{
    partial class Capitalization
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
            this.lblCapitalizationCap = new System.Windows.Forms.Label();
            this.chkCapitalizationEnforceCapitalization = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBox();
            this.chkCapitalizationFormatKeywords = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBoxComboBox();
            this.chkCapitalizationFormatTypes = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBoxComboBox();
            this.chkCapitalizationFormatIdentifiers = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBoxComboBox();
            this.chkCapitalizationFormatSystemFunctions = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBoxComboBox();
            this.chkCapitalizationFormatVariables = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBoxComboBox();
            this.SuspendLayout();
            // 
            // lblCapitalizationCap
            // 
            this.lblCapitalizationCap.AutoSize = true;
            this.lblCapitalizationCap.BackColor = System.Drawing.Color.Transparent;
            this.lblCapitalizationCap.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblCapitalizationCap.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCapitalizationCap.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.lblCapitalizationCap.Location = new System.Drawing.Point(0, 0);
            this.lblCapitalizationCap.Margin = new System.Windows.Forms.Padding(1);
            this.lblCapitalizationCap.Name = "lblCapitalizationCap";
            this.lblCapitalizationCap.Padding = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.lblCapitalizationCap.Size = new System.Drawing.Size(104, 25);
            this.lblCapitalizationCap.TabIndex = 210;
            this.lblCapitalizationCap.Text = "Capitalization";
            // 
            // chkCapitalizationEnforceCapitalization
            // 
            this.chkCapitalizationEnforceCapitalization.AutoSize = false;
            this.chkCapitalizationEnforceCapitalization.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkCapitalizationEnforceCapitalization.AxParent = null;
            this.chkCapitalizationEnforceCapitalization.BackColor = System.Drawing.Color.White;
            this.chkCapitalizationEnforceCapitalization.CheckBoxManualWidth = 132;
            this.chkCapitalizationEnforceCapitalization.Checked = false;
            this.chkCapitalizationEnforceCapitalization.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkCapitalizationEnforceCapitalization.Location = new System.Drawing.Point(0, 25);
            this.chkCapitalizationEnforceCapitalization.Margin = new System.Windows.Forms.Padding(1);
            this.chkCapitalizationEnforceCapitalization.MaximumSize = new System.Drawing.Size(0, 19);
            this.chkCapitalizationEnforceCapitalization.MinimumSize = new System.Drawing.Size(154, 22);
            this.chkCapitalizationEnforceCapitalization.Name = "chkCapitalizationEnforceCapitalization";
            this.chkCapitalizationEnforceCapitalization.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.chkCapitalizationEnforceCapitalization.Size = new System.Drawing.Size(417, 22);
            this.chkCapitalizationEnforceCapitalization.TabIndex = 0;
            this.chkCapitalizationEnforceCapitalization.TextLeft = "Enforce capitalization";
            this.chkCapitalizationEnforceCapitalization.ToolTipVisible = true;
            // 
            // chkCapitalizationFormatKeywords
            // 
            this.chkCapitalizationFormatKeywords.AutoSize = false;
            this.chkCapitalizationFormatKeywords.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkCapitalizationFormatKeywords.AxParent = null;
            this.chkCapitalizationFormatKeywords.BackColor = System.Drawing.Color.White;
            this.chkCapitalizationFormatKeywords.CheckBoxManualWidth = 162;
            this.chkCapitalizationFormatKeywords.Checked = false;
            this.chkCapitalizationFormatKeywords.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkCapitalizationFormatKeywords.Location = new System.Drawing.Point(0, 47);
            this.chkCapitalizationFormatKeywords.Margin = new System.Windows.Forms.Padding(1);
            this.chkCapitalizationFormatKeywords.MaximumSize = new System.Drawing.Size(0, 24);
            this.chkCapitalizationFormatKeywords.MinimumSize = new System.Drawing.Size(334, 24);
            this.chkCapitalizationFormatKeywords.Name = "chkCapitalizationFormatKeywords";
            this.chkCapitalizationFormatKeywords.Padding = new System.Windows.Forms.Padding(40, 1, 0, 1);
            this.chkCapitalizationFormatKeywords.Size = new System.Drawing.Size(417, 24);
            this.chkCapitalizationFormatKeywords.TabIndex = 1;
            this.chkCapitalizationFormatKeywords.TextLeft = "Keywords";
            this.chkCapitalizationFormatKeywords.TextRight = "";
            this.chkCapitalizationFormatKeywords.ToolTipVisible = true;
            // 
            // chkCapitalizationFormatTypes
            // 
            this.chkCapitalizationFormatTypes.AutoSize = false;
            this.chkCapitalizationFormatTypes.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkCapitalizationFormatTypes.AxParent = null;
            this.chkCapitalizationFormatTypes.BackColor = System.Drawing.Color.White;
            this.chkCapitalizationFormatTypes.CheckBoxManualWidth = 162;
            this.chkCapitalizationFormatTypes.Checked = false;
            this.chkCapitalizationFormatTypes.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkCapitalizationFormatTypes.Location = new System.Drawing.Point(0, 71);
            this.chkCapitalizationFormatTypes.Margin = new System.Windows.Forms.Padding(1);
            this.chkCapitalizationFormatTypes.MaximumSize = new System.Drawing.Size(0, 24);
            this.chkCapitalizationFormatTypes.MinimumSize = new System.Drawing.Size(334, 24);
            this.chkCapitalizationFormatTypes.Name = "chkCapitalizationFormatTypes";
            this.chkCapitalizationFormatTypes.Padding = new System.Windows.Forms.Padding(40, 1, 0, 1);
            this.chkCapitalizationFormatTypes.Size = new System.Drawing.Size(417, 24);
            this.chkCapitalizationFormatTypes.TabIndex = 2;
            this.chkCapitalizationFormatTypes.TextLeft = "Types";
            this.chkCapitalizationFormatTypes.TextRight = "";
            this.chkCapitalizationFormatTypes.ToolTipVisible = true;
            // 
            // chkCapitalizationFormatIdentifiers
            // 
            this.chkCapitalizationFormatIdentifiers.AutoSize = false;
            this.chkCapitalizationFormatIdentifiers.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkCapitalizationFormatIdentifiers.AxParent = null;
            this.chkCapitalizationFormatIdentifiers.BackColor = System.Drawing.Color.White;
            this.chkCapitalizationFormatIdentifiers.CheckBoxManualWidth = 162;
            this.chkCapitalizationFormatIdentifiers.Checked = false;
            this.chkCapitalizationFormatIdentifiers.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkCapitalizationFormatIdentifiers.Location = new System.Drawing.Point(0, 95);
            this.chkCapitalizationFormatIdentifiers.Margin = new System.Windows.Forms.Padding(1);
            this.chkCapitalizationFormatIdentifiers.MaximumSize = new System.Drawing.Size(0, 24);
            this.chkCapitalizationFormatIdentifiers.MinimumSize = new System.Drawing.Size(334, 24);
            this.chkCapitalizationFormatIdentifiers.Name = "chkCapitalizationFormatIdentifiers";
            this.chkCapitalizationFormatIdentifiers.Padding = new System.Windows.Forms.Padding(40, 1, 0, 1);
            this.chkCapitalizationFormatIdentifiers.Size = new System.Drawing.Size(417, 24);
            this.chkCapitalizationFormatIdentifiers.TabIndex = 3;
            this.chkCapitalizationFormatIdentifiers.TextLeft = "Identifiers";
            this.chkCapitalizationFormatIdentifiers.TextRight = "";
            this.chkCapitalizationFormatIdentifiers.ToolTipVisible = true;
            // 
            // chkCapitalizationFormatSystemFunctions
            // 
            this.chkCapitalizationFormatSystemFunctions.AutoSize = false;
            this.chkCapitalizationFormatSystemFunctions.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkCapitalizationFormatSystemFunctions.AxParent = null;
            this.chkCapitalizationFormatSystemFunctions.BackColor = System.Drawing.Color.White;
            this.chkCapitalizationFormatSystemFunctions.CheckBoxManualWidth = 162;
            this.chkCapitalizationFormatSystemFunctions.Checked = false;
            this.chkCapitalizationFormatSystemFunctions.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkCapitalizationFormatSystemFunctions.Location = new System.Drawing.Point(0, 119);
            this.chkCapitalizationFormatSystemFunctions.Margin = new System.Windows.Forms.Padding(1);
            this.chkCapitalizationFormatSystemFunctions.MaximumSize = new System.Drawing.Size(0, 24);
            this.chkCapitalizationFormatSystemFunctions.MinimumSize = new System.Drawing.Size(334, 24);
            this.chkCapitalizationFormatSystemFunctions.Name = "chkCapitalizationFormatSystemFunctions";
            this.chkCapitalizationFormatSystemFunctions.Padding = new System.Windows.Forms.Padding(40, 1, 0, 1);
            this.chkCapitalizationFormatSystemFunctions.Size = new System.Drawing.Size(417, 24);
            this.chkCapitalizationFormatSystemFunctions.TabIndex = 4;
            this.chkCapitalizationFormatSystemFunctions.TextLeft = "System functions";
            this.chkCapitalizationFormatSystemFunctions.TextRight = "";
            this.chkCapitalizationFormatSystemFunctions.ToolTipVisible = true;
            // 
            // chkCapitalizationFormatVariables
            // 
            this.chkCapitalizationFormatVariables.AutoSize = false;
            this.chkCapitalizationFormatVariables.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkCapitalizationFormatVariables.AxParent = null;
            this.chkCapitalizationFormatVariables.BackColor = System.Drawing.Color.White;
            this.chkCapitalizationFormatVariables.CheckBoxManualWidth = 162;
            this.chkCapitalizationFormatVariables.Checked = false;
            this.chkCapitalizationFormatVariables.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkCapitalizationFormatVariables.Location = new System.Drawing.Point(0, 143);
            this.chkCapitalizationFormatVariables.Margin = new System.Windows.Forms.Padding(1);
            this.chkCapitalizationFormatVariables.MaximumSize = new System.Drawing.Size(0, 24);
            this.chkCapitalizationFormatVariables.MinimumSize = new System.Drawing.Size(334, 24);
            this.chkCapitalizationFormatVariables.Name = "chkCapitalizationFormatVariables";
            this.chkCapitalizationFormatVariables.Padding = new System.Windows.Forms.Padding(40, 1, 0, 1);
            this.chkCapitalizationFormatVariables.Size = new System.Drawing.Size(417, 24);
            this.chkCapitalizationFormatVariables.TabIndex = 5;
            this.chkCapitalizationFormatVariables.TextLeft = "Variables";
            this.chkCapitalizationFormatVariables.TextRight = "";
            this.chkCapitalizationFormatVariables.ToolTipVisible = true;
            // 
            // Capitalization
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.chkCapitalizationFormatVariables);
            this.Controls.Add(this.chkCapitalizationFormatSystemFunctions);
            this.Controls.Add(this.chkCapitalizationFormatIdentifiers);
            this.Controls.Add(this.chkCapitalizationFormatTypes);
            this.Controls.Add(this.chkCapitalizationFormatKeywords);
            this.Controls.Add(this.chkCapitalizationEnforceCapitalization);
            this.Controls.Add(this.lblCapitalizationCap);
            this.MaximumSize = new System.Drawing.Size(417, 200);
            this.Name = "Capitalization";
            this.Size = new System.Drawing.Size(417, 177);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblCapitalizationCap;
        private SelsaRen.Common.Formatting.UI.Controls.AxCheckBox chkCapitalizationEnforceCapitalization;
        private SelsaRen.Common.Formatting.UI.Controls.AxCheckBoxComboBox chkCapitalizationFormatKeywords;
        private SelsaRen.Common.Formatting.UI.Controls.AxCheckBoxComboBox chkCapitalizationFormatTypes;
        private SelsaRen.Common.Formatting.UI.Controls.AxCheckBoxComboBox chkCapitalizationFormatIdentifiers;
        private SelsaRen.Common.Formatting.UI.Controls.AxCheckBoxComboBox chkCapitalizationFormatSystemFunctions;
        private SelsaRen.Common.Formatting.UI.Controls.AxCheckBoxComboBox chkCapitalizationFormatVariables;
    }
}
