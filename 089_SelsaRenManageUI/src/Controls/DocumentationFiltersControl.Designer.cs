namespace SelsaRen.Manage.UI.Controls
{
    partial class DocumentationFiltersControl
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
            this.lcRoot = new DevExpress.XtraLayout.LayoutControl();
            this.treeList = new DevExpress.XtraTreeList.TreeList();
            this.tlColumnBase = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.lcRoot)).BeginInit();
            this.lcRoot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // lcRoot
            // 
            this.lcRoot.Controls.Add(this.treeList);
            this.lcRoot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcRoot.Location = new System.Drawing.Point(0, 0);
            this.lcRoot.Name = "lcRoot";
            this.lcRoot.Root = this.Root;
            this.lcRoot.Size = new System.Drawing.Size(277, 594);
            this.lcRoot.TabIndex = 0;
            this.lcRoot.Text = "layoutControl1";
            // 
            // treeList
            // 
            this.treeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlColumnBase});
            this.treeList.Location = new System.Drawing.Point(2, 2);
            this.treeList.Name = "treeList";
            this.treeList.BeginUnboundLoad();
            this.treeList.AppendNode(new object[] {
            "All properties"}, -1, System.Windows.Forms.CheckState.Indeterminate, "string");
            this.treeList.AppendNode(new object[] {
            "Server"}, 0, "Server");
            this.treeList.AppendNode(new object[] {
            "Information"}, 1, "Information");
            this.treeList.AppendNode(new object[] {
            "Settings"}, 1, "Settings");
            this.treeList.AppendNode(new object[] {
            "Configuration"}, 1, "Configuration");
            this.treeList.AppendNode(new object[] {
            "User options"}, 1, "User options");
            this.treeList.AppendNode(new object[] {
            "Server objects"}, 0);
            this.treeList.AppendNode(new object[] {
            "SqlAgent"}, 6, "SqlAgent");
            this.treeList.AppendNode(new object[] {
            "Database"}, 6, "Database");
            this.treeList.AppendNode(new object[] {
            "DatabaseMail"}, 6, "DatabaseMail");
            this.treeList.AppendNode(new object[] {
            "AvailabilityGroup"}, 6, "AvailabilityGroup");
            this.treeList.AppendNode(new object[] {
            "SystemDataType"}, 6, "SystemDataType");
            this.treeList.AppendNode(new object[] {
            "SystemMessage"}, 6, "SystemMessage");
            this.treeList.AppendNode(new object[] {
            "UserDefinedMessage"}, 6, "UserDefinedMessage");
            this.treeList.AppendNode(new object[] {
            "ServiceMasterKey"}, 6, "ServiceMasterKey");
            this.treeList.AppendNode(new object[] {
            "EndPoint"}, 6, "EndPoint");
            this.treeList.AppendNode(new object[] {
            "Collation"}, 6, "Collation");
            this.treeList.AppendNode(new object[] {
            "Audit"}, 6, "Audit");
            this.treeList.AppendNode(new object[] {
            "ServerAuditSpecification"}, 6, "ServerAuditSpecification");
            this.treeList.AppendNode(new object[] {
            "CryptographicProvider"}, 6, "CryptographicProvider");
            this.treeList.AppendNode(new object[] {
            "Language"}, 6, "Language");
            this.treeList.AppendNode(new object[] {
            "FullTextService"}, 6, "FullTextService");
            this.treeList.AppendNode(new object[] {
            "ServerTrigger"}, 6, "ServerTrigger");
            this.treeList.AppendNode(new object[] {
            "SqlServerEngineServerRole"}, 6, "SqlServerEngineServerRole");
            this.treeList.AppendNode(new object[] {
            "SqlServerEngineBackupDevice"}, 6, "SqlServerEngineBackupDevice");
            this.treeList.AppendNode(new object[] {
            "SqlServerEngineCredential"}, 6, "SqlServerEngineCredential");
            this.treeList.AppendNode(new object[] {
            "SqlServerEngineLinkedServer"}, 6, "SqlServerEngineLinkedServer");
            this.treeList.AppendNode(new object[] {
            "SqlServerEngineLogin"}, 6, "SqlServerEngineLogin");
            this.treeList.EndUnboundLoad();
            this.treeList.OptionsBehavior.AllowRecursiveNodeChecking = true;
            this.treeList.OptionsView.CheckBoxStyle = DevExpress.XtraTreeList.DefaultNodeCheckBoxStyle.Check;
            this.treeList.Size = new System.Drawing.Size(273, 590);
            this.treeList.TabIndex = 4;
            // 
            // tlColumnBase
            // 
            this.tlColumnBase.Caption = "Column base";
            this.tlColumnBase.FieldName = "columnBase";
            this.tlColumnBase.Name = "tlColumnBase";
            this.tlColumnBase.Visible = true;
            this.tlColumnBase.VisibleIndex = 0;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.Root.Size = new System.Drawing.Size(277, 594);
            this.Root.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.treeList;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(277, 594);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // DocumentationFiltersControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lcRoot);
            this.Name = "DocumentationFiltersControl";
            this.Size = new System.Drawing.Size(277, 594);
            ((System.ComponentModel.ISupportInitialize)(this.lcRoot)).EndInit();
            this.lcRoot.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl lcRoot;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        public DevExpress.XtraTreeList.TreeList treeList;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlColumnBase;
    }
}
