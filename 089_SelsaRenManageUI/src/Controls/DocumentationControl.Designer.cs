namespace SelsaRen.Manage.UI.Controls
{
    partial class DocumentationControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lcRoot = new DevExpress.XtraLayout.LayoutControl();
            this.btnAxDefaults = new DevExpress.XtraEditors.SimpleButton();
            this.btnMyDefaults = new DevExpress.XtraEditors.SimpleButton();
            this.btnSaveMyDefaults = new DevExpress.XtraEditors.SimpleButton();
            this.documentationFiltersControl = new DocumentationFiltersControl();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciServerProperties = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciSelsaRenDefaults = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciMyDefaults = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciSaveMyDefaults = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.lcRoot)).BeginInit();
            this.lcRoot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciServerProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSelsaRenDefaults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciMyDefaults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSaveMyDefaults)).BeginInit();
            this.SuspendLayout();
            // 
            // lcRoot
            // 
            this.lcRoot.Controls.Add(this.btnAxDefaults);
            this.lcRoot.Controls.Add(this.btnMyDefaults);
            this.lcRoot.Controls.Add(this.btnSaveMyDefaults);
            this.lcRoot.Controls.Add(this.documentationFiltersControl);
            this.lcRoot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcRoot.Location = new System.Drawing.Point(0, 0);
            this.lcRoot.Name = "lcRoot";
            this.lcRoot.Root = this.Root;
            this.lcRoot.Size = new System.Drawing.Size(570, 544);
            this.lcRoot.TabIndex = 0;
            this.lcRoot.Text = "layoutControl1";
            // 
            // btnAxDefaults
            // 
            this.btnAxDefaults.Location = new System.Drawing.Point(2, 520);
            this.btnAxDefaults.MinimumSize = new System.Drawing.Size(75, 22);
            this.btnAxDefaults.Name = "btnAxDefaults";
            this.btnAxDefaults.Size = new System.Drawing.Size(94, 22);
            this.btnAxDefaults.StyleController = this.lcRoot;
            this.btnAxDefaults.TabIndex = 10;
            this.btnAxDefaults.Text = "SelsaRen defaults";
            this.btnAxDefaults.Click += new System.EventHandler(this.btnAxDefaults_Click);
            // 
            // btnMyDefaults
            // 
            this.btnMyDefaults.Location = new System.Drawing.Point(100, 520);
            this.btnMyDefaults.MinimumSize = new System.Drawing.Size(75, 22);
            this.btnMyDefaults.Name = "btnMyDefaults";
            this.btnMyDefaults.Size = new System.Drawing.Size(75, 22);
            this.btnMyDefaults.StyleController = this.lcRoot;
            this.btnMyDefaults.TabIndex = 9;
            this.btnMyDefaults.Text = "My defaults";
            this.btnMyDefaults.Click += new System.EventHandler(this.btnMyDefaults_Click);
            // 
            // btnSaveMyDefaults
            // 
            this.btnSaveMyDefaults.Location = new System.Drawing.Point(478, 520);
            this.btnSaveMyDefaults.MinimumSize = new System.Drawing.Size(75, 22);
            this.btnSaveMyDefaults.Name = "btnSaveMyDefaults";
            this.btnSaveMyDefaults.Size = new System.Drawing.Size(90, 22);
            this.btnSaveMyDefaults.StyleController = this.lcRoot;
            this.btnSaveMyDefaults.TabIndex = 8;
            this.btnSaveMyDefaults.Text = "Save my defaults";
            this.btnSaveMyDefaults.Click += new System.EventHandler(this.btnSaveMyDefaults_Click);
            // 
            // documentationFiltersControl
            // 
            this.documentationFiltersControl.Location = new System.Drawing.Point(2, 2);
            this.documentationFiltersControl.Name = "documentationFiltersControl";
            this.documentationFiltersControl.Size = new System.Drawing.Size(566, 496);
            this.documentationFiltersControl.TabIndex = 5;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciServerProperties,
            this.emptySpaceItem1,
            this.lciSelsaRenDefaults,
            this.lciMyDefaults,
            this.lciSaveMyDefaults});
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.Root.Size = new System.Drawing.Size(570, 544);
            this.Root.TextVisible = false;
            // 
            // lciServerProperties
            // 
            this.lciServerProperties.Control = this.documentationFiltersControl;
            this.lciServerProperties.Location = new System.Drawing.Point(0, 0);
            this.lciServerProperties.Name = "lciServerProperties";
            this.lciServerProperties.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 20);
            this.lciServerProperties.Size = new System.Drawing.Size(570, 518);
            this.lciServerProperties.TextSize = new System.Drawing.Size(0, 0);
            this.lciServerProperties.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(177, 518);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(299, 26);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciSelsaRenDefaults
            // 
            this.lciSelsaRenDefaults.Control = this.btnAxDefaults;
            this.lciSelsaRenDefaults.Location = new System.Drawing.Point(0, 518);
            this.lciSelsaRenDefaults.MaxSize = new System.Drawing.Size(98, 26);
            this.lciSelsaRenDefaults.MinSize = new System.Drawing.Size(98, 26);
            this.lciSelsaRenDefaults.Name = "lciSelsaRenDefaults";
            this.lciSelsaRenDefaults.Size = new System.Drawing.Size(98, 26);
            this.lciSelsaRenDefaults.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciSelsaRenDefaults.TextSize = new System.Drawing.Size(0, 0);
            this.lciSelsaRenDefaults.TextVisible = false;
            // 
            // lciMyDefaults
            // 
            this.lciMyDefaults.Control = this.btnMyDefaults;
            this.lciMyDefaults.Location = new System.Drawing.Point(98, 518);
            this.lciMyDefaults.MaxSize = new System.Drawing.Size(79, 26);
            this.lciMyDefaults.MinSize = new System.Drawing.Size(79, 26);
            this.lciMyDefaults.Name = "lciMyDefaults";
            this.lciMyDefaults.Size = new System.Drawing.Size(79, 26);
            this.lciMyDefaults.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciMyDefaults.TextSize = new System.Drawing.Size(0, 0);
            this.lciMyDefaults.TextVisible = false;
            // 
            // lciSaveMyDefaults
            // 
            this.lciSaveMyDefaults.Control = this.btnSaveMyDefaults;
            this.lciSaveMyDefaults.Location = new System.Drawing.Point(476, 518);
            this.lciSaveMyDefaults.MaxSize = new System.Drawing.Size(94, 26);
            this.lciSaveMyDefaults.MinSize = new System.Drawing.Size(94, 26);
            this.lciSaveMyDefaults.Name = "lciSaveMyDefaults";
            this.lciSaveMyDefaults.Size = new System.Drawing.Size(94, 26);
            this.lciSaveMyDefaults.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciSaveMyDefaults.TextSize = new System.Drawing.Size(0, 0);
            this.lciSaveMyDefaults.TextVisible = false;
            // 
            // DocumentationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lcRoot);
            this.Name = "DocumentationControl";
            this.Size = new System.Drawing.Size(570, 544);
            ((System.ComponentModel.ISupportInitialize)(this.lcRoot)).EndInit();
            this.lcRoot.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciServerProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSelsaRenDefaults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciMyDefaults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSaveMyDefaults)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl lcRoot;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DocumentationFiltersControl documentationFiltersControl;
        private DevExpress.XtraLayout.LayoutControlItem lciServerProperties;
        private DevExpress.XtraEditors.SimpleButton btnAxDefaults;
        private DevExpress.XtraEditors.SimpleButton btnMyDefaults;
        private DevExpress.XtraEditors.SimpleButton btnSaveMyDefaults;
        private DevExpress.XtraLayout.LayoutControlItem lciSelsaRenDefaults;
        private DevExpress.XtraLayout.LayoutControlItem lciMyDefaults;
        private DevExpress.XtraLayout.LayoutControlItem lciSaveMyDefaults;
    }
}
