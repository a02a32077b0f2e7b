namespace SelsaRen.Manage.UI.Controls
{
    /// <summary>
    /// Scan results control
    /// </summary>
    public partial class ScanResultsControl : axBaseControl
    {
        #region Class Members

        /// <summary>
        /// A <see cref="DevExpress.XtraLayout.LayoutControl"/>
        /// </summary>
        private DevExpress.XtraLayout.LayoutControl lcRoot;

        /// <summary>
        /// The root <see cref="DevExpress.XtraLayout.LayoutControlGroup"/>
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlGroup Root;

        /// <summary>
        /// Checkbox for asking for credentials for failed logins
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit cbAskCredentials;

        /// <summary>
        /// The checkbox to use Windows authentication
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit chkLogWinAuth;

        /// <summary>
        /// Table to show scan results
        /// </summary>
        private DevExpress.XtraGrid.GridControl gcScanResults;

        /// <summary>
        /// The grid that holds the scan results
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView gvScanResults;

        /// <summary>
        /// Helper that sets up the scan results grid
        /// </summary>
        private SelsaRen.Manage.UI.Classes.GridViewHelper m_gridViewHelper;

        /// <summary>
        /// A <see cref="DevExpress.XtraLayout.LayoutControlItem"/> that holds the checkbox for Windows authentication
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlItem lciWinAuth;

        /// <summary>
        /// A <see cref="DevExpress.XtraLayout.LayoutControlItem"/> that holds checkbox for asking for credentials
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlItem lciAskForCred;

        /// <summary>
        /// An <see cref="DevExpress.XtraLayout.EmptySpaceItem"/>
        /// </summary>
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;

        /// <summary>
        /// An <see cref="DevExpress.XtraLayout.EmptySpaceItem"/>
        /// </summary>
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        /// <summary>
        /// A <see cref="DevExpress.XtraLayout.LayoutControlItem"/> that holds the scan results
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlItem lcigridScanResults;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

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
            this.lcigridScanResults = new DevExpress.XtraLayout.LayoutControlItem();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.gcScanResults = new DevExpress.XtraGrid.GridControl();
            this.gvScanResults = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.chkLogWinAuth = new DevExpress.XtraEditors.CheckEdit();
            this.lciWinAuth = new DevExpress.XtraLayout.LayoutControlItem();
            this.cbAskCredentials = new DevExpress.XtraEditors.CheckEdit();
            this.lciAskForCred = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.lcRoot)).BeginInit();
            this.lcRoot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcigridScanResults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcScanResults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvScanResults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLogWinAuth.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciWinAuth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbAskCredentials.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAskForCred)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            this.SuspendLayout();
            // 
            // lcRoot
            // 
            this.lcRoot.Controls.Add(this.cbAskCredentials);
            this.lcRoot.Controls.Add(this.chkLogWinAuth);
            this.lcRoot.Controls.Add(this.gcScanResults);
            this.lcRoot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcRoot.Location = new System.Drawing.Point(0, 0);
            this.lcRoot.Name = "lcRoot";
            this.lcRoot.Root = this.Root;
            this.lcRoot.Size = new System.Drawing.Size(400, 330);
            this.lcRoot.TabIndex = 0;
            this.lcRoot.Text = "layoutControl1";
            // 
            // lcigridScanResults
            // 
            this.lcigridScanResults.Control = this.gcScanResults;
            this.lcigridScanResults.Location = new System.Drawing.Point(0, 0);
            this.lcigridScanResults.Name = "lcigridScanResults";
            this.lcigridScanResults.Size = new System.Drawing.Size(400, 284);
            this.lcigridScanResults.TextSize = new System.Drawing.Size(0, 0);
            this.lcigridScanResults.TextVisible = false;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lcigridScanResults,
            this.lciWinAuth,
            this.lciAskForCred,
            this.emptySpaceItem2,
            this.emptySpaceItem1});
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.Root.Size = new System.Drawing.Size(400, 330);
            this.Root.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(200, 307);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(200, 23);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // gcScanResults
            // 
            this.gcScanResults.Location = new System.Drawing.Point(2, 2);
            this.gcScanResults.MainView = this.gvScanResults;
            this.gcScanResults.Name = "gcScanResults";
            this.gcScanResults.Size = new System.Drawing.Size(396, 280);
            this.gcScanResults.TabIndex = 4;
            this.gcScanResults.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvScanResults});
            // 
            // gvScanResults
            // 
            this.gvScanResults.GridControl = this.gcScanResults;
            this.gvScanResults.Name = "gvScanResults";
            // 
            // chkLogWinAuth
            // 
            this.chkLogWinAuth.Location = new System.Drawing.Point(2, 286);
            this.chkLogWinAuth.Name = "chkLogWinAuth";
            this.chkLogWinAuth.Properties.Caption = "Log in automatically using Windows authentication";
            this.chkLogWinAuth.Size = new System.Drawing.Size(262, 19);
            this.chkLogWinAuth.StyleController = this.lcRoot;
            this.chkLogWinAuth.TabIndex = 5;
            // 
            // lciWinAuth
            // 
            this.lciWinAuth.Control = this.chkLogWinAuth;
            this.lciWinAuth.Location = new System.Drawing.Point(0, 284);
            this.lciWinAuth.Name = "lciWinAuth";
            this.lciWinAuth.Size = new System.Drawing.Size(266, 23);
            this.lciWinAuth.TextSize = new System.Drawing.Size(0, 0);
            this.lciWinAuth.TextVisible = false;
            // 
            // cbAskCredentials
            // 
            this.cbAskCredentials.Location = new System.Drawing.Point(2, 309);
            this.cbAskCredentials.Name = "cbAskCredentials";
            this.cbAskCredentials.Properties.Caption = "Ask for credentials for failed logins";
            this.cbAskCredentials.Size = new System.Drawing.Size(196, 19);
            this.cbAskCredentials.StyleController = this.lcRoot;
            this.cbAskCredentials.TabIndex = 6;
            // 
            // lciAskForCred
            // 
            this.lciAskForCred.Control = this.cbAskCredentials;
            this.lciAskForCred.Location = new System.Drawing.Point(0, 307);
            this.lciAskForCred.Name = "lciAskForCred";
            this.lciAskForCred.Size = new System.Drawing.Size(200, 23);
            this.lciAskForCred.TextSize = new System.Drawing.Size(0, 0);
            this.lciAskForCred.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(266, 284);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(134, 23);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // ScanResultsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lcRoot);
            this.Name = "ScanResultsControl";
            this.Size = new System.Drawing.Size(400, 330);
            ((System.ComponentModel.ISupportInitialize)(this.lcRoot)).EndInit();
            this.lcRoot.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcigridScanResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcScanResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvScanResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLogWinAuth.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciWinAuth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbAskCredentials.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAskForCred)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
