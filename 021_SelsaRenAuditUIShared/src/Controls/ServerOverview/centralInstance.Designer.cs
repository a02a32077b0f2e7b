namespace SelsaRen.Audit.UI.Shared.Controls.ServerOverview
{
    partial class centralInstance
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
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.meLastOperationText = new DevExpress.XtraEditors.MemoEdit();
            this.seLastOperationText = new SelsaRen.Common.UI.Controls.SqlEditor();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciLastOperationText = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciMemoLastOperationText = new DevExpress.XtraLayout.LayoutControlItem();
            this.central = new SelsaRen.Audit.UI.Shared.Controls.ServerOverview.Central();
            this.global = new SelsaRen.Audit.UI.Shared.Controls.ServerOverview.Global();
            this.lciGlobal = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciCentral = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.meLastOperationText.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciLastOperationText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciMemoLastOperationText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciGlobal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCentral)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.meLastOperationText);
            this.layoutControl1.Controls.Add(this.seLastOperationText);
            this.layoutControl1.Controls.Add(this.central);
            this.layoutControl1.Controls.Add(this.global);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsView.UseDefaultDragAndDropRendering = false;
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(970, 490);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // meLastOperationText
            // 
            this.meLastOperationText.Enabled = false;
            this.meLastOperationText.Location = new System.Drawing.Point(52, 392);
            this.meLastOperationText.Name = "meLastOperationText";
            this.meLastOperationText.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.meLastOperationText.Size = new System.Drawing.Size(10, 69);
            this.meLastOperationText.StyleController = this.layoutControl1;
            this.meLastOperationText.TabIndex = 49;
            this.meLastOperationText.Visible = false;
            // 
            // seLastOperationText
            // 
            this.seLastOperationText.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this.seLastOperationText.Appearance.BackColor2 = System.Drawing.Color.Transparent;
            this.seLastOperationText.Appearance.BorderColor = System.Drawing.Color.Transparent;
            this.seLastOperationText.Appearance.ForeColor = System.Drawing.Color.Black;
            this.seLastOperationText.Appearance.Options.UseBackColor = true;
            this.seLastOperationText.Appearance.Options.UseBorderColor = true;
            this.seLastOperationText.Appearance.Options.UseForeColor = true;
            this.seLastOperationText.Appearance.Options.UseTextOptions = true;
            this.seLastOperationText.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.seLastOperationText.AutoScroll = true;
            this.seLastOperationText.CurrentLineNumber = 0;
            this.seLastOperationText.File = null;
            this.seLastOperationText.FirstVisibleLineIndex = 0;
            this.seLastOperationText.HandleInputLineCollectionChange = true;
            this.seLastOperationText.HighlightLineWithChanges = true;
            this.seLastOperationText.LineNumbers = false;
            this.seLastOperationText.Location = new System.Drawing.Point(106, 392);
            this.seLastOperationText.Name = "seLastOperationText";
            this.seLastOperationText.ReadOnly = true;
            this.seLastOperationText.SelectedText = "";
            this.seLastOperationText.Size = new System.Drawing.Size(906, 69);
            this.seLastOperationText.SqlEditorScrollBarType = SelsaRen.Common.UI.Controls.SqlEditorScrollBarType.Horizontal;
            this.seLastOperationText.SyntaxHighlighting = true;
            this.seLastOperationText.TabIndex = 48;
            this.seLastOperationText.WordWrap = true;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciGlobal,
            this.lciCentral,
            this.lciLastOperationText,
            this.lciMemoLastOperationText});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(1024, 473);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // lciLastOperationText
            // 
            this.lciLastOperationText.Control = this.seLastOperationText;
            this.lciLastOperationText.Location = new System.Drawing.Point(54, 380);
            this.lciLastOperationText.MaxSize = new System.Drawing.Size(950, 0);
            this.lciLastOperationText.MinSize = new System.Drawing.Size(950, 5);
            this.lciLastOperationText.Name = "lciLastOperationText";
            this.lciLastOperationText.Padding = new DevExpress.XtraLayout.Utils.Padding(42, 2, 2, 2);
            this.lciLastOperationText.Size = new System.Drawing.Size(950, 73);
            this.lciLastOperationText.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciLastOperationText.TextSize = new System.Drawing.Size(0, 0);
            this.lciLastOperationText.TextVisible = false;
            // 
            // lciMemoLastOperationText
            // 
            this.lciMemoLastOperationText.Control = this.meLastOperationText;
            this.lciMemoLastOperationText.Location = new System.Drawing.Point(0, 380);
            this.lciMemoLastOperationText.MinSize = new System.Drawing.Size(54, 20);
            this.lciMemoLastOperationText.Name = "lciMemoLastOperationText";
            this.lciMemoLastOperationText.Padding = new DevExpress.XtraLayout.Utils.Padding(42, 2, 2, 2);
            this.lciMemoLastOperationText.Size = new System.Drawing.Size(54, 73);
            this.lciMemoLastOperationText.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciMemoLastOperationText.TextSize = new System.Drawing.Size(0, 0);
            this.lciMemoLastOperationText.TextVisible = false;
            // 
            // central
            // 
            this.central.Location = new System.Drawing.Point(433, 12);
            this.central.Name = "central";
            this.central.Size = new System.Drawing.Size(525, 376);
            this.central.TabIndex = 5;
            // 
            // global
            // 
            this.global.Location = new System.Drawing.Point(12, 12);
            this.global.Name = "global";
            this.global.Size = new System.Drawing.Size(417, 376);
            this.global.TabIndex = 4;
            // 
            // lciGlobal
            // 
            this.lciGlobal.Control = this.global;
            this.lciGlobal.Location = new System.Drawing.Point(0, 0);
            this.lciGlobal.MaxSize = new System.Drawing.Size(421, 380);
            this.lciGlobal.MinSize = new System.Drawing.Size(421, 380);
            this.lciGlobal.Name = "lciGlobal";
            this.lciGlobal.Size = new System.Drawing.Size(421, 380);
            this.lciGlobal.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciGlobal.TextSize = new System.Drawing.Size(0, 0);
            this.lciGlobal.TextVisible = false;
            // 
            // lciCentral
            // 
            this.lciCentral.Control = this.central;
            this.lciCentral.Location = new System.Drawing.Point(421, 0);
            this.lciCentral.MaxSize = new System.Drawing.Size(529, 380);
            this.lciCentral.MinSize = new System.Drawing.Size(529, 380);
            this.lciCentral.Name = "lciCentral";
            this.lciCentral.Size = new System.Drawing.Size(583, 380);
            this.lciCentral.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciCentral.TextSize = new System.Drawing.Size(0, 0);
            this.lciCentral.TextVisible = false;
            // 
            // centralInstance
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "centralInstance";
            this.Size = new System.Drawing.Size(970, 490);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.meLastOperationText.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciLastOperationText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciMemoLastOperationText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciGlobal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCentral)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Layout control which contains cental and global UI elements
        /// </summary>
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        /// <summary>
        /// Layout control group
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        /// <summary>
        /// Text editor which shows last operation exception (in conform case but without rtl tags)
        /// </summary>
        private SelsaRen.Common.UI.Controls.SqlEditor seLastOperationText;
        /// <summary>
        /// Central UI element
        /// </summary>
        private Central central;
        /// <summary>
        /// Global UI element
        /// </summary>
        private Global global;
        /// <summary>
        /// Layout item for the global element
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlItem lciGlobal;
        /// <summary>
        /// Layout item for the central elemenmt
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlItem lciCentral;
        /// <summary>
        /// Layout item for text editor which shows last operation exception
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlItem lciLastOperationText;
        /// <summary>
        /// Memoedit which is not visible by default, used as an excuse to show last operation exception in the case when there is no exception
        /// </summary>
        private DevExpress.XtraEditors.MemoEdit meLastOperationText;
        /// <summary>
        /// Layout control item for the memoedit control (which is not visible by default)
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlItem lciMemoLastOperationText;
    }
}
