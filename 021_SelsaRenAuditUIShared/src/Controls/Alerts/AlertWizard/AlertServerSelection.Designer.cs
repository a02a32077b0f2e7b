namespace SelsaRen.Audit.UI.Shared.Controls.Alerts.AlertWizard
{
    partial class AlertServerSelection
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.lcAlertServerSelection = new DevExpress.XtraLayout.LayoutControl();
            this.lstServers = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.lcgAlertServerSelection = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciAlertServerSelection = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.lcAlertServerSelection)).BeginInit();
            this.lcAlertServerSelection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lstServers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgAlertServerSelection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAlertServerSelection)).BeginInit();
            this.SuspendLayout();
            // 
            // lcAlertServerSelection
            // 
            this.lcAlertServerSelection.AllowCustomization = false;
            this.lcAlertServerSelection.Controls.Add(this.lstServers);
            this.lcAlertServerSelection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcAlertServerSelection.Location = new System.Drawing.Point(0, 0);
            this.lcAlertServerSelection.Name = "lcAlertServerSelection";
            this.lcAlertServerSelection.Root = this.lcgAlertServerSelection;
            this.lcAlertServerSelection.Size = new System.Drawing.Size(307, 343);
            this.lcAlertServerSelection.TabIndex = 0;
            // 
            // lstServers
            // 
            this.lstServers.CheckOnClick = true;
            this.lstServers.Cursor = System.Windows.Forms.Cursors.Default;
            this.lstServers.ItemAutoHeight = true;
            this.lstServers.ItemHeight = 30;
            this.lstServers.Location = new System.Drawing.Point(2, 30);
            this.lstServers.Name = "lstServers";
            this.lstServers.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.lstServers.ShowFocusRect = false;
            this.lstServers.Size = new System.Drawing.Size(303, 311);
            this.lstServers.StyleController = this.lcAlertServerSelection;
            this.lstServers.TabIndex = 10;
            // 
            // lcgAlertServerSelection
            // 
            this.lcgAlertServerSelection.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgAlertServerSelection.GroupBordersVisible = false;
            this.lcgAlertServerSelection.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciAlertServerSelection});
            this.lcgAlertServerSelection.Location = new System.Drawing.Point(0, 0);
            this.lcgAlertServerSelection.Name = "lcgAlertServerSelection";
            this.lcgAlertServerSelection.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgAlertServerSelection.Size = new System.Drawing.Size(307, 343);
            this.lcgAlertServerSelection.TextVisible = false;
            // 
            // lciAlertServerSelection
            // 
            this.lciAlertServerSelection.Control = this.lstServers;
            this.lciAlertServerSelection.CustomizationFormText = "Select SQL Servers that this alert monitors";
            this.lciAlertServerSelection.Location = new System.Drawing.Point(0, 0);
            this.lciAlertServerSelection.Name = "lciAlertServerSelection";
            this.lciAlertServerSelection.Size = new System.Drawing.Size(307, 343);
            this.lciAlertServerSelection.Text = "Select SQL Servers that this alert monitors";
            this.lciAlertServerSelection.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.lciAlertServerSelection.TextLocation = DevExpress.Utils.Locations.Top;
            this.lciAlertServerSelection.TextSize = new System.Drawing.Size(203, 13);
            this.lciAlertServerSelection.TextToControlDistance = 15;
            // 
            // AlertServerSelection
            // 
            this.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.Appearance.ForeColor = System.Drawing.Color.Transparent;
            this.Appearance.Options.UseBackColor = true;
            this.Appearance.Options.UseForeColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lcAlertServerSelection);
            this.Name = "AlertServerSelection";
            this.Size = new System.Drawing.Size(307, 343);
            ((System.ComponentModel.ISupportInitialize)(this.lcAlertServerSelection)).EndInit();
            this.lcAlertServerSelection.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lstServers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgAlertServerSelection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAlertServerSelection)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl lcAlertServerSelection;
        private DevExpress.XtraLayout.LayoutControlGroup lcgAlertServerSelection;
        private DevExpress.XtraEditors.CheckedListBoxControl lstServers;
        private DevExpress.XtraLayout.LayoutControlItem lciAlertServerSelection;
    }
}
