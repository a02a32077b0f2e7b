namespace SelsaRen.Common.SourceControl.UI.Controls
{
    partial class SpecifyFoDatabaseControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpecifyFoDatabaseControl));
            this.tlpDatabase = new System.Windows.Forms.TableLayoutPanel();
            this.lblDatabase = new DevExpress.XtraEditors.LabelControl();
            this.cmbObjectsLocation = new ImagedComboBoxEdit();
            this.pbDbTooltip = new DevExpress.XtraEditors.PictureEdit();
            this.prgObjectLocation = new System.Windows.Forms.ProgressBar();
            this.toolTipPathInfo = new DevExpress.Utils.ToolTipController(this.components);
            this.tlpDatabase.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbObjectsLocation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbDbTooltip.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // tlpDatabase
            // 
            this.tlpDatabase.ColumnCount = 3;
            this.tlpDatabase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpDatabase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpDatabase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpDatabase.Controls.Add(this.lblDatabase, 0, 0);
            this.tlpDatabase.Controls.Add(this.cmbObjectsLocation, 1, 0);
            this.tlpDatabase.Controls.Add(this.pbDbTooltip, 2, 0);
            this.tlpDatabase.Controls.Add(this.prgObjectLocation, 1, 1);
            this.tlpDatabase.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpDatabase.Location = new System.Drawing.Point(0, 0);
            this.tlpDatabase.Name = "tlpDatabase";
            this.tlpDatabase.RowCount = 2;
            this.tlpDatabase.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpDatabase.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpDatabase.Size = new System.Drawing.Size(478, 50);
            this.tlpDatabase.TabIndex = 33;
            // 
            // lblDatabase
            // 
            this.lblDatabase.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDatabase.Location = new System.Drawing.Point(5, 7);
            this.lblDatabase.Margin = new System.Windows.Forms.Padding(5, 7, 3, 0);
            this.lblDatabase.Name = "lblDatabase";
            this.lblDatabase.Size = new System.Drawing.Size(50, 13);
            this.lblDatabase.TabIndex = 3;
            this.lblDatabase.TabStop = true;
            this.lblDatabase.Text = "Database:";
            // 
            // cmbObjectsLocation
            // 
            this.cmbObjectsLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbObjectsLocation.Location = new System.Drawing.Point(60, 3);
            this.cmbObjectsLocation.Margin = new System.Windows.Forms.Padding(2, 3, 3, 3);
            this.cmbObjectsLocation.Name = "cmbObjectsLocation";
            this.cmbObjectsLocation.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbObjectsLocation.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.cmbObjectsLocation.Size = new System.Drawing.Size(281, 20);
            this.cmbObjectsLocation.TabIndex = 16;
            this.cmbObjectsLocation.SelectedIndexChanged += new System.EventHandler(this.CmbObjectsLocationSelectedIndexChanged);
            // 
            // pbDbTooltip
            // 
            this.pbDbTooltip.Location = new System.Drawing.Point(347, 3);
            this.pbDbTooltip.Name = "pbDbTooltip";
            this.pbDbTooltip.Properties.AllowFocused = false;
            this.pbDbTooltip.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pbDbTooltip.Properties.Appearance.Options.UseBackColor = true;
            this.pbDbTooltip.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pbDbTooltip.Properties.ShowMenu = false;
            this.pbDbTooltip.Properties.ZoomAccelerationFactor = 1D;
            this.pbDbTooltip.Size = new System.Drawing.Size(16, 16);
            this.pbDbTooltip.TabIndex = 256;
            this.pbDbTooltip.TabStop = false;
            this.pbDbTooltip.MouseHover += new System.EventHandler(this.PbFrameworkTooltipMouseHover);
            // 
            // prgObjectLocation
            // 
            this.prgObjectLocation.Location = new System.Drawing.Point(60, 29);
            this.prgObjectLocation.Margin = new System.Windows.Forms.Padding(2, 3, 3, 3);
            this.prgObjectLocation.Name = "prgObjectLocation";
            this.prgObjectLocation.Size = new System.Drawing.Size(281, 10);
            this.prgObjectLocation.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.prgObjectLocation.TabIndex = 17;
            this.prgObjectLocation.Visible = false;
            // 
            // SpecifyFoDatabaseControl
            // 
            this.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlpDatabase);
            this.Name = "SpecifyFoDatabaseControl";
            this.Size = new System.Drawing.Size(478, 50);
            this.tlpDatabase.ResumeLayout(false);
            this.tlpDatabase.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbObjectsLocation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbDbTooltip.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tlpDatabase;
        private DevExpress.XtraEditors.LabelControl lblDatabase;
        private ImagedComboBoxEdit cmbObjectsLocation;
        private DevExpress.XtraEditors.PictureEdit pbDbTooltip;
        private System.Windows.Forms.ProgressBar prgObjectLocation;
        private DevExpress.Utils.ToolTipController toolTipPathInfo;
    }
}
