namespace SelsaRen.SourceControlUI.UI.Forms
{
    partial class DatabaseUpdaterForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.btnSaveScript = new DevExpress.XtraEditors.SimpleButton();
            this.lcBtns = new DevExpress.XtraLayout.LayoutControl();
            this.databaseUpdaterCtrl = new SelsaRen.SourceControlUI.UI.Controls.DatabaseUpdaterCtrl();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnSave = new DevExpress.XtraEditors.SimpleButton();
            this.btnOpenScript = new DevExpress.XtraEditors.SimpleButton();
            this.lcgBtns = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciBtnSaveScript = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciBtnSave = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcibtnOpenScript = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciBtnCancel = new DevExpress.XtraLayout.LayoutControlItem();
            this.esi1Btns = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lcDatabase = new DevExpress.XtraLayout.LayoutControlItem();
            this.esi2Btns = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.lcBtns)).BeginInit();
            this.lcBtns.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcgBtns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciBtnSaveScript)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciBtnSave)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcibtnOpenScript)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciBtnCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.esi1Btns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcDatabase)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.esi2Btns)).BeginInit();
            this.SuspendLayout();
            // 
            // btnSaveScript
            // 
            this.btnSaveScript.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSaveScript.Location = new System.Drawing.Point(12, 544);
            this.btnSaveScript.Name = "btnSaveScript";
            this.btnSaveScript.Size = new System.Drawing.Size(75, 22);
            this.btnSaveScript.StyleController = this.lcBtns;
            this.btnSaveScript.TabIndex = 3;
            this.btnSaveScript.Text = "Save as";
            this.btnSaveScript.Visible = false;
            this.btnSaveScript.Click += new System.EventHandler(this.btnSaveScript_Click);
            // 
            // lcBtns
            // 
            this.lcBtns.AllowCustomization = false;
            this.lcBtns.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lcBtns.Controls.Add(this.databaseUpdaterCtrl);
            this.lcBtns.Controls.Add(this.btnCancel);
            this.lcBtns.Controls.Add(this.btnSave);
            this.lcBtns.Controls.Add(this.btnOpenScript);
            this.lcBtns.Controls.Add(this.btnSaveScript);
            this.lcBtns.Location = new System.Drawing.Point(-8, -10);
            this.lcBtns.Name = "lcBtns";
            this.lcBtns.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(555, 256, 450, 400);
            this.lcBtns.Root = this.lcgBtns;
            this.lcBtns.Size = new System.Drawing.Size(784, 578);
            this.lcBtns.TabIndex = 4;
            this.lcBtns.Text = "layoutControl1";
            // 
            // databaseUpdaterCtrl
            // 
            this.databaseUpdaterCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.databaseUpdaterCtrl.Location = new System.Drawing.Point(17, 12);
            this.databaseUpdaterCtrl.Name = "databaseUpdaterCtrl";
            this.databaseUpdaterCtrl.Size = new System.Drawing.Size(755, 518);
            this.databaseUpdaterCtrl.TabIndex = 3;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(697, 544);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 22);
            this.btnCancel.StyleController = this.lcBtns;
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSave.Location = new System.Drawing.Point(618, 544);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 22);
            this.btnSave.StyleController = this.lcBtns;
            this.btnSave.TabIndex = 1;
            this.btnSave.Text = "Apply";
            // 
            // btnOpenScript
            // 
            this.btnOpenScript.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOpenScript.Location = new System.Drawing.Point(91, 544);
            this.btnOpenScript.Name = "btnOpenScript";
            this.btnOpenScript.Size = new System.Drawing.Size(75, 22);
            this.btnOpenScript.StyleController = this.lcBtns;
            this.btnOpenScript.TabIndex = 3;
            this.btnOpenScript.Text = "Open script";
            this.btnOpenScript.Visible = false;
            this.btnOpenScript.Click += new System.EventHandler(this.btnOpenScript_Click);
            // 
            // lcgBtns
            // 
            this.lcgBtns.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgBtns.GroupBordersVisible = false;
            this.lcgBtns.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciBtnSaveScript,
            this.lciBtnSave,
            this.lcibtnOpenScript,
            this.lciBtnCancel,
            this.esi1Btns,
            this.lcDatabase,
            this.esi2Btns});
            this.lcgBtns.Location = new System.Drawing.Point(0, 0);
            this.lcgBtns.Name = "Root";
            this.lcgBtns.Size = new System.Drawing.Size(784, 578);
            this.lcgBtns.TextVisible = false;
            // 
            // lciBtnSaveScript
            // 
            this.lciBtnSaveScript.Control = this.btnSaveScript;
            this.lciBtnSaveScript.Location = new System.Drawing.Point(0, 532);
            this.lciBtnSaveScript.MaxSize = new System.Drawing.Size(79, 26);
            this.lciBtnSaveScript.MinSize = new System.Drawing.Size(79, 26);
            this.lciBtnSaveScript.Name = "lciBtnSaveScript";
            this.lciBtnSaveScript.Size = new System.Drawing.Size(79, 26);
            this.lciBtnSaveScript.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciBtnSaveScript.TextSize = new System.Drawing.Size(0, 0);
            this.lciBtnSaveScript.TextVisible = false;
            // 
            // lciBtnSave
            // 
            this.lciBtnSave.Control = this.btnSave;
            this.lciBtnSave.Location = new System.Drawing.Point(606, 532);
            this.lciBtnSave.MaxSize = new System.Drawing.Size(79, 26);
            this.lciBtnSave.MinSize = new System.Drawing.Size(79, 26);
            this.lciBtnSave.Name = "lciBtnSave";
            this.lciBtnSave.Size = new System.Drawing.Size(79, 26);
            this.lciBtnSave.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciBtnSave.TextSize = new System.Drawing.Size(0, 0);
            this.lciBtnSave.TextVisible = false;
            // 
            // lcibtnOpenScript
            // 
            this.lcibtnOpenScript.Control = this.btnOpenScript;
            this.lcibtnOpenScript.Location = new System.Drawing.Point(79, 532);
            this.lcibtnOpenScript.MaxSize = new System.Drawing.Size(79, 26);
            this.lcibtnOpenScript.MinSize = new System.Drawing.Size(75, 26);
            this.lcibtnOpenScript.Name = "lcibtnOpenScript";
            this.lcibtnOpenScript.Size = new System.Drawing.Size(79, 26);
            this.lcibtnOpenScript.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lcibtnOpenScript.TextSize = new System.Drawing.Size(0, 0);
            this.lcibtnOpenScript.TextVisible = false;
            // 
            // lciBtnCancel
            // 
            this.lciBtnCancel.Control = this.btnCancel;
            this.lciBtnCancel.Location = new System.Drawing.Point(685, 532);
            this.lciBtnCancel.MaxSize = new System.Drawing.Size(79, 26);
            this.lciBtnCancel.MinSize = new System.Drawing.Size(75, 26);
            this.lciBtnCancel.Name = "lciBtnCancel";
            this.lciBtnCancel.Size = new System.Drawing.Size(79, 26);
            this.lciBtnCancel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciBtnCancel.TextSize = new System.Drawing.Size(0, 0);
            this.lciBtnCancel.TextVisible = false;
            // 
            // esi1Btns
            // 
            this.esi1Btns.AllowHotTrack = false;
            this.esi1Btns.Location = new System.Drawing.Point(158, 532);
            this.esi1Btns.Name = "esi1Btns";
            this.esi1Btns.Size = new System.Drawing.Size(448, 26);
            this.esi1Btns.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lcDatabase
            // 
            this.lcDatabase.Control = this.databaseUpdaterCtrl;
            this.lcDatabase.Location = new System.Drawing.Point(0, 0);
            this.lcDatabase.MinSize = new System.Drawing.Size(200, 24);
            this.lcDatabase.Name = "lcDatabase";
            this.lcDatabase.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 2, 2, 2);
            this.lcDatabase.Size = new System.Drawing.Size(764, 522);
            this.lcDatabase.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lcDatabase.Text = ".";
            this.lcDatabase.TextSize = new System.Drawing.Size(4, 13);
            // 
            // esi2Btns
            // 
            this.esi2Btns.AllowHotTrack = false;
            this.esi2Btns.Location = new System.Drawing.Point(0, 522);
            this.esi2Btns.Name = "esi2Btns";
            this.esi2Btns.Size = new System.Drawing.Size(764, 10);
            this.esi2Btns.TextSize = new System.Drawing.Size(0, 0);
            // 
            // DatabaseUpdaterForm
            // 
            this.AcceptButton = this.btnSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(767, 562);
            this.Controls.Add(this.lcBtns);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(600, 600);
            this.Name = "DatabaseUpdaterForm";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Get changes";
            ((System.ComponentModel.ISupportInitialize)(this.lcBtns)).EndInit();
            this.lcBtns.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcgBtns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciBtnSaveScript)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciBtnSave)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcibtnOpenScript)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciBtnCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.esi1Btns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcDatabase)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.esi2Btns)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private SelsaRen.SourceControlUI.UI.Controls.DatabaseUpdaterCtrl databaseUpdaterCtrl;
        private DevExpress.XtraEditors.SimpleButton btnSaveScript;
        private DevExpress.XtraLayout.LayoutControl lcBtns;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnSave;
        private DevExpress.XtraEditors.SimpleButton btnOpenScript;
        private DevExpress.XtraLayout.LayoutControlGroup lcgBtns;
        private DevExpress.XtraLayout.LayoutControlItem lciBtnSaveScript;
        private DevExpress.XtraLayout.LayoutControlItem lciBtnSave;
        private DevExpress.XtraLayout.LayoutControlItem lcibtnOpenScript;
        private DevExpress.XtraLayout.LayoutControlItem lciBtnCancel;
        private DevExpress.XtraLayout.EmptySpaceItem esi1Btns;
        private DevExpress.XtraLayout.LayoutControlItem lcDatabase;
        private DevExpress.XtraLayout.EmptySpaceItem esi2Btns;
    }
}
