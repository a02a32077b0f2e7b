namespace SelsaRen.Audit.UI.Shared.Reports.Controls.ReportEditControl
{
  partial class ReportEditAdvancedControl
  {
    #region Component Designer generated code

    /// <summary>
    ///   Required method for Designer support - do not modify
    ///   the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
            this.layoutControl2 = new DevExpress.XtraLayout.LayoutControl();
            this.afAdvancedFilter = new global::SelsaRen.Audit.UI.Shared.Controls.Configure.AdvancedFilter();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl2)).BeginInit();
            this.layoutControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl2
            // 
            this.layoutControl2.AllowCustomization = false;
            this.layoutControl2.Controls.Add(this.afAdvancedFilter);
            this.layoutControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl2.Location = new System.Drawing.Point(0, 0);
            this.layoutControl2.Name = "layoutControl2";
            this.layoutControl2.Root = this.layoutControlGroup1;
            this.layoutControl2.Size = new System.Drawing.Size(567, 256);
            this.layoutControl2.TabIndex = 1;
            this.layoutControl2.Text = "layoutControl2";
            // 
            // afAdvancedFilter
            // 
            this.afAdvancedFilter.CustomApplications = null;
            this.afAdvancedFilter.CustomDatabases = null;
            this.afAdvancedFilter.CustomLogins = null;
            this.afAdvancedFilter.CustomObjects = null;
            this.afAdvancedFilter.CustomSchemas = null;
            this.afAdvancedFilter.CustomServers = null;
            this.afAdvancedFilter.Location = new System.Drawing.Point(2, 2);
            this.afAdvancedFilter.Mode = global::SelsaRen.Audit.UI.Shared.Controls.Configure.AdvancedFilterMode.Report;
            this.afAdvancedFilter.Name = "afAdvancedFilter";
            this.afAdvancedFilter.Size = new System.Drawing.Size(563, 252);
            this.afAdvancedFilter.TabIndex = 78;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(567, 256);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.afAdvancedFilter;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(567, 256);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // ReportEditAdvancedControl
            // 
            this.Controls.Add(this.layoutControl2);
            this.Name = "ReportEditAdvancedControl";
            this.Size = new System.Drawing.Size(567, 256);
            this.Load += new System.EventHandler(this.ReportEditAdvancedControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl2)).EndInit();
            this.layoutControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            this.ResumeLayout(false);

    }

    #endregion

    private DevExpress.XtraLayout.LayoutControl layoutControl2;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
    private global::SelsaRen.Audit.UI.Shared.Controls.Configure.AdvancedFilter afAdvancedFilter;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
  }
}
