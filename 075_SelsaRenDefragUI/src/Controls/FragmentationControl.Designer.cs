namespace SelsaRen.Defrag.UI.Controls
{
    partial class FragmentationControl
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FragmentationControl));
            this.repositoryItemCheckEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.repositoryItemMemoEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.repositoryItemCheckEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.repositoryItemMemoEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.repositoryItemMemoEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.fragmentationGridControl1 = new SelsaRen.Defrag.UI.Controls.FragmentationGridControl();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barAndDockingController1 = new DevExpress.XtraBars.BarAndDockingController(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.btnFastAnalyze = new DevExpress.XtraBars.BarButtonItem();
            this.btnDeepAnalyze = new DevExpress.XtraBars.BarButtonItem();
            this.btnReorganize = new DevExpress.XtraBars.BarButtonItem();
            this.btnRebuild = new DevExpress.XtraBars.BarButtonItem();
            this.btnRebuildOnline = new DevExpress.XtraBars.BarButtonItem();
            this.btnRefresh = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItem1 = new DevExpress.XtraBars.BarSubItem();
            this.btnHighOnly = new DevExpress.XtraBars.BarButtonItem();
            this.btnMediumAndHigher = new DevExpress.XtraBars.BarButtonItem();
            this.btnAllFragmented = new DevExpress.XtraBars.BarButtonItem();
            this.btnSetFillFactor = new DevExpress.XtraBars.BarButtonItem();
            this.btnResume = new DevExpress.XtraBars.BarButtonItem();
            this.btnPause = new DevExpress.XtraBars.BarButtonItem();
            this.btnCancel = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.btnDuplicateIndex = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fragmentationGridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            this.SuspendLayout();
            // 
            // repositoryItemCheckEdit3
            // 
            this.repositoryItemCheckEdit3.AutoHeight = false;
            this.repositoryItemCheckEdit3.Caption = "";
            this.repositoryItemCheckEdit3.Name = "repositoryItemCheckEdit3";
            // 
            // repositoryItemMemoEdit3
            // 
            this.repositoryItemMemoEdit3.Name = "repositoryItemMemoEdit3";
            this.repositoryItemMemoEdit3.ScrollBars = System.Windows.Forms.ScrollBars.None;
            // 
            // repositoryItemCheckEdit2
            // 
            this.repositoryItemCheckEdit2.AutoHeight = false;
            this.repositoryItemCheckEdit2.Caption = "";
            this.repositoryItemCheckEdit2.Name = "repositoryItemCheckEdit2";
            // 
            // repositoryItemMemoEdit2
            // 
            this.repositoryItemMemoEdit2.Name = "repositoryItemMemoEdit2";
            this.repositoryItemMemoEdit2.ScrollBars = System.Windows.Forms.ScrollBars.None;
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.AutoHeight = false;
            this.repositoryItemCheckEdit1.Caption = "";
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // repositoryItemMemoEdit1
            // 
            this.repositoryItemMemoEdit1.Name = "repositoryItemMemoEdit1";
            this.repositoryItemMemoEdit1.ScrollBars = System.Windows.Forms.ScrollBars.None;
            // 
            // fragmentationGridControl1
            // 
            this.fragmentationGridControl1.Cursor = System.Windows.Forms.Cursors.Default;
            this.fragmentationGridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fragmentationGridControl1.Location = new System.Drawing.Point(0, 0);
            this.fragmentationGridControl1.Name = "fragmentationGridControl1";
            this.fragmentationGridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit3,
            this.repositoryItemMemoEdit3,
            this.repositoryItemCheckEdit2,
            this.repositoryItemMemoEdit2,
            this.repositoryItemCheckEdit1,
            this.repositoryItemMemoEdit1});
            this.fragmentationGridControl1.Size = new System.Drawing.Size(1033, 421);
            this.fragmentationGridControl1.TabIndex = 0;
            // 
            // barManager1
            // 
            this.barManager1.AllowCustomization = false;
            this.barManager1.Controller = this.barAndDockingController1;
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnFastAnalyze,
            this.btnDeepAnalyze,
            this.btnReorganize,
            this.btnRebuild,
            this.btnRebuildOnline,
            this.btnRefresh,
            this.barSubItem1,
            this.btnHighOnly,
            this.btnMediumAndHigher,
            this.btnAllFragmented,
            this.btnSetFillFactor,
            this.btnResume,
            this.btnPause,
            this.btnCancel,
            this.btnDuplicateIndex});
            this.barManager1.MaxItemId = 15;
            // 
            // barAndDockingController1
            // 
            this.barAndDockingController1.PropertiesBar.ScaleIcons = false;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new System.Drawing.Size(1033, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 421);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new System.Drawing.Size(1033, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 421);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(1033, 0);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 421);
            // 
            // btnFastAnalyze
            // 
            this.btnFastAnalyze.Caption = "Analyze (fast)";
            this.btnFastAnalyze.Id = 0;
            this.btnFastAnalyze.Name = "btnFastAnalyze";
            // 
            // btnDeepAnalyze
            // 
            this.btnDeepAnalyze.Caption = "Analyze (deep)";
            this.btnDeepAnalyze.Id = 1;
            this.btnDeepAnalyze.Name = "btnDeepAnalyze";
            // 
            // btnReorganize
            // 
            this.btnReorganize.Caption = "Reorganize";
            this.btnReorganize.Id = 2;
            this.btnReorganize.Name = "btnReorganize";
            // 
            // btnRebuild
            // 
            this.btnRebuild.Caption = "Rebuild";
            this.btnRebuild.Id = 3;
            this.btnRebuild.Name = "btnRebuild";
            // 
            // btnRebuildOnline
            // 
            this.btnRebuildOnline.Caption = "Rebuild online";
            this.btnRebuildOnline.Id = 4;
            this.btnRebuildOnline.Name = "btnRebuildOnline";
            // 
            // btnRefresh
            // 
            this.btnRefresh.Caption = "Refresh";
            this.btnRefresh.Id = 5;
            this.btnRefresh.Name = "btnRefresh";
            // 
            // barSubItem1
            // 
            this.barSubItem1.Caption = "Check by fragmentation";
            this.barSubItem1.Id = 6;
            this.barSubItem1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnHighOnly),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnMediumAndHigher),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAllFragmented)});
            this.barSubItem1.Name = "barSubItem1";
            // 
            // btnHighOnly
            // 
            this.btnHighOnly.Caption = "High only";
            this.btnHighOnly.Id = 7;
            this.btnHighOnly.Name = "btnHighOnly";
            this.btnHighOnly.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnHighOnly_ItemClick);
            // 
            // btnMediumAndHigher
            // 
            this.btnMediumAndHigher.Caption = "Medium and higher";
            this.btnMediumAndHigher.Id = 8;
            this.btnMediumAndHigher.Name = "btnMediumAndHigher";
            this.btnMediumAndHigher.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnMediumAndHigher_ItemClick);
            // 
            // btnAllFragmented
            // 
            this.btnAllFragmented.Caption = "All fragmented indexes";
            this.btnAllFragmented.Id = 9;
            this.btnAllFragmented.Name = "btnAllFragmented";
            this.btnAllFragmented.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAllFragmented_ItemClick);
            // 
            // btnSetFillFactor
            // 
            this.btnSetFillFactor.Caption = "Fill factor";
            this.btnSetFillFactor.Id = 10;
            this.btnSetFillFactor.Name = "btnSetFillFactor";
            // 
            // btnResume
            // 
            this.btnResume.Caption = "Resume";
            this.btnResume.Id = 11;
            this.btnResume.Name = "btnResume";
            // 
            // btnPause
            // 
            this.btnPause.Caption = "Pause";
            this.btnPause.Id = 12;
            this.btnPause.Name = "btnPause";
            // 
            // btnCancel
            // 
            this.btnCancel.Caption = "Cancel";
            this.btnCancel.Id = 13;
            this.btnCancel.Name = "btnCancel";
            // 
            // popupMenu1
            // 
            this.popupMenu1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnFastAnalyze),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDeepAnalyze),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnReorganize),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnRebuild),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnRebuildOnline),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnSetFillFactor),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDuplicateIndex),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnResume, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnPause),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnCancel),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnRefresh, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItem1, true)});
            this.popupMenu1.Manager = this.barManager1;
            this.popupMenu1.Name = "popupMenu1";
            // 
            // imageCollection1
            // 
            this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            // 
            // btnDuplicateIndex
            // 
            this.btnDuplicateIndex.Caption = "Duplicate index";
            this.btnDuplicateIndex.Id = 14;
            this.btnDuplicateIndex.Name = "btnDuplicateIndex";
            // 
            // FragmentationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.fragmentationGridControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "FragmentationControl";
            this.Size = new System.Drawing.Size(1033, 421);
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fragmentationGridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private FragmentationGridControl fragmentationGridControl1;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit1;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.PopupMenu popupMenu1;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit2;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit2;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit3;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit3;
        private DevExpress.XtraBars.BarButtonItem btnFastAnalyze;
        private DevExpress.XtraBars.BarButtonItem btnDeepAnalyze;
        private DevExpress.XtraBars.BarButtonItem btnReorganize;
        private DevExpress.XtraBars.BarButtonItem btnRebuild;
        private DevExpress.XtraBars.BarButtonItem btnRebuildOnline;
        private DevExpress.XtraBars.BarButtonItem btnRefresh;
        private DevExpress.XtraBars.BarSubItem barSubItem1;
        private DevExpress.XtraBars.BarButtonItem btnHighOnly;
        private DevExpress.XtraBars.BarButtonItem btnMediumAndHigher;
        private DevExpress.XtraBars.BarButtonItem btnAllFragmented;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraBars.BarButtonItem btnSetFillFactor;
        private DevExpress.XtraBars.BarButtonItem btnResume;
        private DevExpress.XtraBars.BarButtonItem btnPause;
        private DevExpress.XtraBars.BarButtonItem btnCancel;
        private DevExpress.XtraBars.BarAndDockingController barAndDockingController1;
        private DevExpress.XtraBars.BarButtonItem btnDuplicateIndex;
    }
}
