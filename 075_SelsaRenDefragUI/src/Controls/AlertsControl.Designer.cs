namespace SelsaRen.Defrag.UI.Controls
{
    partial class AlertsControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AlertsControl));
            this.alertsGridControl1 = new AlertsGridControl();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barAndDockingController1 = new DevExpress.XtraBars.BarAndDockingController(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.btnDelete = new DevExpress.XtraBars.BarButtonItem();
            this.btnExport = new DevExpress.XtraBars.BarSubItem();
            this.btnExportCSV = new DevExpress.XtraBars.BarButtonItem();
            this.btnExportXML = new DevExpress.XtraBars.BarButtonItem();
            this.btnExportHTML = new DevExpress.XtraBars.BarButtonItem();
            this.btnFilterBy = new DevExpress.XtraBars.BarSubItem();
            this.btnFilterByResult = new DevExpress.XtraBars.BarSubItem();
            this.btnFilterResultInfo = new DevExpress.XtraBars.BarButtonItem();
            this.btnFilterResultWarning = new DevExpress.XtraBars.BarButtonItem();
            this.btnFilterResultError = new DevExpress.XtraBars.BarButtonItem();
            this.btnFilterResultFatal = new DevExpress.XtraBars.BarButtonItem();
            this.btnFilterResultCancelled = new DevExpress.XtraBars.BarButtonItem();
            this.btnFilterResultExpired = new DevExpress.XtraBars.BarButtonItem();
            this.btnRefresh = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.alertsGridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            this.SuspendLayout();
            // 
            // alertsGridControl1
            // 
            this.alertsGridControl1.Cursor = System.Windows.Forms.Cursors.Default;
            this.alertsGridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.alertsGridControl1.Location = new System.Drawing.Point(0, 0);
            this.alertsGridControl1.Name = "alertsGridControl1";
            this.alertsGridControl1.Size = new System.Drawing.Size(887, 448);
            this.alertsGridControl1.TabIndex = 0;
            // 
            // barManager1
            // 
            this.barManager1.Controller = this.barAndDockingController1;
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnDelete,
            this.btnExport,
            this.btnFilterBy,
            this.btnRefresh,
            this.btnExportCSV,
            this.btnExportXML,
            this.btnExportHTML,
            this.btnFilterByResult,
            this.btnFilterResultInfo,
            this.btnFilterResultWarning,
            this.btnFilterResultError,
            this.btnFilterResultFatal,
            this.btnFilterResultCancelled,
            this.btnFilterResultExpired});
            this.barManager1.MaxItemId = 14;
            // 
            // barAndDockingController1
            // 
            this.barAndDockingController1.PropertiesBar.DefaultGlyphSize = new System.Drawing.Size(16, 16);
            this.barAndDockingController1.PropertiesBar.DefaultLargeGlyphSize = new System.Drawing.Size(32, 32);
            this.barAndDockingController1.PropertiesBar.ScaleIcons = false;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new System.Drawing.Size(887, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 448);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new System.Drawing.Size(887, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 448);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(887, 0);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 448);
            // 
            // btnDelete
            // 
            this.btnDelete.Caption = "Delete";
            this.btnDelete.Id = 0;
            this.btnDelete.Name = "btnDelete";
            // 
            // btnExport
            // 
            this.btnExport.Caption = "Export";
            this.btnExport.Id = 1;
            this.btnExport.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnExportCSV),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnExportXML),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnExportHTML)});
            this.btnExport.Name = "btnExport";
            // 
            // btnExportCSV
            // 
            this.btnExportCSV.Caption = "CSV";
            this.btnExportCSV.Id = 4;
            this.btnExportCSV.Name = "btnExportCSV";
            // 
            // btnExportXML
            // 
            this.btnExportXML.Caption = "XML";
            this.btnExportXML.Id = 5;
            this.btnExportXML.Name = "btnExportXML";
            // 
            // btnExportHTML
            // 
            this.btnExportHTML.Caption = "HTML";
            this.btnExportHTML.Id = 6;
            this.btnExportHTML.Name = "btnExportHTML";
            // 
            // btnFilterBy
            // 
            this.btnFilterBy.Caption = "Filter by";
            this.btnFilterBy.Id = 2;
            this.btnFilterBy.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnFilterByResult)});
            this.btnFilterBy.Name = "btnFilterBy";
            // 
            // btnFilterByResult
            // 
            this.btnFilterByResult.Caption = "Result";
            this.btnFilterByResult.Id = 7;
            this.btnFilterByResult.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnFilterResultInfo),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnFilterResultWarning),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnFilterResultError),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnFilterResultFatal),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnFilterResultCancelled),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnFilterResultExpired)});
            this.btnFilterByResult.Name = "btnFilterByResult";
            // 
            // btnFilterResultInfo
            // 
            this.btnFilterResultInfo.Caption = "Info";
            this.btnFilterResultInfo.Id = 8;
            this.btnFilterResultInfo.Name = "btnFilterResultInfo";
            this.btnFilterResultInfo.Tag = 0;
            // 
            // btnFilterResultWarning
            // 
            this.btnFilterResultWarning.Caption = "Warning";
            this.btnFilterResultWarning.Id = 9;
            this.btnFilterResultWarning.Name = "btnFilterResultWarning";
            this.btnFilterResultWarning.Tag = 1;
            // 
            // btnFilterResultError
            // 
            this.btnFilterResultError.Caption = "Error";
            this.btnFilterResultError.Id = 10;
            this.btnFilterResultError.Name = "btnFilterResultError";
            this.btnFilterResultError.Tag = 2;
            // 
            // btnFilterResultFatal
            // 
            this.btnFilterResultFatal.Caption = "Fatal";
            this.btnFilterResultFatal.Id = 11;
            this.btnFilterResultFatal.Name = "btnFilterResultFatal";
            this.btnFilterResultFatal.Tag = 3;
            // 
            // btnFilterResultCancelled
            // 
            this.btnFilterResultCancelled.Caption = "Cancelled";
            this.btnFilterResultCancelled.Id = 12;
            this.btnFilterResultCancelled.Name = "btnFilterResultCancelled";
            this.btnFilterResultCancelled.Tag = 4;
            // 
            // btnFilterResultExpired
            // 
            this.btnFilterResultExpired.Caption = "Expired";
            this.btnFilterResultExpired.Id = 13;
            this.btnFilterResultExpired.Name = "btnFilterResultExpired";
            this.btnFilterResultExpired.Tag = 5;
            // 
            // btnRefresh
            // 
            this.btnRefresh.Caption = "Refresh";
            this.btnRefresh.Id = 3;
            this.btnRefresh.Name = "btnRefresh";
            // 
            // popupMenu1
            // 
            this.popupMenu1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDelete),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnExport),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnFilterBy),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnRefresh, true)});
            this.popupMenu1.Manager = this.barManager1;
            this.popupMenu1.Name = "popupMenu1";
            // 
            // imageCollection1
            // 
            this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            // 
            // AlertsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.alertsGridControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "AlertsControl";
            this.Size = new System.Drawing.Size(887, 448);
            ((System.ComponentModel.ISupportInitialize)(this.alertsGridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private AlertsGridControl alertsGridControl1;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.PopupMenu popupMenu1;
        private DevExpress.XtraBars.BarButtonItem btnDelete;
        private DevExpress.XtraBars.BarSubItem btnExport;
        private DevExpress.XtraBars.BarButtonItem btnExportCSV;
        private DevExpress.XtraBars.BarButtonItem btnExportXML;
        private DevExpress.XtraBars.BarButtonItem btnExportHTML;
        private DevExpress.XtraBars.BarSubItem btnFilterBy;
        private DevExpress.XtraBars.BarButtonItem btnRefresh;
        private DevExpress.XtraBars.BarSubItem btnFilterByResult;
        private DevExpress.XtraBars.BarButtonItem btnFilterResultInfo;
        private DevExpress.XtraBars.BarButtonItem btnFilterResultWarning;
        private DevExpress.XtraBars.BarButtonItem btnFilterResultError;
        private DevExpress.XtraBars.BarButtonItem btnFilterResultFatal;
        private DevExpress.XtraBars.BarButtonItem btnFilterResultCancelled;
        private DevExpress.XtraBars.BarButtonItem btnFilterResultExpired;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraBars.BarAndDockingController barAndDockingController1;
    }
}
