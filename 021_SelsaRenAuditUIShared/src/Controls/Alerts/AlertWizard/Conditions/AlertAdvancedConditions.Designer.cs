namespace SelsaRen.Audit.UI.Shared.Controls.Alerts.AlertWizard.Conditions
{
    partial class AlertAdvancedConditions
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
            this.lcAlertAdvancedConditions = new DevExpress.XtraLayout.LayoutControl();
            this.chkIsCaseSensitive = new DevExpress.XtraEditors.CheckEdit();
            this.advancedFilter = new SelsaRen.Audit.UI.Shared.Controls.Configure.AdvancedFilter();
            this.lcgAlertAdvancedConditions = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciAlertAdvancedConditions = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciCaseSensitive = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpace = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.lcAlertAdvancedConditions)).BeginInit();
            this.lcAlertAdvancedConditions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCaseSensitive.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgAlertAdvancedConditions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAlertAdvancedConditions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCaseSensitive)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpace)).BeginInit();
            this.SuspendLayout();
            // 
            // lcAlertAdvancedConditions
            // 
            this.lcAlertAdvancedConditions.AllowCustomization = false;
            this.lcAlertAdvancedConditions.Controls.Add(this.chkIsCaseSensitive);
            this.lcAlertAdvancedConditions.Controls.Add(this.advancedFilter);
            this.lcAlertAdvancedConditions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcAlertAdvancedConditions.Location = new System.Drawing.Point(0, 0);
            this.lcAlertAdvancedConditions.Name = "lcAlertAdvancedConditions";
            this.lcAlertAdvancedConditions.Root = this.lcgAlertAdvancedConditions;
            this.lcAlertAdvancedConditions.Size = new System.Drawing.Size(433, 413);
            this.lcAlertAdvancedConditions.TabIndex = 0;
            // 
            // chkIsCaseSensitive
            // 
            this.chkIsCaseSensitive.Location = new System.Drawing.Point(340, 394);
            this.chkIsCaseSensitive.Name = "chkIsCaseSensitive";
            this.chkIsCaseSensitive.Properties.AllowFocused = false;
            this.chkIsCaseSensitive.Properties.Caption = "Case sensitive";
            this.chkIsCaseSensitive.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Default;
            this.chkIsCaseSensitive.Properties.GlyphVAlignment = DevExpress.Utils.VertAlignment.Default;
            this.chkIsCaseSensitive.Size = new System.Drawing.Size(91, 19);
            this.chkIsCaseSensitive.StyleController = this.lcAlertAdvancedConditions;
            this.chkIsCaseSensitive.TabIndex = 5;
            // 
            // advancedFilter
            // 
            this.advancedFilter.CustomApplications = null;
            this.advancedFilter.CustomDatabases = null;
            this.advancedFilter.CustomLogins = null;
            this.advancedFilter.CustomObjects = null;
            this.advancedFilter.CustomSchemas = null;
            this.advancedFilter.CustomServers = null;
            this.advancedFilter.Location = new System.Drawing.Point(0, 0);
            this.advancedFilter.Mode = SelsaRen.Audit.UI.Shared.Controls.Configure.AdvancedFilterMode.Filter;
            this.advancedFilter.Name = "advancedFilter";
            this.advancedFilter.Size = new System.Drawing.Size(433, 389);
            this.advancedFilter.TabIndex = 4;
            this.advancedFilter.Load += new System.EventHandler(this.advancedFilter_Load);
            // 
            // lcgAlertAdvancedConditions
            // 
            this.lcgAlertAdvancedConditions.AllowCustomizeChildren = false;
            this.lcgAlertAdvancedConditions.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgAlertAdvancedConditions.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciAlertAdvancedConditions,
            this.lciCaseSensitive,
            this.emptySpace});
            this.lcgAlertAdvancedConditions.Location = new System.Drawing.Point(0, 0);
            this.lcgAlertAdvancedConditions.Name = "lcgAlertAdvancedConditions";
            this.lcgAlertAdvancedConditions.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgAlertAdvancedConditions.Size = new System.Drawing.Size(433, 413);
            this.lcgAlertAdvancedConditions.Spacing = new DevExpress.XtraLayout.Utils.Padding(-1, -1, -1, -2);
            this.lcgAlertAdvancedConditions.TextVisible = false;
            // 
            // lciAlertAdvancedConditions
            // 
            this.lciAlertAdvancedConditions.Control = this.advancedFilter;
            this.lciAlertAdvancedConditions.Location = new System.Drawing.Point(0, 0);
            this.lciAlertAdvancedConditions.Name = "lciAlertAdvancedConditions";
            this.lciAlertAdvancedConditions.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lciAlertAdvancedConditions.Size = new System.Drawing.Size(433, 389);
            this.lciAlertAdvancedConditions.TextSize = new System.Drawing.Size(0, 0);
            this.lciAlertAdvancedConditions.TextVisible = false;
            // 
            // lciCaseSensitive
            // 
            this.lciCaseSensitive.Control = this.chkIsCaseSensitive;
            this.lciCaseSensitive.Location = new System.Drawing.Point(338, 389);
            this.lciCaseSensitive.MaxSize = new System.Drawing.Size(95, 25);
            this.lciCaseSensitive.MinSize = new System.Drawing.Size(95, 25);
            this.lciCaseSensitive.Name = "lciCaseSensitive";
            this.lciCaseSensitive.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 5, 2);
            this.lciCaseSensitive.Size = new System.Drawing.Size(95, 25);
            this.lciCaseSensitive.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciCaseSensitive.TextSize = new System.Drawing.Size(0, 0);
            this.lciCaseSensitive.TextVisible = false;
            // 
            // emptySpace
            // 
            this.emptySpace.AllowHotTrack = false;
            this.emptySpace.Location = new System.Drawing.Point(0, 389);
            this.emptySpace.MinSize = new System.Drawing.Size(104, 24);
            this.emptySpace.Name = "emptySpace";
            this.emptySpace.Size = new System.Drawing.Size(338, 25);
            this.emptySpace.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpace.TextSize = new System.Drawing.Size(0, 0);
            // 
            // AlertAdvancedConditions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lcAlertAdvancedConditions);
            this.Name = "AlertAdvancedConditions";
            this.Size = new System.Drawing.Size(433, 413);
            ((System.ComponentModel.ISupportInitialize)(this.lcAlertAdvancedConditions)).EndInit();
            this.lcAlertAdvancedConditions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCaseSensitive.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgAlertAdvancedConditions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAlertAdvancedConditions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCaseSensitive)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpace)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl lcAlertAdvancedConditions;
        private DevExpress.XtraLayout.LayoutControlGroup lcgAlertAdvancedConditions;
        private SelsaRen.Audit.UI.Shared.Controls.Configure.AdvancedFilter advancedFilter;
        private DevExpress.XtraLayout.LayoutControlItem lciAlertAdvancedConditions;
        private DevExpress.XtraEditors.CheckEdit chkIsCaseSensitive;
        private DevExpress.XtraLayout.LayoutControlItem lciCaseSensitive;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpace;
    }
}
