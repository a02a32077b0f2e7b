namespace SelsaRen.SourceControlTool.Options.Controls
{
    partial class Shortcuts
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
            this.tlpShortcuts = new System.Windows.Forms.TableLayoutPanel();
            this.cbActionCenterShort = new DevExpress.XtraEditors.CheckEdit();
            this.cbProjectHistoryShort = new DevExpress.XtraEditors.CheckEdit();
            this.cbObjectStatusShort = new DevExpress.XtraEditors.CheckEdit();
            this.cbStaticDataShort = new DevExpress.XtraEditors.CheckEdit();
            this.txtActionCenterShort = new DevExpress.XtraEditors.TextEdit();
            this.txtProjectHistoryShort = new DevExpress.XtraEditors.TextEdit();
            this.txtObjectStatusShort = new DevExpress.XtraEditors.TextEdit();
            this.txtStaticDataShort = new DevExpress.XtraEditors.TextEdit();
            this.tlpShortcuts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbActionCenterShort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbProjectHistoryShort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbObjectStatusShort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbStaticDataShort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtActionCenterShort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtProjectHistoryShort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtObjectStatusShort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtStaticDataShort.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // tlpShortcuts
            // 
            this.tlpShortcuts.ColumnCount = 4;
            this.tlpShortcuts.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 39.19308F));
            this.tlpShortcuts.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpShortcuts.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpShortcuts.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60.80692F));
            this.tlpShortcuts.Controls.Add(this.cbActionCenterShort, 0, 0);
            this.tlpShortcuts.Controls.Add(this.cbProjectHistoryShort, 0, 1);
            this.tlpShortcuts.Controls.Add(this.cbObjectStatusShort, 0, 2);
            this.tlpShortcuts.Controls.Add(this.cbStaticDataShort, 0, 3);
            this.tlpShortcuts.Controls.Add(this.txtActionCenterShort, 1, 0);
            this.tlpShortcuts.Controls.Add(this.txtProjectHistoryShort, 1, 1);
            this.tlpShortcuts.Controls.Add(this.txtObjectStatusShort, 1, 2);
            this.tlpShortcuts.Controls.Add(this.txtStaticDataShort, 1, 3);
            this.tlpShortcuts.Location = new System.Drawing.Point(3, 3);
            this.tlpShortcuts.Name = "tlpShortcuts";
            this.tlpShortcuts.RowCount = 9;
            this.tlpShortcuts.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpShortcuts.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpShortcuts.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpShortcuts.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpShortcuts.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpShortcuts.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpShortcuts.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpShortcuts.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpShortcuts.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpShortcuts.Size = new System.Drawing.Size(493, 111);
            this.tlpShortcuts.TabIndex = 30;
            // 
            // cbActionCenterShort
            // 
            this.cbActionCenterShort.Location = new System.Drawing.Point(3, 3);
            this.cbActionCenterShort.Name = "cbActionCenterShort";
            this.cbActionCenterShort.Properties.Caption = "Action center";
            this.cbActionCenterShort.Size = new System.Drawing.Size(89, 19);
            this.cbActionCenterShort.TabIndex = 26;
            this.cbActionCenterShort.Click += new System.EventHandler(this.OnCheckedChanged);
            // 
            // cbProjectHistoryShort
            // 
            this.cbProjectHistoryShort.Location = new System.Drawing.Point(3, 29);
            this.cbProjectHistoryShort.Name = "cbProjectHistoryShort";
            this.cbProjectHistoryShort.Properties.Caption = "Project history";
            this.cbProjectHistoryShort.Size = new System.Drawing.Size(94, 19);
            this.cbProjectHistoryShort.TabIndex = 26;
            this.cbProjectHistoryShort.Click += new System.EventHandler(this.OnCheckedChanged);
            // 
            // cbObjectStatusShort
            // 
            this.cbObjectStatusShort.Location = new System.Drawing.Point(3, 55);
            this.cbObjectStatusShort.Name = "cbObjectStatusShort";
            this.cbObjectStatusShort.Properties.Caption = "Object status";
            this.cbObjectStatusShort.Size = new System.Drawing.Size(89, 19);
            this.cbObjectStatusShort.TabIndex = 26;
            this.cbObjectStatusShort.Click += new System.EventHandler(this.OnCheckedChanged);
            // 
            // cbStaticDataShort
            // 
            this.cbStaticDataShort.Location = new System.Drawing.Point(3, 81);
            this.cbStaticDataShort.Name = "cbStaticDataShort";
            this.cbStaticDataShort.Properties.Caption = "Static data";
            this.cbStaticDataShort.Size = new System.Drawing.Size(75, 19);
            this.cbStaticDataShort.TabIndex = 26;
            this.cbStaticDataShort.Click += new System.EventHandler(this.OnCheckedChanged);
            // 
            // txtActionCenterShort
            // 
            this.txtActionCenterShort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtActionCenterShort.Location = new System.Drawing.Point(138, 3);
            this.txtActionCenterShort.Name = "txtActionCenterShort";
            this.txtActionCenterShort.Size = new System.Drawing.Size(140, 20);
            this.txtActionCenterShort.TabIndex = 18;
            this.txtActionCenterShort.TextChanged += new System.EventHandler(this.AllTextBoxesTextChanged);
            this.txtActionCenterShort.Enter += new System.EventHandler(this.AllTextBoxesEnter);
            this.txtActionCenterShort.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AllTextBoxesKeyDown);
            this.txtActionCenterShort.Validated += new System.EventHandler(this.AllTxtBoxesValidated);
            // 
            // txtProjectHistoryShort
            // 
            this.txtProjectHistoryShort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtProjectHistoryShort.Location = new System.Drawing.Point(138, 29);
            this.txtProjectHistoryShort.Name = "txtProjectHistoryShort";
            this.txtProjectHistoryShort.Size = new System.Drawing.Size(140, 20);
            this.txtProjectHistoryShort.TabIndex = 18;
            this.txtProjectHistoryShort.TextChanged += new System.EventHandler(this.AllTextBoxesTextChanged);
            this.txtProjectHistoryShort.Enter += new System.EventHandler(this.AllTextBoxesEnter);
            this.txtProjectHistoryShort.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AllTextBoxesKeyDown);
            this.txtProjectHistoryShort.Validated += new System.EventHandler(this.AllTxtBoxesValidated);
            // 
            // txtObjectStatusShort
            // 
            this.txtObjectStatusShort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtObjectStatusShort.Location = new System.Drawing.Point(138, 55);
            this.txtObjectStatusShort.Name = "txtObjectStatusShort";
            this.txtObjectStatusShort.Size = new System.Drawing.Size(140, 20);
            this.txtObjectStatusShort.TabIndex = 18;
            this.txtObjectStatusShort.TextChanged += new System.EventHandler(this.AllTextBoxesTextChanged);
            this.txtObjectStatusShort.Enter += new System.EventHandler(this.AllTextBoxesEnter);
            this.txtObjectStatusShort.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AllTextBoxesKeyDown);
            this.txtObjectStatusShort.Validated += new System.EventHandler(this.AllTxtBoxesValidated);
            // 
            // txtStaticDataShort
            // 
            this.txtStaticDataShort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtStaticDataShort.Location = new System.Drawing.Point(138, 81);
            this.txtStaticDataShort.Name = "txtStaticDataShort";
            this.txtStaticDataShort.Size = new System.Drawing.Size(140, 20);
            this.txtStaticDataShort.TabIndex = 18;
            this.txtStaticDataShort.TextChanged += new System.EventHandler(this.AllTextBoxesTextChanged);
            this.txtStaticDataShort.Enter += new System.EventHandler(this.AllTextBoxesEnter);
            this.txtStaticDataShort.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AllTextBoxesKeyDown);
            this.txtStaticDataShort.Validated += new System.EventHandler(this.AllTxtBoxesValidated);
            // 
            // Shortcuts
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlpShortcuts);
            this.Name = "Shortcuts";
            this.Size = new System.Drawing.Size(290, 114);
            this.tlpShortcuts.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbActionCenterShort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbProjectHistoryShort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbObjectStatusShort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbStaticDataShort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtActionCenterShort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtProjectHistoryShort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtObjectStatusShort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtStaticDataShort.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tlpShortcuts;
        private DevExpress.XtraEditors.CheckEdit cbActionCenterShort;
        private DevExpress.XtraEditors.CheckEdit cbProjectHistoryShort;
        private DevExpress.XtraEditors.CheckEdit cbObjectStatusShort;
        private DevExpress.XtraEditors.CheckEdit cbStaticDataShort;
        private DevExpress.XtraEditors.TextEdit txtActionCenterShort;
        private DevExpress.XtraEditors.TextEdit txtProjectHistoryShort;
        private DevExpress.XtraEditors.TextEdit txtObjectStatusShort;
        private DevExpress.XtraEditors.TextEdit txtStaticDataShort;
    }
}
