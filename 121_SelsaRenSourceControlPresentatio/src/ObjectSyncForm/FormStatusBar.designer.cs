namespace SelsaRen.SourceControl.Presentation.ObjectSyncForm
{
    partial class FormStatusBar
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
            this.tlpStatusBar = new System.Windows.Forms.TableLayoutPanel();
            this.sbInfo = new System.Windows.Forms.StatusStrip();
            this.pnlDivider = new System.Windows.Forms.Panel();
            this.tlpStatusBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpStatusBar
            // 
            this.tlpStatusBar.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpStatusBar.ColumnCount = 1;
            this.tlpStatusBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpStatusBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpStatusBar.Controls.Add(this.sbInfo, 0, 1);
            this.tlpStatusBar.Controls.Add(this.pnlDivider, 0, 0);
            this.tlpStatusBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpStatusBar.Location = new System.Drawing.Point(0, 0);
            this.tlpStatusBar.Margin = new System.Windows.Forms.Padding(0);
            this.tlpStatusBar.Name = "tlpStatusBar";
            this.tlpStatusBar.RowCount = 2;
            this.tlpStatusBar.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.tlpStatusBar.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpStatusBar.Size = new System.Drawing.Size(510, 25);
            this.tlpStatusBar.TabIndex = 1;
            // 
            // sbInfo
            // 
            this.sbInfo.BackColor = System.Drawing.Color.Transparent;
            this.sbInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sbInfo.Location = new System.Drawing.Point(0, 4);
            this.sbInfo.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.sbInfo.Name = "sbInfo";
            this.sbInfo.ShowItemToolTips = true;
            this.sbInfo.Size = new System.Drawing.Size(510, 21);
            this.sbInfo.SizingGrip = false;
            this.sbInfo.TabIndex = 2;
            // 
            // pnlDivider
            // 
            this.pnlDivider.BackColor = System.Drawing.Color.Silver;
            this.pnlDivider.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDivider.Location = new System.Drawing.Point(2, 3);
            this.pnlDivider.Margin = new System.Windows.Forms.Padding(2, 3, 3, 3);
            this.pnlDivider.Name = "pnlDivider";
            this.pnlDivider.Size = new System.Drawing.Size(505, 1);
            this.pnlDivider.TabIndex = 3;
            // 
            // FormStatusBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.tlpStatusBar);
            this.Name = "FormStatusBar";
            this.Size = new System.Drawing.Size(510, 25);
            this.tlpStatusBar.ResumeLayout(false);
            this.tlpStatusBar.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tlpStatusBar;
        private System.Windows.Forms.StatusStrip sbInfo;
        private System.Windows.Forms.Panel pnlDivider;
    }
}
