namespace SelsaRen.Audit.UI.Shared.Controls.Alerts.AlertWizard.Conditions
{
    partial class AlertCustomSQLScriptConditions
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.lcCrdSizeConditionsSetup = new DevExpress.XtraLayout.LayoutControl();
            this.sqlEditorSQLScript = new SelsaRen.Common.UI.Controls.SqlEditor();
            this.txtTriggerLimit = new DevExpress.XtraEditors.TextEdit();
            this.lcgCrdSizeConditionsSetup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciScriptResult = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.lcCrdSizeConditionsSetup)).BeginInit();
            this.lcCrdSizeConditionsSetup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtTriggerLimit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgCrdSizeConditionsSetup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciScriptResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // lcCrdSizeConditionsSetup
            // 
            this.lcCrdSizeConditionsSetup.AllowCustomization = false;
            this.lcCrdSizeConditionsSetup.Controls.Add(this.sqlEditorSQLScript);
            this.lcCrdSizeConditionsSetup.Controls.Add(this.txtTriggerLimit);
            this.lcCrdSizeConditionsSetup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcCrdSizeConditionsSetup.Location = new System.Drawing.Point(0, 0);
            this.lcCrdSizeConditionsSetup.Name = "lcCrdSizeConditionsSetup";
            this.lcCrdSizeConditionsSetup.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(801, 180, 250, 350);
            this.lcCrdSizeConditionsSetup.Root = this.lcgCrdSizeConditionsSetup;
            this.lcCrdSizeConditionsSetup.Size = new System.Drawing.Size(640, 436);
            this.lcCrdSizeConditionsSetup.TabIndex = 0;
            this.lcCrdSizeConditionsSetup.Text = "layoutControl1";
            // 
            // sqlEditorSQLScript
            // 
            this.sqlEditorSQLScript.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this.sqlEditorSQLScript.Appearance.Options.UseBackColor = true;
            this.sqlEditorSQLScript.CurrentLineNumber = 0;
            this.sqlEditorSQLScript.File = null;
            this.sqlEditorSQLScript.FirstVisibleLineIndex = 0;
            this.sqlEditorSQLScript.HandleInputLineCollectionChange = true;
            this.sqlEditorSQLScript.HighlightLineWithChanges = true;
            this.sqlEditorSQLScript.Location = new System.Drawing.Point(2, 28);
            this.sqlEditorSQLScript.Name = "sqlEditorSQLScript";
            this.sqlEditorSQLScript.SelectedText = "";
            this.sqlEditorSQLScript.Size = new System.Drawing.Size(636, 406);
            this.sqlEditorSQLScript.SqlEditorScrollBarType = SelsaRen.Common.UI.Controls.SqlEditorScrollBarType.Both;
            this.sqlEditorSQLScript.SyntaxHighlighting = true;
            this.sqlEditorSQLScript.TabIndex = 5;
            this.sqlEditorSQLScript.WordWrap = true;
            // 
            // txtTriggerLimit
            // 
            this.txtTriggerLimit.Location = new System.Drawing.Point(274, 2);
            this.txtTriggerLimit.Name = "txtTriggerLimit";
            this.txtTriggerLimit.Properties.Mask.EditMask = "[0-9][0-9]*";
            this.txtTriggerLimit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.txtTriggerLimit.Properties.Mask.ShowPlaceHolders = false;
            this.txtTriggerLimit.Size = new System.Drawing.Size(50, 20);
            this.txtTriggerLimit.StyleController = this.lcCrdSizeConditionsSetup;
            this.txtTriggerLimit.TabIndex = 4;
            // 
            // lcgCrdSizeConditionsSetup
            // 
            this.lcgCrdSizeConditionsSetup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgCrdSizeConditionsSetup.GroupBordersVisible = false;
            this.lcgCrdSizeConditionsSetup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciScriptResult,
            this.layoutControlItem1});
            this.lcgCrdSizeConditionsSetup.Location = new System.Drawing.Point(0, 0);
            this.lcgCrdSizeConditionsSetup.Name = "Root";
            this.lcgCrdSizeConditionsSetup.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgCrdSizeConditionsSetup.Size = new System.Drawing.Size(640, 436);
            this.lcgCrdSizeConditionsSetup.TextVisible = false;
            // 
            // lciScriptResult
            // 
            this.lciScriptResult.Control = this.txtTriggerLimit;
            this.lciScriptResult.Location = new System.Drawing.Point(0, 0);
            this.lciScriptResult.MaxSize = new System.Drawing.Size(326, 26);
            this.lciScriptResult.MinSize = new System.Drawing.Size(326, 26);
            this.lciScriptResult.Name = "lciScriptResult";
            this.lciScriptResult.Size = new System.Drawing.Size(640, 26);
            this.lciScriptResult.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciScriptResult.Text = "Trigger alert if script returns result equal or larger than:";
            this.lciScriptResult.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.lciScriptResult.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciScriptResult.TextSize = new System.Drawing.Size(267, 13);
            this.lciScriptResult.TextToControlDistance = 5;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.sqlEditorSQLScript;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 26);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(640, 410);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // AlertCustomSQLScriptConditions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lcCrdSizeConditionsSetup);
            this.Name = "AlertCustomSQLScriptConditions";
            this.Size = new System.Drawing.Size(640, 436);
            ((System.ComponentModel.ISupportInitialize)(this.lcCrdSizeConditionsSetup)).EndInit();
            this.lcCrdSizeConditionsSetup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtTriggerLimit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgCrdSizeConditionsSetup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciScriptResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl lcCrdSizeConditionsSetup;
        private DevExpress.XtraLayout.LayoutControlGroup lcgCrdSizeConditionsSetup;
        private DevExpress.XtraEditors.TextEdit txtTriggerLimit;
        private DevExpress.XtraLayout.LayoutControlItem lciScriptResult;
        private SelsaRen.Common.UI.Controls.SqlEditor sqlEditorSQLScript;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
    }
}
